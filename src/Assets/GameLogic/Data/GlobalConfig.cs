/*
 * Decodes the single global settings record: a 2-byte ID, then two 4-byte values for the refine
 * start value and the amount added each round, 10 bytes in all.
 */
using System;
using System.IO;

namespace Assets.GameLogic.Data
{
    /// <summary>The global settings of the game rules (Data/GlobalConf, one record of key 0).</summary>
    public class GlobalConfig : Assets.Core.DataManager.DataBase
    {
        public short ID;
        public int refineInitVal;       // 精炼完美度初始值
        public int refineStep;          // 精炼完美度每轮增量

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

            // The two ints are read in file order, refineInitVal before refineStep.
            s.Read(dword, 0, 4);
            refineInitVal = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            refineStep = BitConverter.ToInt32(dword, 0);
        }
    }
}
