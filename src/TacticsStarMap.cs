using UnityEngine;

/// <summary>A star map of genius tactics; OneKey lights the next star at once after an upgrade.</summary>
public class TacticsStarMap : MonoBehaviour
{
    public bool OneKey;
}
