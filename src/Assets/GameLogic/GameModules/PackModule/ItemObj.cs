namespace Assets.GameLogic.GameModules.PackModule
{
    /// <summary>A plain item (drawing, gem, material).</summary>
    public class ItemObj : PackObject
    {
        /// <summary>1: the item lasts a limited time.</summary>
        public int TimeFlag;
    }
}
