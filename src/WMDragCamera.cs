using UnityEngine;

/// <summary>Drags the world map's camera.</summary>
public class WMDragCamera : MonoBehaviour
{
}
