using Assets.Core;
using Assets.GameLogic.GameModules.BuddyModule;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.ItemBagModule;
using CProto;
using UnityEngine;

/// <summary>One page of the character screen: a hero's name, attributes and worn equipment (EquipTable).</summary>
public class CharactorPanel : MonoBehaviour
{
    const int EquipSlots = 6;

    public UILabel NameLabel;
    public UILabel AttribLabel;
    public UILabel PracticeLabel;
    public CellTable EquipTable;
    /// <summary>Shown while the hero is placed in the active formation.</summary>
    public GameObject InBattleSign;

    bool _isMaster;

    public int Index { get; private set; }
    public Player Player { get; private set; }

    void Awake()
    {
        // Starts at the table's current count, so existing cells are kept and only the missing
        // ones up to six are added.
        for (int i = EquipTable.CellCount; i < EquipSlots; i++)
        {
            GameObject cell = new GameObject("Equip" + i);
            cell.transform.parent = EquipTable.transform;
            cell.AddComponent<WearEquipCell>().Index = i;
            cell.AddComponent<WearDragSlot>();
        }
    }

    /// <summary>Shows the hero; inBattle: the hero is placed in the active formation; isMaster: the master's own heroes (usable).</summary>
    public void Initialize(int index, Player player, bool inBattle, bool isMaster)
    {
        Index = index;
        Player = player;
        _isMaster = isMaster;
        NameLabel.text = player.Name;
        InBattleSign.SetActive(inBattle);
        // Needs Player and _isMaster set first, since every equip cell reads them.
        RefreshEquip();
    }

    /// <summary>Removes the hero's model from the page.</summary>
    public void DestroyAppearance()
    {
        foreach (Transform t in transform)
        {
            if (t.name == "Appearance")
            {
                // Destroy takes effect at the end of the frame, so the loop over the children is
                // not disturbed.
                Destroy(t.gameObject);
            }
        }
    }

    public void RefreshDeatilInfo()
    {
        // The argument order must match the placeholders in role_attributes: level, HP, max HP,
        // strength, intelligence, skill.
        AttribLabel.text = string.Format(Localization.GetString("role_attributes"), Player.GetAttribute(CONSTANT.LIFEATT_LEVEL), Player.GetAttribute(CONSTANT.LIFEATT_HP),
            Player.GetAttribute(CONSTANT.LIFEATT_HPMAX), Player.GetAttribute(CONSTANT.LIFEATT_STRENGTH), Player.GetAttribute(CONSTANT.LIFEATT_INTELLIGENCE), Player.GetAttribute(CONSTANT.LIFEATT_SKILL));
    }

    public void OnPropertyDetail()
    {
        RefreshDeatilInfo();
    }

    /// <summary>The train button's text: only the master's heroes are trained.</summary>
    public void RefreshPracticePanel()
    {
        // Other heroes get an empty label, as do the master's while training is off.
        PracticeLabel.text = _isMaster && CharacterManager.Instance.EnablePractics ? Localization.GetString("role_train") : string.Empty;
    }

    public void RefreshEquip()
    {
        for (int i = 0; i < EquipTable.CellCount; i++)
        {
            WearEquipCell cell = EquipTable.GetCell(i) as WearEquipCell;
            cell.Index = i;
            // A cell's position in the table is its wear slot, which is why Index is set again
            // here.
            cell.Reset(Player.WearContainer.GetObject(i), Player.RoleBaseInfo.ocupation, Index, _isMaster);
        }
    }

    public void LeaveTeam()
    {
        BuddyManager.Instance.LeaveTeam(Player.GetRoleID());
    }

    public void RegisterEventHandler()
    {
        // Pair each call with UnRegisterEventHandler. Registering twice refreshes twice per
        // change.
        ItemBag.Instance.ContainerChangeEvent += RefreshEquip;
    }

    public void UnRegisterEventHandler()
    {
        ItemBag.Instance.ContainerChangeEvent -= RefreshEquip;
    }
}
