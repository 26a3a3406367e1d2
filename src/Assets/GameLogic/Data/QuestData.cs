/*
 * Decodes a four-byte quest record: a 2-byte ID used as the key followed by a 2-byte quest map ID.
 */
using System;
using System.IO;

namespace Assets.GameLogic.Data
{
    public class QuestData : Assets.Core.DataManager.DataBase
    {
        public short ID;
        public short QuestMapID;

        public short Key()
        {
            return ID;
        }

        public void Decode(MemoryStream s)
        {
            byte[] word = new byte[2];

            s.Read(word, 0, 2);
            ID = BitConverter.ToInt16(word, 0);
            s.Read(word, 0, 2);
            QuestMapID = BitConverter.ToInt16(word, 0);
        }
    }
}
