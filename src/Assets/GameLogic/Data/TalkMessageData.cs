using System;
using System.IO;

namespace Assets.GameLogic.Data
{
    public class TalkMessageData : Assets.Core.DataManager.DataBase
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
