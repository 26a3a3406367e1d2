using UnityEngine;

/// <summary>A fighter on the battle stage: its hit points and the handler of its model's animation events.</summary>
public class FightBase : MonoBehaviour
{
    public int CurrentHP;

    public AnimationEventHandler getAnimationEventHandler()
    {
        return GetComponentInChildren<AnimationEventHandler>();
    }
}
