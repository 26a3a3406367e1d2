/*
 * Decodes a map record from a stream: a 16-bit ID, two length-prefixed UTF-16 strings (name, then
 * desc), a 16-bit server ID and a 32-bit pvp mode. Key returns the ID.
 */
using System;
using System.Text;
using System.IO;

namespace Assets.GameLogic.Data
{
    public class WorldMapData : Assets.Core.DataManager.DataBase
    {
        public short ID;		// map id
        public string name;		// 地图名称
        public string desc;     // 描述
        public short serverID;  // 服ID
        public int pvpModel;    // pvp模式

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
            short iname = BitConverter.ToInt16(word, 0);
            byte[] sname = new byte[iname * 2];
            s.Read(sname, 0, iname * 2);
            name = Encoding.GetEncoding("unicode").GetString(sname);

            // Each string carries its own prefix, so desc starts right after name's bytes. A
            // 3-character name and a 5-character desc make 12 + 6 + 10 = 28 bytes in all.
            s.Read(word, 0, 2);
            short idesc = BitConverter.ToInt16(word, 0);
            byte[] sdesc = new byte[idesc * 2];
            s.Read(sdesc, 0, idesc * 2);
            desc = Encoding.GetEncoding("unicode").GetString(sdesc);

            // serverID is 2 bytes and pvpModel is 4, so the reads switch from word to dword here.
            s.Read(word, 0, 2);
            serverID = BitConverter.ToInt16(word, 0);

            s.Read(dword, 0, 4);
            pvpModel = BitConverter.ToInt32(dword, 0);
        }
    }
}
