using UnityEngine;
using Assets.Core;
using Assets.GameLogic;

/// <summary>Steers the checker in a dungeon from the virtual pad's direction.</summary>
public class DungeonController : MonoBehaviour
{
    public void Init()
    {
        VirtualPad.RegisterReceiver(this);
    }

    /// <summary>The virtual pad's direction (sent by the pad).</summary>
    void OnDirection(GameDefines.Dir dir)
    {
        Module<Assets.GameLogic.GameModules.DungeonModule.DungeonModule>.Instance.State.ControlDirection = dir;
    }
}
