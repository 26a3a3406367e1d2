using UnityEngine;
using Assets.GameLogic;

/// <summary>The drawn path between a dungeon's link nodes.</summary>
public class LinkPath : MonoBehaviour
{
    public void ResetRenderMatters()
    {
        foreach (Renderer r in GetComponentsInChildren<Renderer>())
        {
            r.material.renderQueue = (int)GameDefines.RenderQueue.MapPath;
        }
    }
}
