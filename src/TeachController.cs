using UnityEngine;

/// <summary>A main-city button the teaching points at; told when a screen pops up over the city (poped) or goes away.</summary>
public class TeachController : MonoBehaviour
{
    public virtual void OnUIPoped(bool poped)
    {
    }
}
