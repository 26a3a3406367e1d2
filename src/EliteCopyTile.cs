/*
 * Keeps the elite entrance's lock mark in step with the elite chapters. It listens to
 * eliteStateChange only while enabled. bOldElite selects the group of chapters that counts: ids up
 * to 6 when true, above 6 when false. A click is refused while the mark is shown.
 */
using UnityEngine;
using Assets.Core;
using Assets.GameLogic.GameModules.Worldmap;

/// <summary>The elite copies' entrance (black hole) on the world map; locked while no chapter of its map is open.</summary>
public class EliteCopyTile : MonoBehaviour
{
    public bool bOldElite = true;
    public GameObject lockMark;

    void OnEnable()
    {
        // Enabling does not recompute the lock; the mark keeps its current state until the next
        // state change event.
        Module<WorldmapModule>.Instance.EliteCopyInst.eliteStateChange += OnEliteStateChange;
    }

    void OnDisable()
    {
        // The module can already be null during teardown, so the unsubscribe is skipped in that
        // case.
        if (Module<WorldmapModule>.Instance != null)
        {
            Module<WorldmapModule>.Instance.EliteCopyInst.eliteStateChange -= OnEliteStateChange;
        }
    }

    void OnEliteStateChange(bool bOnlyChangeSweep)
    {
        ResetLockState();
    }

    public void ResetLockState()
    {
        bool locked = true;
        foreach (EliteChapter chapter in Module<WorldmapModule>.Instance.EliteCopyInst.GetEliteChapterList())
        {
            // For example, with bOldElite true an open chapter 4 unlocks the tile, while an open
            // chapter 8 is ignored.
            if (chapter.isOpen && (chapter.chapterId <= 6) == bOldElite)
            {
                locked = false;
            }
        }
        lockMark.SetActive(locked);
    }

    void OnClick()
    {
        // The mark's visibility itself serves as the lock state.
        if (lockMark.activeSelf)
        {
            UIMsgCenter.Notify(Localization.GetString("elite_locked"), false);
            return;
        }
        MainUI.Instance.ShowUIBlock("EliteDungeonUI", true);
    }
}
