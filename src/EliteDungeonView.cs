/*
 * Browses elite chapters one at a time. On enable it picks the old or new data model from the
 * world map version, subscribes to eliteStateChange and requests elite info. Each answer passes
 * the current chapter through the model's GetValidChapterId and redraws the screen. Next and
 * previous go through the model. Reset asks for confirmation before sending, and battle warps into
 * the chapter's first available copy.
 */
using UnityEngine;
using Assets.Core;
using Assets.GameLogic.GameModules.Worldmap;

/// <summary>The elite copies: one chapter at a time with its monster groups, next/previous chapter, reset, sweep.</summary>
public class EliteDungeonView : MonoBehaviour
{
    /// <summary>
    /// While this is set, enabling keeps the last chapter instead of clearing it to -1.
    /// </summary>
    public static bool _DontInit;

    public UILabel ChapterLabel;
    public UILabel CopiesLabel;
    public GameObject ResetBtn;
    public GameObject SweepBtn;
    public GameObject BattleBtn;

    private IEliteCopyDataModel _model;
    /// <summary>
    /// A value of -1 means no chapter has been chosen yet.
    /// </summary>
    private short _chapterId = -1;

    private EliteCopy Elite
    {
        get { return Module<WorldmapModule>.Instance.EliteCopyInst; }
    }

    void OnEnable()
    {
        if (!_DontInit)
        {
            _chapterId = -1;
        }
        if (WorldMapView.Instance.getmapver == MapRegional.oldmap)
        {
            _model = new EliteCopyDataModelOld();
        }
        else
        {
            _model = new EliteCopyDataModelNew();
        }
        Elite.eliteStateChange += OnEliteStateChange;
        // The labels only fill in once the answer raises eliteStateChange.
        Elite.RequestWorldMapEliteInfo();
    }

    void OnDisable()
    {
        if (Module<WorldmapModule>.Instance != null)
        {
            Elite.eliteStateChange -= OnEliteStateChange;
        }
    }

    void OnEliteStateChange(bool bOnlyChangeSweep)
    {
        // bOnlyChangeSweep is ignored, so every change leads to a full redraw.
        _chapterId = _model.GetValidChapterId(_chapterId);
        Refresh();
    }

    void Refresh()
    {
        int total;
        // The index is zero-based. For example, index 2 of 5 is shown as "name 3/5".
        int index = _model.IndexOf(_chapterId, out total);
        EliteChapter chapter = Elite.GetEliteChapterByKey(_chapterId);
        // An unknown chapter id leaves the title empty.
        ChapterLabel.text = chapter == null ? string.Empty : string.Format("{0} {1}/{2}", chapter.name, index + 1, total);
        string copies = string.Empty;
        foreach (SMonGrpIdAndMapId copy in Elite.GetMonGrpMapByChapterId(_chapterId))
        {
            copies += copy.monName + " " + Localization.GetString(copy.bAvail ? "elite_available" : "elite_done") + "\n";
        }
        CopiesLabel.text = copies;
        ResetBtn.SetActive(Elite.GetChapterCanReset(_chapterId));
        SweepBtn.SetActive(Elite.GetChapterCanSweep(_chapterId));
        BattleBtn.SetActive(Elite.GetChapterCanBattle(_chapterId));
    }

    void OnNextChapter()
    {
        ShowChapter(_model.GetNextChapterId(_chapterId));
    }

    void OnPreChapter()
    {
        ShowChapter(_model.GetPreChapterId(_chapterId));
    }

    void ShowChapter(short chapterId)
    {
        // A -1 from the model means there is no neighbouring chapter, so the current one stays on
        // screen.
        if (chapterId != -1)
        {
            _chapterId = chapterId;
            Refresh();
        }
    }

    void OnReset()
    {
        // The localized text receives ResetCost as its {0}.
        UIMsgCenter.MsgBox(string.Format(Localization.GetString("elite_reset_ask"), Elite.ResetCost), UIMsgBox.ButtonType.YESNO, OnResetAnswer);
    }

    void OnResetAnswer(UIMsgBox.Result result)
    {
        if (result.ResultID == UIMsgBox.ResultID.YES)
        {
            // The chapter reset is the one showing when the answer arrives.
            Module<WorldmapModule>.Instance.ResetElite(_chapterId);
        }
    }

    void OnSweep()
    {
        WorldMapView.Instance.OnAutoDoElite(_chapterId);
    }

    /// <summary>Enters the chapter's first copy still to fight, marked as fought.</summary>
    void OnBattle()
    {
        // If no copy is available, the click does nothing.
        foreach (SMonGrpIdAndMapId copy in Elite.GetMonGrpMapByChapterId(_chapterId))
        {
            if (copy.bAvail)
            {
                // The copy is marked before warping; node 0 is passed along with its map id.
                Elite.OnClickElite(copy.MapId, _chapterId);
                Module<WorldmapModule>.Instance.Warp((uint)copy.MapId, 0);
                return;
            }
        }
    }
}
