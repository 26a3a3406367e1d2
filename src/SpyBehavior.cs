using UnityEngine;

/// <summary>Records what the player does (behaviour statistics).</summary>
public static class SpyBehavior
{
    public static void PostBehavior(string behavior, string param1 = "", string param2 = "")
    {
        Debug.Log("behavior: " + behavior + " " + param1 + " " + param2);
    }
}
