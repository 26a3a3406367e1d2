/*
 * Decodes a map record: a 2-byte ID, a 4-byte level limit, and then seven 2-byte IDs of linked
 * maps, 20 bytes in all.
 */
using System;
using System.IO;

namespace Assets.GameLogic.Data
{
    /// <summary>An army-group (PVP) map: the group level it needs and the maps next to it.</summary>
    public class GangbidData : Assets.Core.DataManager.DataBase
    {
        public short ID;
        public int levelLimit;
        public short link1;
        public short link2;
        public short link3;
        public short link4;
        public short link5;
        public short link6;
        public short link7;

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
            levelLimit = BitConverter.ToInt32(dword, 0);
            // The seven links are read in a loop into a temporary array and then copied to the
            // named fields in file order, so link1 is the first value read.
            short[] links = new short[7];
            for (int i = 0; i < 7; i++)
            {
                s.Read(word, 0, 2);
                links[i] = BitConverter.ToInt16(word, 0);
            }
            link1 = links[0];
            link2 = links[1];
            link3 = links[2];
            link4 = links[3];
            link5 = links[4];
            link6 = links[5];
            link7 = links[6];
        }
    }
}
