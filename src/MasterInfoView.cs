using UnityEngine;

/// <summary>The master's info in the corner of the main UI (head, strength).</summary>
public class MasterInfoView : MonoBehaviour
{
    public static MasterInfoView Instance;

    public BuySPBox BuySPBox;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>Opens the box where strength (SP) is bought.</summary>
    public void AddSP()
    {
        BuySPBox.Show();
    }
}
