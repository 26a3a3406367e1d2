using UnityEngine;

/// <summary>Log lines of the iOS channels (NSLog on the phone, the Unity log here).</summary>
public class UnityNSLogger
{
    public static void Log(string message)
    {
        Debug.Log(message);
    }
}
