using System;
using System.IO;

namespace Assets.GameLogic.Data
{
    /// <summary>A kind of dungeon: which top-right UI it shows and whether the team's HP is shown.</summary>
    public class GamePlayData : Assets.Core.DataManager.DataBase
    {
        public short ID;
        public int dungeonUI;
        public byte showHP;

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
            dungeonUI = BitConverter.ToInt32(dword, 0);

            showHP = (byte)s.ReadByte();
        }
    }
}
