using UnityEngine;

/// <summary>The equipment upgrade (assemble) screen; AutoBattle: came back from the world map's auto battle.</summary>
public class EquipAssemble : MonoBehaviour
{
    public static EquipAssemble Instance;

    public bool AutoBattle;

    void Awake()
    {
        Instance = this;
    }
}
