using UnityEngine;

/// <summary>The equipment assembly screen (turning an equipment into a better one with a drawing).</summary>
public class EquipAssembleView : MonoBehaviour
{
    /// <summary>Where the screen was opened for: a worn equipment.</summary>
    public enum OpenType
    {
        wearEquip
    }
}
