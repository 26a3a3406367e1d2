using System;
using System.IO;

namespace Assets.GameLogic.Data
{
    /// <summary>A day of the seven login rewards (Data/BenefitData, keys 1-7).</summary>
    public class BenefitData : Assets.Core.DataManager.DataBase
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
