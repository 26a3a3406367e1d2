/*
 * Shows one relationship entry. When clicked, it is selected in RelationshipUI and opens a removal
 * prompt that targets this object with "OnRemove". OnRemove then asks the relationship manager to
 * remove the stored player.
 */
using Assets.Core;
using Assets.GameLogic.GameModules.RelationshipModule;
using UnityEngine;

/// <summary>A player of a relationship list: name (grey when offline), online state and mood; clicked, it offers to remove the player.</summary>
public class RelationshipItem : MonoBehaviour
{
    public UILabel NameLabel;
    public UILabel StateLabel;
    public UILabel MoodLabel;
    public GameObject HL;

    private PlayerInfoFriend _info;

    public void ResetItem(PlayerInfoFriend info)
    {
        _info = info;
        // NGUI colour prefix: white when online, grey when offline. The same prefix goes on the
        // name and the state so the two always match.
        string color = info.Online ? "[FFFFFF]" : "[7F7F7F]";
        NameLabel.text = color + info.Name;
        StateLabel.text = color + Localization.GetString(info.Online ? "relationship_online" : "relationship_offline");
        MoodLabel.text = info.Mood;
        HideHL();
    }

    public void HLItem()
    {
        HL.SetActive(true);
    }

    public void HideHL()
    {
        HL.SetActive(false);
    }

    void OnClick()
    {
        RelationshipUI.Instance.SelectItem(this);
        // This gameObject receives the "OnRemove" message from the prompt; all the remaining
        // arguments are left null.
        UIRelationshipTip.Instance.Show(gameObject, Localization.GetString("relationship_remove"), "OnRemove", null, null, null, null, null, null, null, null, null, null, null, null);
    }

    void OnRemove()
    {
        // Sends op 1 with the name and type saved by the last ResetItem call.
        Module<RelationshipManager>.Instance.SendOp(1, _info.Name, _info.Type);
    }
}
