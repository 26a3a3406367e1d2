/*
 * Decodes a dungeon record in a fixed field order: a 2-byte ID, a name stored as a 2-byte
 * character count plus UTF-16 text, a 4-byte dungeon type, and then 2-byte chapter and monster
 * group numbers.
 */
using System;
using System.IO;
using System.Text;

namespace Assets.GameLogic.Data
{
    /// <summary>A dungeon (dungeonType 2: an elite copy of a chapter) and its monster groups.</summary>
    public class DungeonData : Assets.Core.DataManager.DataBase
    {
        public short ID;
        public string name;
        public int dungeonType;
        public short chapter;
        public short mongrp1;
        public short mongrp2;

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
            s.Read(word, 0, 2);
            // The length is in characters, so it is doubled to get bytes: a 5-character name reads
            // 10 bytes.
            byte[] chars = new byte[BitConverter.ToInt16(word, 0) * 2];
            s.Read(chars, 0, chars.Length);
            name = Encoding.GetEncoding("unicode").GetString(chars);
            // After the name, the rest of the record is a fixed 10 bytes: 4 for the type and 2
            // each for chapter and the two monster groups.
            s.Read(dword, 0, 4);
            dungeonType = BitConverter.ToInt32(dword, 0);
            s.Read(word, 0, 2);
            chapter = BitConverter.ToInt16(word, 0);
            s.Read(word, 0, 2);
            mongrp1 = BitConverter.ToInt16(word, 0);
            s.Read(word, 0, 2);
            mongrp2 = BitConverter.ToInt16(word, 0);
        }
    }
}
