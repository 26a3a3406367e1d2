using UnityEngine;
using Assets.Core;

/// <summary>The team hovering over a dungeon scene (holds the scene's camera).</summary>
public class TeamController : MonoBehaviour
{
    public void Init()
    {
        gameObject.SetActive(true);
    }

    private Transform _checker;

    /// <summary>The team follows the checker as it moves.</summary>
    public void Rolling()
    {
        _checker = Module<Assets.GameLogic.GameModules.DungeonModule.DungeonModule>.Instance.Checker.transform;
    }

    void LateUpdate()
    {
        if (_checker != null)
        {
            transform.position = _checker.position;
        }
    }

    public void Terminate()
    {
        gameObject.SetActive(false);
    }
}
