/*
 * Decodes a fight parameter record: a 2-byte ID followed by six strings, first the hurt effect,
 * its animation and its bind point, then the block effect, its animation and its bind point. Each
 * string is a 2-byte character count followed by that many UTF-16 characters.
 */
using System;
using System.IO;
using System.Text;

namespace Assets.GameLogic.Data
{
    public class FightParam : Assets.Core.DataManager.DataBase
    {
        public short ID;
        public string hurtEffect;
        public string hurtEffectAnim;
        public string hurtBindPoint;
        public string blockEffect;
        public string blockEffectAnim;
        public string blockBindPoint;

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
            // The buffer size is the character count times two; a count of 0 gives an empty array
            // and an empty string.
            byte[] shurtEffect = new byte[BitConverter.ToInt16(word, 0) * 2];
            s.Read(shurtEffect, 0, shurtEffect.Length);
            // GetEncoding("unicode") is UTF-16 little-endian, two bytes per character.
            hurtEffect = Encoding.GetEncoding("unicode").GetString(shurtEffect);
            s.Read(word, 0, 2);
            byte[] shurtEffectAnim = new byte[BitConverter.ToInt16(word, 0) * 2];
            s.Read(shurtEffectAnim, 0, shurtEffectAnim.Length);
            hurtEffectAnim = Encoding.GetEncoding("unicode").GetString(shurtEffectAnim);
            s.Read(word, 0, 2);
            byte[] shurtBindPoint = new byte[BitConverter.ToInt16(word, 0) * 2];
            s.Read(shurtBindPoint, 0, shurtBindPoint.Length);
            hurtBindPoint = Encoding.GetEncoding("unicode").GetString(shurtBindPoint);
            // The block strings follow the hurt strings directly, so the six reads must stay in
            // the same order as the fields in the file.
            s.Read(word, 0, 2);
            byte[] sblockEffect = new byte[BitConverter.ToInt16(word, 0) * 2];
            s.Read(sblockEffect, 0, sblockEffect.Length);
            blockEffect = Encoding.GetEncoding("unicode").GetString(sblockEffect);
            s.Read(word, 0, 2);
            byte[] sblockEffectAnim = new byte[BitConverter.ToInt16(word, 0) * 2];
            s.Read(sblockEffectAnim, 0, sblockEffectAnim.Length);
            blockEffectAnim = Encoding.GetEncoding("unicode").GetString(sblockEffectAnim);
            s.Read(word, 0, 2);
            byte[] sblockBindPoint = new byte[BitConverter.ToInt16(word, 0) * 2];
            s.Read(sblockBindPoint, 0, sblockBindPoint.Length);
            blockBindPoint = Encoding.GetEncoding("unicode").GetString(sblockBindPoint);
        }
    }
}
