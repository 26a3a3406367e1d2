/*
 * Decodes one refine table row: a 16-bit ID, a 32-bit item id, then the name key and the icon
 * name. Each string is a 16-bit character count followed by that many UTF-16 characters. The
 * stream has no field tags, so the reads must stay in exactly this order.
 */
using System;
using System.IO;
using System.Text;

namespace Assets.GameLogic.Data
{
    /// <summary>A gem of the refine/inlay table (Data/RefineData): the item it is, its name key and icon.</summary>
    public class RefineData : Assets.Core.DataManager.DataBase
    {
        public short ID;
        public int ItemID;
        public string nameKey;
        public string icon;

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
            ItemID = BitConverter.ToInt32(dword, 0);
            s.Read(word, 0, 2);
            // The byte length is the character count times two, and a count of 0 gives an empty
            // string.
            byte[] name = new byte[BitConverter.ToInt16(word, 0) * 2];
            s.Read(name, 0, name.Length);
            nameKey = Encoding.GetEncoding("unicode").GetString(name);
            s.Read(word, 0, 2);
            byte[] iconChars = new byte[BitConverter.ToInt16(word, 0) * 2];
            s.Read(iconChars, 0, iconChars.Length);
            icon = Encoding.GetEncoding("unicode").GetString(iconChars);
        }
    }
}
