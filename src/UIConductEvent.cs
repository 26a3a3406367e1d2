using UnityEngine;

/// <summary>The icon of the conduct event that the checker stands on.</summary>
public class UIConductEvent : MonoBehaviour
{
    public static UIConductEvent Instance;

    public GameObject icon;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    public void HideIcon()
    {
        icon.SetActive(false);
    }
}
