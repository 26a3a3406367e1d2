using UnityEngine;

/// <summary>The army group's donation screen: each opening shows its donation box, a donation's answer closes it.</summary>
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

    void OnUIToggle(UIBlock block)
    {
        if (block.Opened)
        {
            Box.SetActive(true);
        }
    }
}
