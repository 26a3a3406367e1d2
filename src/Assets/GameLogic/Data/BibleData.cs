using System;
using System.IO;

namespace Assets.GameLogic.Data
{
    /// <summary>The bible's entries, one a type (BibleData key = type + 1).</summary>
    public enum BibleType
    {
    }

    /// <summary>An entry of the bible (Data/BibleData).</summary>
    public class BibleData : Assets.Core.DataManager.DataBase
    {
        public short ID;

        public short Key()
        {
            return ID;
        }

        public void Decode(MemoryStream s)
        {
            byte[] word = new byte[2];

            s.Read(word, 0, 2);
            ID = BitConverter.ToInt16(word, 0);
        }
    }
}
