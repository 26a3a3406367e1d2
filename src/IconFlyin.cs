using UnityEngine;

/// <summary>Icons of gains flying to where they go (the bag).</summary>
public class IconFlyin : MonoBehaviour
{
    public enum FlyTarget
    {
        Bag,
        Compass,
        forge,
        tactics,
        Team,
        Trainning,
        /// <summary>Targets from here on are not flown to.</summary>
        HoldArea
    }

    public static IconFlyin Instance;

    void Awake()
    {
        Instance = this;
    }

    public void AddIcon(string iconName, FlyTarget target, bool opened = false)
    {
        Debug.Log("Icon " + iconName + " flies to " + target);
    }
}
