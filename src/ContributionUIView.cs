using UnityEngine;

/// <summary>The army group's donation box.</summary>
public class ContributionUIView : MonoBehaviour
{
    public static ContributionUIView Instance;
    public GameObject Box;

    void Awake()
    {
        Instance = this;
    }

    public void CloseBox()
    {
        Box.SetActive(false);
    }
}
