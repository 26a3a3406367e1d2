using UnityEngine;

/// <summary>Put on a winning fighter at the battle's end: its model plays the win action.</summary>
public class Winner : MonoBehaviour
{
    void Start()
    {
        Transform appearance = transform.Find("Appearance");
        if (appearance != null && appearance.animation != null)
        {
            appearance.animation.CrossFade("win");
        }
    }
}
