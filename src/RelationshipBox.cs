using UnityEngine;

/// <summary>The box asking a player's name: OK sends the typed name to the target's funOK, Cancel to its funCancel.</summary>
public class RelationshipBox : MonoBehaviour
{
    public UILabel Title;
    public UIInput Input;

    private GameObject _target;
    private string _funOK;
    private string _funCancel;

    public void Show(bool show)
    {
        gameObject.SetActive(show);
    }

    public void ShowBox(string title, GameObject target, string funOK, string funCancel)
    {
        Title.text = title;
        Input.text = string.Empty;
        _target = target;
        _funOK = funOK;
        _funCancel = funCancel;
        Show(true);
    }

    void OnOK()
    {
        _target.SendMessage(_funOK, Input.text);
    }

    void OnCancel()
    {
        Show(false);
        if (_funCancel != null)
        {
            _target.SendMessage(_funCancel, Input.text);
        }
    }
}
