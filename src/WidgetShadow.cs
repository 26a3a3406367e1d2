using UnityEngine;

/// <summary>A model's blob shadow, drawn at the model's place shifted by vOffset.</summary>
public class WidgetShadow : MonoBehaviour
{
    public Vector3 vOffset;
}
