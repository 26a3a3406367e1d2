using UnityEngine;

/// <summary>The training (practice) panel of a hero; IsOneKey: training all at once is running.</summary>
public class Practice : MonoBehaviour
{
    public static Practice Instance;

    public bool IsOneKey;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>Stops training all at once.</summary>
    public void PracticeFalse()
    {
        IsOneKey = false;
    }
}
