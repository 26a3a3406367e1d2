/*
 * Decodes one skill row: a 16-bit ID, then the host effect name and the target effect name. Each
 * name is a 16-bit character count followed by UTF-16 text.
 */
using System;
using System.IO;
using System.Text;

namespace Assets.GameLogic.Data
{
    public class SkillData : Assets.Core.DataManager.DataBase
    {
        public short ID;
        public string hostEffect;
        public string targetEffect;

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
            // The count times two gives the bytes to read. A count of 3 reads 6 bytes, so the next
            // length prefix starts right after them.
            byte[] shostEffect = new byte[BitConverter.ToInt16(word, 0) * 2];
            s.Read(shostEffect, 0, shostEffect.Length);
            hostEffect = Encoding.GetEncoding("unicode").GetString(shostEffect);
            s.Read(word, 0, 2);
            byte[] stargetEffect = new byte[BitConverter.ToInt16(word, 0) * 2];
            s.Read(stargetEffect, 0, stargetEffect.Length);
            targetEffect = Encoding.GetEncoding("unicode").GetString(stargetEffect);
        }
    }
}
