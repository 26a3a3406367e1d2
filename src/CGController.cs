using UnityEngine;

/// <summary>The opening cutscene (CG scene); while it plays, the battle waits.</summary>
public class CGController : MonoBehaviour
{
    public static CGController Instance;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }
}
