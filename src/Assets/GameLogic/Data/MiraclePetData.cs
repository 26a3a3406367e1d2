/*
 * Decodes a miracle pet grade record with a BinaryReader: a 2-byte ID, two strings stored as a
 * 2-byte character count plus UTF-16 text, then 26 four-byte ints in a fixed order. The fixed part
 * is 2 + 2 + 2 + 104 = 110 bytes; a 3-character name and a 5-character prefab name add 6 and 10
 * bytes, for 126.
 */
using System.IO;
using System.Text;

namespace Assets.GameLogic.Data
{
    /// <summary>A grade of miracle pet (Data/MiraclePetData): its attributes by star and what strengthening, upgrading and renaming cost.</summary>
    public class MiraclePetData : Assets.Core.DataManager.DataBase
    {
        public short ID;
        public string miracleName;
        public string prefabName;
        public int upgradeLevel;
        public int lifeBase, lifeAdd, criBase, criAdd, antiCriBase, antiCriAdd, missBase, missAdd;
        public int accuateBase, accuateAdd, antiBlockBase, antiBlockAdd, blockBase, blockAdd;
        public int strengthenCopperNum, strengthenItemId, strengthenItemNum, strengthenGoldNum;
        public int upgradeItemId, upgradeItemNum, upgradeGoldNum, maxLucky, upgradeResetTime;
        public int renameItem, renameLv;

        public short Key()
        {
            return ID;
        }

        public void Decode(MemoryStream s)
        {
            // BinaryReader always reads little-endian; it is not disposed, so s stays open after
            // Decode returns.
            BinaryReader r = new BinaryReader(s);
            ID = r.ReadInt16();
            // The inner ReadInt16 is evaluated first and gives the character count, and ReadBytes
            // then takes twice that many bytes. ReadBytes returns fewer bytes at the end of the
            // stream instead of throwing.
            miracleName = Encoding.Unicode.GetString(r.ReadBytes(r.ReadInt16() * 2));
            prefabName = Encoding.Unicode.GetString(r.ReadBytes(r.ReadInt16() * 2));
            upgradeLevel = r.ReadInt32();
            // ReadInt32 throws EndOfStreamException if fewer than 4 bytes remain, so the ints must
            // be read in exactly the file's order.
            lifeBase = r.ReadInt32(); lifeAdd = r.ReadInt32(); criBase = r.ReadInt32(); criAdd = r.ReadInt32();
            antiCriBase = r.ReadInt32(); antiCriAdd = r.ReadInt32(); missBase = r.ReadInt32(); missAdd = r.ReadInt32();
            accuateBase = r.ReadInt32(); accuateAdd = r.ReadInt32(); antiBlockBase = r.ReadInt32(); antiBlockAdd = r.ReadInt32();
            blockBase = r.ReadInt32(); blockAdd = r.ReadInt32();
            strengthenCopperNum = r.ReadInt32(); strengthenItemId = r.ReadInt32(); strengthenItemNum = r.ReadInt32(); strengthenGoldNum = r.ReadInt32();
            upgradeItemId = r.ReadInt32(); upgradeItemNum = r.ReadInt32(); upgradeGoldNum = r.ReadInt32(); maxLucky = r.ReadInt32(); upgradeResetTime = r.ReadInt32();
            renameItem = r.ReadInt32(); renameLv = r.ReadInt32();
        }
    }
}
