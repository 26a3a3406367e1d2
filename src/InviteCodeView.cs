using UnityEngine;
using Assets.Core;
using Assets.GameLogic.GameModules.InviteCodeModule;
using Assets.GameLogic.GameModules.PackModule;

/// <summary>The invite-code screen: the role's own code, how many it invited, the inviter's gifts to take, and a friend's code to enter.</summary>
public class InviteCodeView : MonoBehaviour
{
    public UILabel CodeLabel;
    public UILabel GiftLabel;
    public UIInput CodeInput;

    public void OnUIToggle(UIBlock ui)
    {
        InviteCodeModule invite = Module<InviteCodeModule>.Instance;
        invite.refreInviteCodeEvent -= Show;
        if (ui.Opened)
        {
            invite.refreInviteCodeEvent += Show;
            invite.GetInviteInfo();
        }
    }

    void Show()
    {
        InviteCodeInfo info = Module<InviteCodeModule>.Instance.InviteGiftInfo;
        CodeLabel.text = string.Format(Localization.GetString("invitecode_mine"), info.InviteCode, info.InviteCount);
        GiftLabel.text = string.Empty;
        for (int i = 0; i < info.Objt.Length; i++)
        {
            GiftLabel.text += Module<PackObjManager>.Instance.GetItemData((short)info.Objt[i]).name + " x" + info.Count[i] + "\n";
        }
    }

    /// <summary>The take button of the gift at this index.</summary>
    void OnGetGift(string index)
    {
        Module<InviteCodeModule>.Instance.GetInviteGift(int.Parse(index));
    }

    void OnSubmitCode()
    {
        string code = CodeInput.text.Trim();
        if (string.IsNullOrEmpty(code))
        {
            UIMsgCenter.Notify(Localization.GetString("chat_empty"), false);
            return;
        }
        Module<InviteCodeModule>.Instance.GetInvitedGift(code);
    }
}
