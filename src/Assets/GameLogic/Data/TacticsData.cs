/*
 * Decodes one tactic row in a fixed order: a 16-bit ID and a 32-bit type, then name, description
 * and icon through ReadString, then three 32-bit ints for effect, star count and open level.
 * ReadString consumes its own length prefix, so after each call the stream sits at the next field.
 */
using System;
using System.IO;
using System.Text;

namespace Assets.GameLogic.Data
{
    /// <summary>A tactic of the tactics table (Data/TacticsData): type 1 genius opened by stars, type 2 formation opened by level.</summary>
    public class TacticsData : Assets.Core.DataManager.DataBase
    {
        public short ID;
        public int type;
        public string name;
        public string desc;
        public string iconName;
        public int Effect;
        public int StarCount;
        public int OpenLevel;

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
            type = BitConverter.ToInt32(dword, 0);
            name = ReadString(s);
            desc = ReadString(s);
            iconName = ReadString(s);
            s.Read(dword, 0, 4);
            Effect = BitConverter.ToInt32(dword, 0);
            s.Read(dword, 0, 4);
            StarCount = BitConverter.ToInt32(dword, 0);
            s.Read(dword, 0, 4);
            OpenLevel = BitConverter.ToInt32(dword, 0);
        }

        /// <summary>
        /// Reads a 16-bit character count, then count*2 bytes, and decodes them as UTF-16. A count
        /// of 4 consumes 2+8 bytes.
        /// </summary>
        static string ReadString(MemoryStream s)
        {
            byte[] word = new byte[2];
            s.Read(word, 0, 2);
            byte[] chars = new byte[BitConverter.ToInt16(word, 0) * 2];
            s.Read(chars, 0, chars.Length);
            return Encoding.GetEncoding("unicode").GetString(chars);
        }
    }
}
