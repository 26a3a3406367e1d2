using UnityEngine;
using Assets.GameLogic;

/// <summary>A node of a dungeon's links: where the checker stands, the event on it, and its links by direction.</summary>
public class LinkNode : MonoBehaviour
{
    public LinkNode up;
    public LinkNode down;
    public LinkNode left;
    public LinkNode right;

    public CProto.MapEvent Event;

    public LinkNode GetLink(GameDefines.Dir dir)
    {
        switch (dir)
        {
            case GameDefines.Dir.Up: return up;
            case GameDefines.Dir.Down: return down;
            case GameDefines.Dir.Left: return left;
            case GameDefines.Dir.Right: return right;
        }
        return null;
    }

    public void ResetRenderMatters()
    {
        foreach (Renderer r in GetComponentsInChildren<Renderer>())
        {
            r.material.renderQueue = (int)GameDefines.RenderQueue.MapNode;
        }
    }

    /// <summary>Places an object on this node.</summary>
    public void Reside(GameObject obj, bool land, Vector3 offset)
    {
        obj.transform.position = transform.position + offset;
        if (land)
        {
            OnLanded();
        }
    }

    public void OnLanding()
    {
    }

    public void OnLanded()
    {
        if (Event != null)
        {
            Debug.Log("Landed on event " + Event.m_wEventID + " at node " + name);
        }
    }
}
