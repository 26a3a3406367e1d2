/*
 * Reads one recharge row from a binary table stream: a 16-bit ID, then a description stored as a
 * 16-bit character count followed by UTF-16 text. Decode reads nothing else, so Price, Gain,
 * Discount, Name and SpriteName keep their defaults.
 */
using System;
using System.Text;
using System.IO;

namespace Assets.GameLogic.Data
{
    /// <summary>A recharge product's own text (Data/RechargeInfoData); price, gain, name and icon come from the server's product info.</summary>
    public class RechargeInfoData : Assets.Core.DataManager.DataBase
    {
        public short ID;
        public string saledescribe;     // 首次购买说明
        public int Price;
        public int Gain;
        public string Discount;
        public string Name;
        public string SpriteName;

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
            short isaledescribe = BitConverter.ToInt16(word, 0);
            // The prefix counts characters, so the byte length is twice it: a prefix of 5 reads 10
            // bytes.
            byte[] ssaledescribe = new byte[isaledescribe * 2];
            s.Read(ssaledescribe, 0, isaledescribe * 2);
            saledescribe = Encoding.GetEncoding("unicode").GetString(ssaledescribe);
        }
    }
}
