/*
 * Decodes a VIP salary record from a stream: a 16-bit ID, a length-prefixed UTF-16 description and
 * five 32-bit reward amounts, read in that order. An n-character description makes the record 24 +
 * 2n bytes long. Key returns the ID.
 */
using System;
using System.Text;
using System.IO;

namespace Assets.GameLogic.Data
{
    public class VipSalaryData : Assets.Core.DataManager.DataBase
    {
        public short ID;            // vip等级
        public string description;  // 描述
        public int coinReward;      //银币
        public int tarotReward;     //塔罗牌
        public int spReward;        //魔法粉尘
        public int item1Reward;     //魔法药水
        public int item2Reward;     //万能药剂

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
            // The local's name differs from the field's, but the string read here is stored in
            // description. The prefix is a character count, doubled to get bytes.
            short idescriptionclient = BitConverter.ToInt16(word, 0);
            byte[] sdescriptionclient = new byte[idescriptionclient * 2];
            s.Read(sdescriptionclient, 0, idescriptionclient * 2);
            description = Encoding.GetEncoding("unicode").GetString(sdescriptionclient);

            s.Read(dword, 0, 4);
            coinReward = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            tarotReward = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            spReward = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            item1Reward = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            item2Reward = BitConverter.ToInt32(dword, 0);
        }
    }

}
