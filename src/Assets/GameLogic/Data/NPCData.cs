/*
 * Decodes an NPC record: a 2-byte ID, then three length-prefixed UTF-16 strings read by one shared
 * helper, in the order name, model path, idle animation.
 */
using System;
using System.IO;
using System.Text;

namespace Assets.GameLogic.Data
{
    public class NPCData : Assets.Core.DataManager.DataBase
    {
        public short ID;
        public string name;         // 名字
        public string resPath;      // 模型路径
        public string anim;         // 待机动作（空: stand）

        public short Key()
        {
            return ID;
        }

        public void Decode(MemoryStream s)
        {
            byte[] word = new byte[2];

            s.Read(word, 0, 2);
            ID = BitConverter.ToInt16(word, 0);

            // These three calls must keep this order because each one moves the stream past its
            // string.
            name = ReadString(s);
            resPath = ReadString(s);
            anim = ReadString(s);
        }

        /// <summary>
        /// Reads a 2-byte character count and then twice that many bytes as UTF-16; a count of 0
        /// gives an empty string.
        /// </summary>
        static string ReadString(MemoryStream s)
        {
            byte[] word = new byte[2];
            s.Read(word, 0, 2);
            short len = BitConverter.ToInt16(word, 0);
            byte[] str = new byte[len * 2];
            s.Read(str, 0, len * 2);
            return Encoding.GetEncoding("unicode").GetString(str);
        }
    }
}
