using UnityEngine;

/// <summary>A formation in the formation list; clicked, it is shown on the field.</summary>
public class FormationItem : MonoBehaviour
{
    public uint FormationID;
    public UILabel NameLabel;

    void OnClick()
    {
        GetComponentInParent<FormationList>().Select(this);
    }
}
