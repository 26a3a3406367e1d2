/*
 * Holds one VIP-level record and decodes it from a stream in declaration order. The order is a
 * 16-bit ID, a length-prefixed UTF-16 description, then seventeen 32-bit integers from
 * levelRequest to giftID. The record spans 72 + 2n bytes for an n-character description, for
 * example 92 bytes for 10 characters. Fields named open, disable or refresh are stored as plain
 * ints, just like the counts, and this class gives their values no meaning. Key returns the ID.
 */
using System;
using System.Text;
using System.IO;

namespace Assets.GameLogic.Data
{
    public class VipData : Assets.Core.DataManager.DataBase
    {
        public short ID;		        // vip等级
        public string description;		// 描述
        public int levelRequest;		// 升级所需等级
        public int welfareTimes;        // 每日登陆福利翻倍次数
        public int endBattleTime;       // 副本秒杀次数
        public int resetEliteTimes;     // 重置精英副本次数
        public int buySPTimes;          // 在线购买体力次数
        public int arenaTimes;          // 竞技场每日挑战次数
        public int forgeTimes;          // 强化免提示次数
        public int openPracticsMode;    // 开启深度修炼
        public int discountFeatShop;    // 随机商店的折扣
        public int disableTacticsCD;    // 去掉阵法切换CD
        public int refreshActivity;     // 主城刷出限时活动图标
        public int openTattooOnekey;    // 开放一键佣兵功能
        public int openTattooHire;      // 开放纹章雇佣功能
        public int refreshBlackShop;    // 可刷新神秘商店道具
        public int disableAutoBattleCD; // 精英副本去掉自动战斗cd
        public int openActivityOnekey;  // 开放今日活动一键参与
        public int giftID;              // 对应充值界面礼包

        public short Key()
        {
            return ID;
        }


        /// <summary>
        /// Leaves the stream positioned just after giftID, ready for the next record.
        /// </summary>
        public void Decode(MemoryStream s)
        {
            byte[] flag = new byte[1];
            byte[] word = new byte[2];
            byte[] dword = new byte[4];

            s.Read(word, 0, 2);
            ID = BitConverter.ToInt16(word, 0);

            s.Read(word, 0, 2);
            short idescription = BitConverter.ToInt16(word, 0);
            // The byte count is the character count doubled, because each UTF-16 unit is two
            // bytes.
            byte[] sdescription = new byte[idescription * 2];
            s.Read(sdescription, 0, idescription * 2);
            description = Encoding.GetEncoding("unicode").GetString(sdescription);

            // From here on every field is a 4-byte int, so dword is reused for all seventeen
            // reads. Adding a field means adding a read at the matching stream position.
            s.Read(dword, 0, 4);
            levelRequest = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            welfareTimes = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            endBattleTime = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            resetEliteTimes = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            buySPTimes = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            arenaTimes = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            forgeTimes = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            openPracticsMode = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            discountFeatShop = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            disableTacticsCD = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            refreshActivity = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            openTattooOnekey = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            openTattooHire = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            refreshBlackShop = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            disableAutoBattleCD = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            openActivityOnekey = BitConverter.ToInt32(dword, 0);

            s.Read(dword, 0, 4);
            giftID = BitConverter.ToInt32(dword, 0);
        }
    }
}
