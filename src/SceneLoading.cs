using UnityEngine;

/// <summary>The loading screen shown while a level scene loads.</summary>
public class SceneLoading : MonoBehaviour
{
    static SceneLoading _instance;

    /// <summary>The loading screen, made the first time it is asked for.</summary>
    public static SceneLoading Instance
    {
        get
        {
            if (_instance == null)
            {
                new GameObject("SceneLoading").AddComponent<SceneLoading>();
            }
            return _instance;
        }
    }

    public GameObject LoadingScreen;

    public Camera UICamera;

    void Awake()
    {
        _instance = this;
    }

    public bool IsLoading()
    {
        return LoadingScreen.activeSelf;
    }
}
