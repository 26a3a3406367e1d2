/*
 * A popup collects text and reports it by name. ShowBox stores a receiver object and method names,
 * and the OK and cancel handlers call SendMessage on that receiver, passing the input with symbols
 * stripped.
 */
using Assets.Core;
using UnityEngine;

public class PetReNameBox : MonoBehaviour
{	
	public static PetReNameBox Instance;
	public UILabel Title;
	public ChatUIInput input;
	
	private GameObject _eventReicever;
	private string _functionOK;
	private string _functionCancel;
	
	public string InputText { get { return NGUITools.StripSymbols(input.text);}}
	
	void Start ()
	{
		Instance = this;		
	}
	
	public void ShowBox (string title,GameObject eventReceiver,string functionOK,string functionCancel = null)
	{
		Title.text =  title;
		_eventReicever = eventReceiver;
		_functionOK = functionOK;
		_functionCancel = functionCancel;
		// This toggles visibility rather than forcing it on, so calling ShowBox while the box is
		// already shown hides it.
		Show(!gameObject.active);
	}
	
	private void OnBtnOKClick()
	{
		if(_eventReicever)
			_eventReicever.SendMessage(_functionOK,InputText);
	}
	private void OnBtnCancelClick()
	{
		Show(false);
		if(_eventReicever && !string.IsNullOrEmpty(_functionCancel))
			_eventReicever.SendMessage(_functionCancel,InputText);
	}
	 public void Show(bool show)
	{
		gameObject.SetActiveRecursively(show);
		input.selected = true;
	}
	
	void Update ()
	{
	}
}
