using UnityEngine;

/// <summary>The main UI's daily-goal button; it lights up when an award can be taken.</summary>
public class DailyGoalBtn : MonoBehaviour
{
    public static DailyGoalBtn Instance;

    public GameObject Light;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    void OnClick()
    {
        MainUI.Instance.ToggleUIBlock("DailyGoalUI");
    }

    public void HighLight(bool on)
    {
        Light.SetActive(on);
    }
}
