/*
 * Decodes a miracle wing grade record with the same pattern as the pet records: a 2-byte ID, two
 * length-prefixed UTF-16 strings, upgradeLevel, then twelve attack and defence ints and nine
 * strengthen and upgrade cost ints. With 22 ints in all, the fixed part is 2 + 2 + 2 + 88 = 94
 * bytes plus the string bytes.
 */
using System.IO;
using System.Text;

namespace Assets.GameLogic.Data
{
    /// <summary>A grade of miracle wing (Data/MiracleWingData): its attributes by star and what strengthening and upgrading cost.</summary>
    public class MiracleWingData : Assets.Core.DataManager.DataBase
    {
        public short ID;
        public string miracleName;
        public string prefabName;
        public int upgradeLevel;
        public int physicalAtkBase, physicalAtkAdd, physicalDefBase, physicalDefAdd, magicAtkBase, magicAtkAdd, magicDefBase, magicDefAdd;
        public int SkillAtkBase, SkillAtkAdd, SkillDefBase, SkillDefAdd;
        public int strengthenCopperNum, strengthenItemId, strengthenItemNum, strengthenGoldNum;
        public int upgradeItemId, upgradeItemNum, upgradeGoldNum, maxLucky, upgradeResetTime;

        public short Key()
        {
            return ID;
        }

        public void Decode(MemoryStream s)
        {
            // The reader reads little-endian whatever the machine's byte order, and because it is
            // never disposed, s stays open after Decode returns.
            BinaryReader r = new BinaryReader(s);
            ID = r.ReadInt16();
            miracleName = Encoding.Unicode.GetString(r.ReadBytes(r.ReadInt16() * 2));
            prefabName = Encoding.Unicode.GetString(r.ReadBytes(r.ReadInt16() * 2));
            upgradeLevel = r.ReadInt32();
            // Each base value is directly followed by its add value, so the pairs must keep this
            // order.
            physicalAtkBase = r.ReadInt32(); physicalAtkAdd = r.ReadInt32(); physicalDefBase = r.ReadInt32(); physicalDefAdd = r.ReadInt32();
            magicAtkBase = r.ReadInt32(); magicAtkAdd = r.ReadInt32(); magicDefBase = r.ReadInt32(); magicDefAdd = r.ReadInt32();
            SkillAtkBase = r.ReadInt32(); SkillAtkAdd = r.ReadInt32(); SkillDefBase = r.ReadInt32(); SkillDefAdd = r.ReadInt32();
            strengthenCopperNum = r.ReadInt32(); strengthenItemId = r.ReadInt32(); strengthenItemNum = r.ReadInt32(); strengthenGoldNum = r.ReadInt32();
            upgradeItemId = r.ReadInt32(); upgradeItemNum = r.ReadInt32(); upgradeGoldNum = r.ReadInt32(); maxLucky = r.ReadInt32(); upgradeResetTime = r.ReadInt32();
        }
    }
}
