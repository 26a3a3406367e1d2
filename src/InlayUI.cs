using System;
using System.Text;
using Assets.Core;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.InlayModule;
using Assets.GameLogic.GameModules.PackModule;
using UnityEngine;

/// <summary>The gem inlay and refine screen (block InlayUI): the master's worn equipment chosen, its gem slots opened, a gem of the bag
/// placed in the chosen slot, gems combined and exchanged, gem pieces combined (their counts in PieceLabel), the equipment refined,
/// the perfect-refine progress.</summary>
public class InlayUI : MonoBehaviour
{
    public static InlayUI Instance;

    public UILabel ProcessLabel;
    public UILabel EquipLabel;
    public UILabel PieceLabel;

    int _equipPos;
    int _slot;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    void OnUIToggle(UIBlock ui)
    {
        InlayManager inlay = Module<InlayManager>.Instance;
        if (ui.Opened)
        {
            inlay.OnPieceCntChangeEvent += RefreshView;
            inlay.RequestDiamondPieceCnt();
            RefreshView();
        }
        else
        {
            inlay.OnPieceCntChangeEvent -= RefreshView;
        }
    }

    static Player Master
    {
        get { return Module<CharacterManager>.Instance.MasterPlayer(); }
    }

    EquipObj Equip
    {
        get { return Master.WearContainer.GetObject(_equipPos) as EquipObj; }
    }

    /// <summary>Chooses the master's equipment worn at that place.</summary>
    void OnEquip(string pos)
    {
        _equipPos = int.Parse(pos);
        RefreshView();
    }

    /// <summary>Chooses a gem slot of the equipment.</summary>
    void OnSlot(string slot)
    {
        _slot = int.Parse(slot);
    }

    /// <summary>Opens one more gem slot of the equipment.</summary>
    void OnAvail()
    {
        if (Equip != null)
        {
            Module<InlayManager>.Instance.MosaicAvail(Master.GetRoleID(), true, Equip);
        }
    }

    /// <summary>Places the gem at that place of the bag in the chosen slot.</summary>
    void OnPlace(string bagPos)
    {
        Module<InlayManager>.Instance.MosaicPlace(Master.GetRoleID(), (byte)_equipPos, (byte)_slot, byte.Parse(bagPos));
    }

    /// <summary>Combines gems into the gem of that item id.</summary>
    void OnUpgrade(string itemID)
    {
        Module<InlayManager>.Instance.MosaicUpgradeStone(uint.Parse(itemID));
    }

    /// <summary>Exchanges all gems of that item id.</summary>
    void OnExchange(string itemID)
    {
        Module<InlayManager>.Instance.MosaicExchangeStone(uint.Parse(itemID), true);
    }

    /// <summary>Combines pieces of that kind (DiamondType) into a gem.</summary>
    void OnCombine(string type)
    {
        Module<InlayManager>.Instance.CombineDiamondPiece((DiamondType)Enum.Parse(typeof(DiamondType), type));
    }

    void OnRefine()
    {
        if (Equip != null)
        {
            Module<InlayManager>.Instance.EquipRefine(Master.GetRoleID(), true, Equip, false);
        }
    }

    public void RefreshProcessBar(float process, float leftTime)
    {
        ProcessLabel.text = string.Format("{0:P0}", process);
    }

    public void RefreshView()
    {
        EquipObj equip = Equip;
        EquipLabel.text = equip != null ? string.Format(Localization.GetString("inlay_slots"), equip.Data.name, equip.m_stMosaicItems.Length) : string.Empty;
        StringBuilder pieces = new StringBuilder();
        foreach (DiamondType type in Enum.GetValues(typeof(DiamondType)))
        {
            pieces.Append(type).Append(" ").Append(Module<InlayManager>.Instance.DiamondPieceCount(type)).Append("\n");
        }
        PieceLabel.text = pieces.ToString();
    }
}
