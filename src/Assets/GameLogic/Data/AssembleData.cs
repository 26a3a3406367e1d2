using System;
using System.IO;

namespace Assets.GameLogic.Data
{
    /// <summary>A drawing of the assembly table (Data/AssembleData): the equipment it improves (preID) and the level it asks.</summary>
    public class AssembleData : Assets.Core.DataManager.DataBase
    {
        public short ID;
        public short preID;
        public int level;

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
            preID = BitConverter.ToInt16(word, 0);
            s.Read(dword, 0, 4);
            level = BitConverter.ToInt32(dword, 0);
        }
    }
}
