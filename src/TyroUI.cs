using UnityEngine;

/// <summary>The novice (tyro) hint shown while the role is a temporary one.</summary>
public class TyroUI : MonoBehaviour
{
    public static TyroUI Instance;

    public GameObject TyroHint;

    void Awake()
    {
        Instance = this;
    }

    public void ShowTyro(bool show)
    {
        TyroHint.SetActive(show);
    }
}
