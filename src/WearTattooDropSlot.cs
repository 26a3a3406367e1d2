/*
 * Handles drops onto a tattoo slot, or onto an area with no WearTattooCell beside it. CanDropIn
 * accepts a worn tattoo moved to another unlocked slot, a bag tattoo dropped on an unlocked slot,
 * or, on a slot-less area, a worn tattoo being taken off. OnDropedIn repeats those checks and
 * calls the tattoo module to move, wear or remove it. After every successful action it resets the
 * view's update cell. Wearing is refused with a warning when another worn tattoo already has the
 * same attribute.
 */
using System;
using Assets.GameLogic.GameModules.TattooModule;
using Assets.Core;
using Assets.GameLogic.GameModules.PackModule;
using Assets.GameLogic.GameModules.TeachingModule;
using UnityEngine;



public class WearTattooDropSlot : IconDropSlot
{
    private WearTattooCell _cell;

    private void Start()
    {
        // A null _cell marks this drop target as a take-off area, not a wearing slot.
        _cell = GetComponent<WearTattooCell>();
    }

    protected override bool CanDropIn(IconCell cell)
    {
        bool result = false;
        if (_cell)
        {
            if (cell is WearTattooCell)
            {
                // A worn tattoo can move to a different slot, but not onto itself or a locked one.
                result = cell != _cell && !_cell.Locked;
            }
            else if (cell is TattooBagCell)
            {
                result = !_cell.Locked;
            }
        }
        else
        {
            if (cell is WearTattooCell) result = true;
        }

        return result;
    }

    protected override void OnDropedIn(IconCell cell)
    {
        uint roleID = TattooBagView.Instance.GetCurrentRole().RoleDynamicInfo.m_dwRoleID;
        TattooModule mod = Module<TattooModule>.Instance;
        if (_cell)
        {
            if (cell is WearTattooCell)
            {
                if (cell != _cell && !_cell.Locked)
                {
                    mod.DoMoveTattoo((byte)cell.Index, (byte)_cell.Index, roleID);
                    TattooBagView.Instance.UpdateCell.Reset(null);
                }
            }
            else if (cell is TattooBagCell)
            {
                
                //Wear
                var MySelf = TattooBagView.Instance.GetCurrentRole();
                if (MySelf != null)
                {
                    PackObject[] TattooOnObjects = MySelf.TattooContainer.Objects;
                    TattooObj dropTattoo = (cell as TattooBagCell).CellObject as TattooObj;
                    TattooObj thisTattoo = (_cell.CellObject) as TattooObj;

                    string msg=null;
                    //遍历是否有相同的纹身属性
                    foreach (var obj in TattooOnObjects)
                    {
                       // The scan stops at the first worn tattoo with the dropped tattoo's
                       // attribute. That match is allowed only when it is the tattoo already in
                       // this slot, so it can be replaced.
                       TattooObj tatooObj = obj as TattooObj;
                       if (tatooObj != null && tatooObj.Attribute == dropTattoo.Attribute)
                       {
                           if (tatooObj != thisTattoo)
                               msg = Localization.GetString("tattoo_tattoo_duplicated_attrib");
                           break;
                       }
                    }
                    
                    if (msg != null)
                    {
                        UIMsgCenter.Warning(msg);
                    }
                    else
                    {

                        // A locked target slot is passed as -1, and an open one as its own index.
                        mod.TattooBag.TattooOn(cell.Index, _cell.Locked ? -1 : _cell.Index, roleID);
                        TattooBagView.Instance.UpdateCell.Reset(null);
                    }
                }
            }
        }
        else
        {
            // Dropping outside any wearing slot takes the dragged worn tattoo off its slot.
            mod.TattooBag.TattooOff(-1, cell.Index, roleID);
            TattooBagView.Instance.UpdateCell.Reset(null);
        }
    }
}
