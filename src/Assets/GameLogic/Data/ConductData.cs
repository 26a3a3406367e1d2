/*
 * Decodes a conduct record: a 2-byte ID, then a name stored as a 2-byte character count followed
 * by twice that many bytes of UTF-16 text.
 */
using System;
using System.IO;
using System.Text;

namespace Assets.GameLogic.Data
{
    public class ConductData : Assets.Core.DataManager.DataBase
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
            short iname = BitConverter.ToInt16(word, 0);
            // A count of 0 reads nothing and leaves name as an empty string.
            byte[] sname = new byte[iname * 2];
            s.Read(sname, 0, iname * 2);
            name = Encoding.GetEncoding("unicode").GetString(sname);
        }
    }
}
