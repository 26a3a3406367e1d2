using Assets.GameLogic.GameModules.PackModule;

/// <summary>An icon cell that only shows an item (or nothing).</summary>
public class SimpleItemCell : IconCell
{
    public PackObject Item;

    public void Reset(PackObject item)
    {
        Item = item;
        NameLabel.text = item == null ? string.Empty : item.Data.name;
    }
}
