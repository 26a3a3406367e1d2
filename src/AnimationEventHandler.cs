using UnityEngine;
using Assets.Core.Helper;

/// <summary>Sits on a fighter's model: answers the model's bind points (weapon, hit, effect points) by name.</summary>
public class AnimationEventHandler : MonoBehaviour
{
    public bool IsNotified;
    public bool IsAttacked;

    public void dispose()
    {
        IsNotified = false;
        IsAttacked = false;
    }

    public Transform getBindPointbyName(string name)
    {
        return DRAVEVANHelper.GetChildRecursively(gameObject, name);
    }
}
