using System;
using System.IO;
using System.Text;

namespace Assets.GameLogic.Data
{
    /// <summary>An item of the item table (Data/ItemData): equipment, drawings, gems, tattoos.</summary>
    public class ItemData : Assets.Core.DataManager.DataBase
    {
        /// <summary>Types: 2 drawing, 4 gem, 6 tattoo, 10 + slot an equipment worn in that slot.</summary>
        public const int TypeDrawing = 2, TypeTattoo = 6, TypeEquip = 10;

        public short ID;
        public string name;
        public int type;
        public int quality;
        public int iconID;
        public int buyPrice;        // crystal shop price
        public int sellPrice;       // what the shop pays back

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
            byte[] chars = new byte[BitConverter.ToInt16(word, 0) * 2];
            s.Read(chars, 0, chars.Length);
            name = Encoding.GetEncoding("unicode").GetString(chars);
            s.Read(dword, 0, 4);
            type = BitConverter.ToInt32(dword, 0);
            s.Read(dword, 0, 4);
            quality = BitConverter.ToInt32(dword, 0);
            s.Read(dword, 0, 4);
            iconID = BitConverter.ToInt32(dword, 0);
            s.Read(dword, 0, 4);
            buyPrice = BitConverter.ToInt32(dword, 0);
            s.Read(dword, 0, 4);
            sellPrice = BitConverter.ToInt32(dword, 0);
        }
    }
}
