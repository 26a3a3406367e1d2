/// <summary>A hero of the team in the team screen; dragged onto a formation field when dragging is on.</summary>
public class TeamBuddyCell : IconCell
{
    bool _dragEnabled = true;

    public uint RoleID { get; set; }

    public void EnableDrag(bool enable)
    {
        _dragEnabled = enable;
    }

    public override bool IsDragable()
    {
        return _dragEnabled && RoleID != 0u;
    }
}
