/*
 * Builds the tattoo screen once in Start. It makes one wear slot for each place in the master
 * player's tattoo container and one bag cell for each place in the tattoo bag's container, then
 * subscribes Refresh to the item bag's change event. Refresh re-reads both containers: the wear
 * table gets the worn objects, and each bag cell gets the object at its index. The cell counts
 * come from the capacities read in Start.
 */
using Assets.Core;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.ItemBagModule;
using Assets.GameLogic.GameModules.PackModule;
using Assets.GameLogic.GameModules.TattooModule;
using UnityEngine;

/// <summary>The tattoo screen: the tattoos the role wears (WearTable) and the tattoo bag (BagGrid), refreshed as things move.</summary>
public class TattooBagView : MonoBehaviour
{
    public static TattooBagView Instance;

    public WearTattooTable WearTable;
    public UIGrid BagGrid;
    /// <summary>The cell of the tattoo chosen for upgrading.</summary>
    public TattooBagCell UpdateCell;

    TattooBagCell[] _bagCells;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        Player role = GetCurrentRole();
        // Each wear slot gets a cell that shows a tattoo and a drop slot, so tattoos can be
        // dropped onto it.
        WearTable.cells = new WearTattooCell[role.TattooContainer.Capacity];
        for (int i = 0; i < WearTable.cells.Length; i++)
        {
            GameObject slot = new GameObject("Slot" + i);
            slot.transform.parent = WearTable.transform;
            WearTable.cells[i] = slot.AddComponent<WearTattooCell>();
            slot.AddComponent<WearTattooDropSlot>();
        }
        PackObjContainer bag = Module<TattooBagModule>.Instance.Container;
        _bagCells = new TattooBagCell[bag.Capacity];
        for (int i = 0; i < _bagCells.Length; i++)
        {
            GameObject cell = new GameObject("Tattoo" + i);
            cell.transform.parent = BagGrid.transform;
            _bagCells[i] = cell.AddComponent<TattooBagCell>();
            // The index ties the cell to a container position; Refresh looks up the object by this
            // index.
            _bagCells[i].Index = i;
        }
        // The subscription is made only after all cells exist. Refresh also runs once here, so the
        // screen is filled before any change event arrives.
        Module<ItemBag>.Instance.ContainerChangeEvent += Refresh;
        Refresh();
    }

    void OnDestroy()
    {
        // The module may no longer exist when this object is destroyed; the check avoids touching
        // it then.
        if (Module<ItemBag>.Instance != null)
        {
            Module<ItemBag>.Instance.ContainerChangeEvent -= Refresh;
        }
        Instance = null;
    }

    /// <summary>The role whose tattoos are shown: the master.</summary>
    public Player GetCurrentRole()
    {
        return Module<CharacterManager>.Instance.MasterPlayer();
    }

    void Refresh()
    {
        WearTable.InitialTable(GetCurrentRole().TattooContainer.Objects);
        foreach (TattooBagCell cell in _bagCells)
        {
            // Whatever GetObject returns is passed on as is; Reset treats null as an empty cell.
            cell.Reset(Module<TattooBagModule>.Instance.Container.GetObject(cell.Index));
        }
    }
}
