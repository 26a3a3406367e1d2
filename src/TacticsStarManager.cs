using UnityEngine;

/// <summary>The star maps of the genius tactics; CurrentStarMap is the one shown.</summary>
public class TacticsStarManager : MonoBehaviour
{
    public TacticsStarMap CurrentStarMap;
}
