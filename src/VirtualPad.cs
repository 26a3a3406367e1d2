using System.Collections.Generic;
using UnityEngine;

/// <summary>The on-screen direction pad: hands the steered direction to its receivers.</summary>
public class VirtualPad : MonoBehaviour
{
    static List<MonoBehaviour> _receivers = new List<MonoBehaviour>();
    static VirtualPad _pad;
    static bool _shown;

    /// <summary>The pad of a scene loaded later shows as the last Activate or Show set it.</summary>
    void Awake()
    {
        _pad = this;
        gameObject.SetActive(_shown);
    }

    /// <summary>Turns the pad on while a dungeon is played (true), off otherwise.</summary>
    public static void Activate(bool active)
    {
        Show = active;
    }

    public static bool Show
    {
        set
        {
            _shown = value;
            if (_pad != null)
            {
                _pad.gameObject.SetActive(value);
            }
        }
    }

    public static void RegisterReceiver(MonoBehaviour receiver)
    {
        if (!_receivers.Contains(receiver))
        {
            _receivers.Add(receiver);
        }
    }

    public static void UnregisterReceiver(MonoBehaviour receiver)
    {
        _receivers.Remove(receiver);
    }

    /// <summary>A direction pressed on the pad (the player's `send` command).</summary>
    void OnDirection(string dir)
    {
        Assets.GameLogic.GameDefines.Dir d = (Assets.GameLogic.GameDefines.Dir)System.Enum.Parse(typeof(Assets.GameLogic.GameDefines.Dir), dir);
        foreach (MonoBehaviour r in _receivers.ToArray())
        {
            if (r != null)
            {
                r.SendMessage("OnDirection", d, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
