/*
 * Decodes a record made of a 16-bit ID and a length-prefixed UTF-16 resource path, and Key returns
 * the ID.
 */
using System;
using System.Text;
using System.IO;

namespace Assets.GameLogic.Data
{
    public class TreasureData : Assets.Core.DataManager.DataBase
    {
        public short ID;            // 挖宝ID
        public string resPath;      // 图片路径

        public short Key()
        {
            return ID;
        }

        public void Decode(MemoryStream s)
        {

            byte[] flag = new byte[1];
            byte[] word = new byte[2];
            byte[] dword = new byte[4];

            s.Read(word, 0, 2);
            ID = BitConverter.ToInt16(word, 0);

            s.Read(word, 0, 2);
            short iresPath = BitConverter.ToInt16(word, 0);
            // The prefix counts characters, so the byte count is twice the prefix. A 10-character
            // path takes 2 + 2 + 20 = 24 bytes in all.
            byte[] sresPath = new byte[iresPath * 2];
            s.Read(sresPath, 0, iresPath * 2);
            resPath = Encoding.GetEncoding("unicode").GetString(sresPath);
        }
    }
}
