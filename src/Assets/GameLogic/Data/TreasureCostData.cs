/*
 * Decodes a fixed 6-byte record from a stream: a 16-bit ID followed by a 32-bit gold cost, both in
 * the platform's byte order. Key returns the ID.
 */
using System;
using System.IO;

namespace Assets.GameLogic.Data
{
    public class TreasureCostData : Assets.Core.DataManager.DataBase
    {
        public short ID;            // 挖宝消耗ID
        public int consumeGold;     // 消耗金币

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

            s.Read(dword, 0, 4);
            consumeGold = BitConverter.ToInt32(dword, 0);
        }
    }
}
