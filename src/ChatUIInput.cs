/// <summary>The game's text input (chat, gift code, feedback, pet name): NGUI's input that can be given the focus.</summary>
public class ChatUIInput : UIInput
{
    public bool selected;
}
