/*
 * Decodes one role base row as fixed-width fields in stream order: a 16-bit ID, a 32-bit icon id,
 * a 32-bit profession, then 16-bit attack and skill ids, 14 bytes in all.
 * ArmyRankMod.GetRankAppearancePath builds a model path from the profession read here.
 */
using System;
using System.IO;

namespace Assets.GameLogic.Data
{
    /// <summary>The base data of a kind of role (its head icon).</summary>
    public class RoleBaseParam : Assets.Core.DataManager.DataBase
    {
        public short ID;
        public int iconID;
        public int ocupation;       // profession
        public short attackID;
        public short skillID;

        public short Key()
        {
            return ID;
        }

        public void Decode(MemoryStream s)
        {
            byte[] word = new byte[2];
            byte[] dword = new byte[4];

            s.Read(word, 0, 2);
            ID = BitConverter.ToInt16(word, 0);
            s.Read(dword, 0, 4);
            iconID = BitConverter.ToInt32(dword, 0);
            s.Read(dword, 0, 4);
            ocupation = BitConverter.ToInt32(dword, 0);
            s.Read(word, 0, 2);
            attackID = BitConverter.ToInt16(word, 0);
            s.Read(word, 0, 2);
            skillID = BitConverter.ToInt16(word, 0);
        }
    }
}
