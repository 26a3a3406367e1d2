/// <summary>The main-city button of the character screen that the teaching points at.</summary>
public class CharactorController : TeachController
{
    public static CharactorController Instance;

    /// <summary>Set while the teaching's state machine prompts inside the character screen.</summary>
    public bool IsInDialogVirePrompted { get; set; }

    void Awake()
    {
        Instance = this;
    }
}
