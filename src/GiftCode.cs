/*
 * Collects a gift code and hands it to the settings module. OnSubmitCode strips and trims the
 * input, sends a non-empty code and clears the field. Update selects the field when Return is
 * released, unless that release just submitted.
 */
using Assets.Core;
using Assets.GameLogic.GameModules.GameSettingModule;
using UnityEngine;

public class GiftCode : MonoBehaviour
{
	public ChatUIInput inputCode;

	private bool mIgnoreNextEnter;

	void Start()
	{
	}

	public void OnUIToggle(UIBlock ui)
	{
	}

	public void CloseGiftCode()
	{
		MainUI.Instance.ToggleUIBlock("GiftCode");
		// Closes this block and toggles the settings block back.
		MainUI.Instance.ToggleUIBlock("Setting");
	}

	void CodeSuccess()
	{
		UIMsgCenter.Notify(Localization.GetString("setting_codesuccess"), false);
		CloseGiftCode();
	}

	public void OnSubmitCode()
	{
		string code = NGUITools.StripSymbols(inputCode.text);
		code = code.Trim();
		if (!string.IsNullOrEmpty(code))
		{
			Module<GameSettingModule>.Instance.SendGiftCode(code);
			inputCode.text = string.Empty;
			inputCode.selected = false;
		}
		else
		{
			UIMsgCenter.Notify(Localization.GetString("chat_empty"), false);
		}
		// Skips the next Return release in Update so a submit by Return does not refocus the
		// cleared field.
		mIgnoreNextEnter = true;
	}

	private void Update()
	{
		if (Input.GetKeyUp(KeyCode.Return))
		{
			if (!mIgnoreNextEnter && !inputCode.selected)
			{
				inputCode.selected = true;
			}
			mIgnoreNextEnter = false;
		}
	}
}
