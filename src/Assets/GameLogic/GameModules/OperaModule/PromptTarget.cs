namespace Assets.GameLogic.GameModules.OperaModule
{
    /// <summary>A function opened by a drama: its icon and where the icon flies.</summary>
    public class PromptTarget
    {
        public string spriteName;
        public IconFlyin.FlyTarget flyinTarget;
    }
}
