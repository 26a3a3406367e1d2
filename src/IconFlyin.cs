using UnityEngine;

/// <summary>Icons of gains flying to where they go (the bag).</summary>
public class IconFlyin : MonoBehaviour
{
    public enum FlyTarget
    {
        Bag
    }

    public static IconFlyin Instance;

    void Awake()
    {
        Instance = this;
    }

    public void AddIcon(string iconName, FlyTarget target)
    {
        Debug.Log("Icon " + iconName + " flies to " + target);
    }
}
