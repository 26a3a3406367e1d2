/*
 * Decodes a fixed 14-byte record: a 16-bit ID followed by three 32-bit bonuses for strength,
 * intellect and skill, each in the platform's byte order. Key returns the ID.
 */
using System;
using System.IO;

namespace Assets.GameLogic.Data
{
    public class drugData : Assets.Core.DataManager.DataBase
    {
        public short ID;		        // 药剂ID
        public int StrengthAdd;		      // 力量加成
        public int IntelAdd;        // 智力加成
        public int SkillAdd;       // 技巧加成

        public short Key()
        {
            return ID;
        }


        public void Decode(MemoryStream s)
        {
            byte[] flag = new byte[1];
            byte[] word = new byte[2];
            byte[] dword = new byte[4];

            s.Read(word, 0, 2);
            ID = BitConverter.ToInt16(word, 0);

            // The bonuses are read in the order Strength, Intel, Skill, so the stream must store
            // them in that same order.
            s.Read(dword, 0, 4);
            StrengthAdd = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            IntelAdd = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            SkillAdd = BitConverter.ToInt32(dword, 0);
        }
    }
}
