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

    /// <summary>Whether the training function is open.</summary>
    public bool PracticeOpen;

    public void SetPractics(bool open)
    {
        PracticeOpen = open;
    }

    /// <summary>A function newly opened by a drama: the compass opens its panel.</summary>
    public void DoOpen(IconFlyin.FlyTarget target)
    {
        if (target == IconFlyin.FlyTarget.Compass)
        {
            OpenCompass();
        }
    }

    public void OpenCompass()
    {
        Compass.SetActive(true);
    }
}
