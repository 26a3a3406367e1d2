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

    /// <summary>Takes the loading screen away once the battle's stage is set.</summary>
    public void RealFadein()
    {
        LoadingScreen.SetActive(false);
    }

    public bool IsLoading()
    {
        return LoadingScreen.activeSelf;
    }
}
