using UnityEngine;

/// <summary>A screen of the main UI that opens and closes; its views hear OnUIToggle(block) each time.</summary>
public class UIBlock : MonoBehaviour
{
    public bool Opened { get; private set; }

    public bool KeepInStack;

    public void Show(bool open)
    {
        Opened = open;
        gameObject.SetActive(true);
        SendMessage("OnUIToggle", this, SendMessageOptions.DontRequireReceiver);
        // a view may have closed the screen again while it heard the opening (a drama's close instruction)
        gameObject.SetActive(Opened);
        // the main city's buttons hear that a screen popped up over the city or that none stays open over it (teaching prompts)
        bool poped = false;
        foreach (UIBlock block in FindObjectsOfType(typeof(UIBlock)))
        {
            poped |= block.Opened;
        }
        foreach (TeachController button in FindObjectsOfType(typeof(TeachController)))
        {
            button.OnUIPoped(poped);
        }
    }

    /// <summary>A screen that the scene holds open until its views have started closes at its first frame unless something opened it.</summary>
    void Update()
    {
        if (!Opened)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>A drama's close instruction closes the screen.</summary>
    void closeScreen(string arg)
    {
        Show(false);
    }
}
