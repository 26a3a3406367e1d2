/*
 * Decodes one talk message row: a 16-bit ID, then a name stored as a 16-bit character count and
 * read as count*2 bytes of UTF-16.
 */
using System;
using System.IO;
using System.Text;

namespace Assets.GameLogic.Data
{
    public class TalkMessageData : Assets.Core.DataManager.DataBase
    {
        public short ID;
        public string name;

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
            byte[] chars = new byte[BitConverter.ToInt16(word, 0) * 2];
            s.Read(chars, 0, chars.Length);
            name = Encoding.GetEncoding("unicode").GetString(chars);
        }
    }
}
