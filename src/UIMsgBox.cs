/*
 * Shows a text with one or two buttons and hands the clicked button's id to the callback of the
 * last Show. Awake points both buttons' UIButtonMessage at this object, so a click arrives here as
 * OnYes or OnNo; these and OnClose all go through Answer, which in Auto mode hides the box before
 * calling back. ResultID, ResultType, ButtonID, ButtonResultID and Result's Type and ReturnID all
 * resolve to the same byte values, so any of them can be compared with Result.ResultID.
 */
using UnityEngine;

/// <summary>The game's message box: a text, one or two buttons, and the answer handed to a callback.</summary>
public class UIMsgBox : MonoBehaviour
{
    public enum ButtonType
    {
        OK,
        YESNO,
        YESNO_CHECK
    }

    public enum HideType
    {
        Auto,
        Manual
    }

    /// <summary>Answer ids: the first button is 0.</summary>
    public static class ResultID
    {
        /// <summary>
        /// YES and OK share 0, so an OK box's answer and a Yes cannot be told apart by id; CLOSE
        /// (2) is given only by OnClose.
        /// </summary>
        public const byte YES = 0;
        public const byte OK = 0;
        public const byte NO = 1;
        public const byte CLOSE = 2;
    }

    public static class ResultType
    {
        public const byte Ok = ResultID.OK;
    }

    public static class ButtonID
    {
        public const byte YES = ResultID.YES;
    }

    public static class ButtonResultID
    {
        public const byte YES = ResultID.YES;
    }

    public class Result
    {
        public enum Type : byte
        {
            YES = UIMsgBox.ResultID.YES,
            NO = UIMsgBox.ResultID.NO,
            OK = UIMsgBox.ResultID.OK
        }

        public static class ReturnID
        {
            public const byte YES = UIMsgBox.ResultID.YES;
            public const byte NO = UIMsgBox.ResultID.NO;
        }

        public byte ResultID;
        public bool Checked;
    }

    public delegate void OnMsgBoxResult(Result result);

    public UILabel Text;
    public UILabel YesLabel;
    public UILabel NoLabel;
    public UICheckbox CheckBox;
    public UIButtonMessage Yes;
    public UIButtonMessage No;

    public HideType BoxHideType;

    OnMsgBoxResult _callback;

    /// <summary>The box is made in code: its Yes and No buttons (No holding its label) answer a click.</summary>
    void Awake()
    {
        Yes.target = No.target = gameObject;
        Yes.functionName = "OnYes";
        No.functionName = "OnNo";
        // NoLabel is moved under the No button so that hiding No for an OK box hides its label
        // with it.
        NoLabel.transform.parent = No.transform;
    }

    public void Show(string text, ButtonType buttons, OnMsgBoxResult callback, object param, params object[] labels)
    {
        Debug.Log("MsgBox: " + text);
        // Only one callback is held: a second Show before an answer replaces the first, whose
        // caller then never hears back.
        _callback = callback;
        Text.text = text;
        // A label is used only if it is a string; a missing, null or non-string entry falls back
        // to the localized yes or no, e.g. labels {null, "Later"} give the localized yes and
        // "Later".
        YesLabel.text = (labels.Length > 0 ? labels[0] as string : null) ?? Localization.GetString("yes");
        NoLabel.text = (labels.Length > 1 ? labels[1] as string : null) ?? Localization.GetString("no");
        No.gameObject.SetActive(buttons != ButtonType.OK);
        // The checkbox is reset on every Show, so Result.Checked reflects only this box, and it
        // stays false when the checkbox is hidden.
        CheckBox.isChecked = false;
        CheckBox.gameObject.SetActive(buttons == ButtonType.YESNO_CHECK);
        gameObject.SetActive(true);
    }

    void Answer(byte id)
    {
        // The box hides before the callback runs, so a callback that calls Show again for a
        // follow-up box leaves that box open; in Manual mode the caller has to hide it.
        if (BoxHideType == HideType.Auto)
        {
            gameObject.SetActive(false);
        }
        OnMsgBoxResult callback = _callback;
        if (callback != null)
        {
            Result result = new Result();
            result.ResultID = id;
            result.Checked = CheckBox.isChecked;
            callback(result);
        }
    }

    void OnYes()
    {
        Answer(ResultID.YES);
    }

    void OnNo()
    {
        Answer(ResultID.NO);
    }

    void OnClose()
    {
        Answer(ResultID.CLOSE);
    }
}
