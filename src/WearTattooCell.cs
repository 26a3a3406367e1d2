/*
 * One worn-tattoo slot of the current role. Reset decides, from the cell's Index and the role's
 * tattoo container Capacity, whether the slot is open or locked. An open slot shows the given
 * tattoo's icon, description, quality colour, level and attribute bonus, or blanks everything when
 * it holds no tattoo. A locked slot shows a lock icon and its unlock level. Clicking a filled cell
 * shows a tooltip whose button calls OnCellDoubleClick by name. That method takes the tattoo off
 * through the tattoo module and clears the view's update cell.
 */
using System;
using Assets.GameLogic;
using Assets.GameLogic.GameModules.PackModule;
using Assets.GameLogic.GameModules.TattooModule;
using Assets.GameLogic.GameModules.TeachingModule;
using Assets.GameLogic.GameStates;
using Assets.Core.Helper;
using Assets.Core;
using UnityEngine;

public class WearTattooCell : IconCell
{
    /// <summary>
    /// This is the unlock level of slot 0. Each further slot adds 5.
    /// </summary>
    private static int _originLevel = 20;

    public UILabel LevelLabel;
    public UILabel levelTattoo;
    public UISprite bgHL;
    private int _levelLimit;
    public PackObject CellObject
    {
        get;
        set;
    }

    public bool Locked
    {
        get;
        set;
    }

    private void Awake()
    {
        bgHL.enabled = false;
        levelTattoo.enabled = false;
    }

    public void Reset(PackObject obj)
    {
        // The unlock level is derived from Index, so Index must be assigned before Reset. Index 0
        // gives 20, and Index 3 gives 35.
        _levelLimit = Index * 5 + _originLevel;
        var master = TattooBagView.Instance.GetCurrentRole();
        // With no current role, Reset returns without touching the cell's state or labels.
        if (master != null)
        {
            PackObjContainer container = master.TattooContainer;
            if (Index < container.Capacity)
            {
                CellObject = obj;
                Locked = false;
                if (obj == null)
                {
                    IconSprite.enabled = false;
                    NameLabel.enabled = false;
                    levelTattoo.enabled = false;
                    LevelLabel.enabled = false;
                }
                else
                {
                    // A tattoo whose Pos differs from this slot is still displayed; the mismatch
                    // is only logged.
                    if (obj.Pos != Index)
                    {
                        UnityEngine.Debug.LogError("Error Item Pos.");
                    }
                    IconSprite.enabled = true;
                    IconSprite.spriteName = PackObjManager.GetItemIcon(obj.Data.iconID);
                    // The rest of the branch reads tattoo-only members, so a non-null obj is
                    // expected to be a TattooObj.
                    TattooObj tattooObj = obj as TattooObj;
                    NameLabel.enabled = true;
                    NameLabel.text = tattooObj.ExData.desc;
                    NameLabel.color = GameDefines.QualityTextColor(tattooObj.Data.quality);
                    levelTattoo.enabled = true;
                    levelTattoo.text = string.Format("Lv.{0}", tattooObj.Level);
                    LevelLabel.enabled = true;
                    LevelLabel.text = string.Format("+{0}", tattooObj.GetAttribValue());
                }
            }
            else
            {
                // Slots at or beyond the container's capacity are locked and show the level that
                // unlocks them.
                LockCell(_levelLimit);
            }
        }  
    }

    public override bool IsSelectable()
    {
        // Locked cells count as selectable even without an object, so they can still take clicks.
        return CellObject != null || Locked;
    }

    public override bool IsDragable()
    {
        // Only a cell holding a tattoo can be dragged.
        return CellObject != null;
    }

    private void LockCell(int levelLimit)
    {
        Locked = true;
        IconSprite.enabled = true;
        IconSprite.spriteName = "tactics_lock";
        NameLabel.enabled = false;
        levelTattoo.enabled = false;
        LevelLabel.enabled = true;
        LevelLabel.text = string.Format("Lv.{0}", levelLimit);
    }

    protected override void OnCellClick()
    {
        if (CellObject != null)
        {
            string toolTip = CellObject.GetTipText();
            // The tooltip button invokes "OnCellDoubleClick" on this GameObject by name, so
            // renaming that method would break the take-off button.
            UITextTip.Instance.ShowText(toolTip, Localization.GetString("role_tattoooff"), this.gameObject
                , "OnCellDoubleClick", null, false, false, false);
        }
    }

    protected override void OnCellDoubleClick()
    {
        if (CellObject != null)
        {
            uint roleID = TattooBagView.Instance.GetCurrentRole().RoleDynamicInfo.m_dwRoleID;
            // The first argument of -1 and this cell's Index are passed with the role ID to take
            // the tattoo off this slot.
            Module<TattooModule>.Instance.TattooBag.TattooOff(-1, Index, roleID);
            TattooBagView.Instance.UpdateCell.Reset(null);
        }
    }
}
