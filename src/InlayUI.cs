using UnityEngine;

/// <summary>The gem inlay and refine screen: shows the perfect-refine progress.</summary>
public class InlayUI : MonoBehaviour
{
    public static InlayUI Instance;

    public UILabel ProcessLabel;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    public void RefreshProcessBar(float process, float leftTime)
    {
        ProcessLabel.text = string.Format("{0:P0}", process);
    }

    public void RefreshView()
    {
        Debug.Log("InlayUI refreshed");
    }
}
