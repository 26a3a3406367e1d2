using Assets.GameLogic.Data;

namespace Assets.GameLogic.GameModules.PackModule
{
    /// <summary>A thing held in a container (bag, worn equipment, tattoos): its place, its item data and count.</summary>
    public class PackObject
    {
        public byte Pos;
        public byte Count;
        public ItemData Data;

        /// <summary>The text of the tip shown when the thing is clicked.</summary>
        public virtual string GetTipText()
        {
            return Data.name;
        }
    }
}
