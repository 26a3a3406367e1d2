namespace Assets.GameLogic.GameModules.PackModule
{
    /// <summary>A gem slot of an equipment.</summary>
    public class MosaicItemObj
    {
        public byte m_cLock;
    }
}
