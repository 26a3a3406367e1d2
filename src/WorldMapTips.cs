using UnityEngine;

/// <summary>The name and description of the selected map, shown above or below it.</summary>
public class WorldMapTips : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel describeLabel;
}
