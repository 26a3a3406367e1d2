using UnityEngine;

/// <summary>The chat screen: a private chat with a player is opened by name.</summary>
public class ChatView : MonoBehaviour
{
    public static ChatView Instance;

    public UILabel TargetLabel;

    void Awake()
    {
        Instance = this;
    }

    public void CloseUI()
    {
        gameObject.SetActive(false);
    }

    public void OpenChatView(string name)
    {
        TargetLabel.text = name;
        gameObject.SetActive(true);
    }
}
