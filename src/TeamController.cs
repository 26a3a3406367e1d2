using UnityEngine;
using Assets.Core;

/// <summary>The team hovering over a dungeon scene (holds the scene's camera).</summary>
public class TeamController : MonoBehaviour
{
    public void Init()
    {
        gameObject.SetActive(true);
    }

    /// <summary>The team follows the checker as it moves.</summary>
    public void Rolling()
    {
        transform.position = Module<Assets.GameLogic.GameModules.DungeonModule.DungeonModule>.Instance.Checker.transform.position;
    }

    public void Terminate()
    {
        gameObject.SetActive(false);
    }
}
