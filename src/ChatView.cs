using Assets.Core;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.ChatModule;
using CProto;
using UnityEngine;

/// <summary>The chat screen: a private chat with a player is opened by name; its send button sends the typed text to that player, its close button closes it.</summary>
public class ChatView : MonoBehaviour
{
    public static ChatView Instance;

    public UILabel TargetLabel;

    public ChatUIInput input;

    private long _targetID;

    void Awake()
    {
        Instance = this;
    }

    public void CloseUI()
    {
        gameObject.SetActive(false);
    }

    /// <summary>Opened from the character screen that shows the player: the role shown there is the one addressed.</summary>
    public void OpenChatView(string name)
    {
        TargetLabel.text = name;
        _targetID = CharactorView.Instance.GetCurrentRole().GetRoleID();
        gameObject.SetActive(true);
    }

    public void OnSend()
    {
        string text = NGUITools.StripSymbols(input.text);
        if (string.IsNullOrEmpty(text))
        {
            UIMsgCenter.Notify(Localization.GetString("chat_empty"), false);
            return;
        }
        string sender = Module<CharacterManager>.Instance.MasterPlayer().Name;
        Module<ChatManager>.Instance.SendMessage(new ChatMessage((byte)CONSTANT.CHAT_MESSAGE_TYPE_PERSON, (byte)CONSTANT.CHAT_CHANNEL_PERSON, sender, text, _targetID, null));
        input.text = string.Empty;
    }
}
