namespace Assets.GameLogic.GameModules.PackModule
{
    /// <summary>An equipment, with its gem slots.</summary>
    public class EquipObj : PackObject
    {
        public short m_stMosaicItems_arraylen;
        public MosaicItemObj[] m_stMosaicItems = new MosaicItemObj[0];
    }
}
