using UnityEngine;

/// <summary>The teaching (tutorial) layer over the game's UI.</summary>
public class Teaching : MonoBehaviour
{
    public static Teaching Instance;

    public GameObject _uiObject;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>Shows or hides the teaching layer, where there is one.</summary>
    public static void SetLayer(bool show)
    {
        if (Instance != null && Instance._uiObject != null)
        {
            Instance._uiObject.SetActive(show);
        }
    }
}
