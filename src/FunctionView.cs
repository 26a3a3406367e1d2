using UnityEngine;

/// <summary>The main screen's function panel, with the compass of the city.</summary>
public class FunctionView : MonoBehaviour
{
    public static FunctionView Instance;

    public GameObject Compass;

    void Awake()
    {
        Instance = this;
    }

    public void OpenCompass()
    {
        Compass.SetActive(true);
    }
}
