using Assets.GameLogic.GameModules.ItemBagModule;
using Assets.GameLogic.GameModules.PackModule;
using UnityEngine;

/// <summary>The item bag screen (block ItemBagUI): a cell a place of the bag (BagGrid), refreshed as things move.</summary>
public class ItemBagView : MonoBehaviour
{
    public UIGrid BagGrid;

    ItemBagCell[] _cells;
    /// <summary>The bag's opening opened the character screen (whose hero wears its items): its closing closes it too.</summary>
    bool _withHero;

    void Start()
    {
        PackObjContainer bag = ItemBag.Instance.Container;
        _cells = new ItemBagCell[bag.Capacity];
        for (int i = 0; i < _cells.Length; i++)
        {
            GameObject cell = new GameObject("Item" + i);
            cell.transform.parent = BagGrid.transform;
            _cells[i] = cell.AddComponent<ItemBagCell>();
            _cells[i].Index = i;
        }
        ItemBag.Instance.ContainerChangeEvent += Refresh;
        Refresh();
    }

    void OnDestroy()
    {
        if (ItemBag.Instance != null)
        {
            ItemBag.Instance.ContainerChangeEvent -= Refresh;
        }
    }

    void OnUIToggle(UIBlock block)
    {
        UIBlock hero = MainUI.Instance.GetUIBlock("CharactorUI");
        if (block.Opened)
        {
            _withHero = !hero.Opened;
        }
        if (_withHero && hero.Opened != block.Opened)
        {
            MainUI.Instance.ShowUIBlock(hero.name, block.Opened);
        }
    }

    void Refresh()
    {
        foreach (ItemBagCell cell in _cells)
        {
            cell.Reset(ItemBag.Instance.Container.GetObject(cell.Index));
        }
    }
}
