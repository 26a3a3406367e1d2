/*
 * Lets the master player send a feedback message through the chat module. Start fills the header
 * with the player's icon and name. OnFeedBack sends the stripped input under that name, or shows
 * an empty-text notice. Update selects the input when Return is released, unless that release just
 * submitted.
 */
using Assets.Core;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.ChatModule;
using UnityEngine;

public class FeedBack : MonoBehaviour
{
	public UISprite Icon;

	public UILabel Hint;

	public ChatUIInput input;

	private bool mIgnoreNextEnter;

	private string _name;

	void Start()
	{
		Player master = Module<CharacterManager>.Instance.MasterPlayer();
		_name = master.Name;
		Reset(CharacterManager.GetCharacterIcon(master.RoleBaseInfo.iconID), _name);
	}

	public void Reset(string icon, string name)
	{
		Icon.spriteName = icon;
		Hint.text = _name + "," + Localization.GetString("setting_welcome");
	}

	public void CloseFeedBack()
	{
		MainUI.Instance.ToggleUIBlock("Setting");
	}

	public void OnFeedBack()
	{
		string text = NGUITools.StripSymbols(input.text);
		if (!string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(_name))
		{
			ChatMessage message = new ChatMessage(4, 3, _name, text, 0L, null);
			Module<ChatManager>.Instance.SendMessage(message);
			input.text = string.Empty;
			input.selected = false;
		}
		else
		{
			UIMsgCenter.Notify(Localization.GetString("chat_empty"), false);
		}
		// Set on both branches so the next Return release is skipped by Update and does not
		// reselect the field; Update clears it on that release.
		mIgnoreNextEnter = true;
	}

	private void Update()
	{
		if (Input.GetKeyUp(KeyCode.Return))
		{
			if (!mIgnoreNextEnter && !input.selected)
			{
				input.selected = true;
			}
			mIgnoreNextEnter = false;
		}
	}
}
