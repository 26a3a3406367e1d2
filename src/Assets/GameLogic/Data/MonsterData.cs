/*
 * Decodes a six-byte monster record of three 2-byte values: the ID used as the key, then the
 * attack ID, then the skill ID.
 */
using System;
using System.IO;

namespace Assets.GameLogic.Data
{
    /// <summary>A kind of monster: its attack skill and its passive skill.</summary>
    public class MonsterData : Assets.Core.DataManager.DataBase
    {
        public short ID;
        public short attackID;
        public short skillID;

        public short Key()
        {
            return ID;
        }

        public void Decode(MemoryStream s)
        {
            byte[] word = new byte[2];

            // The same 2-byte buffer is overwritten by each read before it is converted.
            s.Read(word, 0, 2);
            ID = BitConverter.ToInt16(word, 0);
            s.Read(word, 0, 2);
            attackID = BitConverter.ToInt16(word, 0);
            s.Read(word, 0, 2);
            skillID = BitConverter.ToInt16(word, 0);
        }
    }
}
