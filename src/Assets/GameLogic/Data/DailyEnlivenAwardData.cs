/*
 * Reads one six-byte record, a 2-byte ID used as the table key followed by a 4-byte item ID.
 */
using System;
using System.IO;

namespace Assets.GameLogic.Data
{
    /// <summary>A daily-goal award (Data/DailyEnlivenAwardData): the item given.</summary>
    public class DailyEnlivenAwardData : Assets.Core.DataManager.DataBase
    {
        public short ID;
        public int itemID;

        public short Key()
        {
            return ID;
        }

        public void Decode(MemoryStream s)
        {
            byte[] word = new byte[2];
            byte[] dword = new byte[4];

            // The 2-byte and 4-byte buffers are reused for each field of matching size.
            s.Read(word, 0, 2);
            ID = BitConverter.ToInt16(word, 0);
            s.Read(dword, 0, 4);
            itemID = BitConverter.ToInt32(dword, 0);
        }
    }
}
