/*
 * Keeps the lottery's prizes and costs in step with the server over the main connection.
 * Construction registers handlers for the info and draw replies, then sends an info request. Until
 * that reply is decoded, the getters read a newly constructed info object. LotteryHuntSend records
 * the place and sends a draw request. The draw reply stores the won item id and passes its result
 * code to LotteryUI_Content. Dispose unregisters the same two handlers.
 */
using System;
using CProto;
using Assets.GameLogic.GameModules.GameOnlineModule;

namespace Assets.GameLogic.GameModules.LotteryManager
{
    /// <summary>The lottery: the prizes and costs of its three places (from the server) and the draws.</summary>
    public class LotteryManager : IDisposable
    {
        /// <summary>
        /// Every info reply decodes into this same object in place, overwriting the previous reply.
        /// </summary>
        private CMD_LOTTERY_INFOSC _info = new CMD_LOTTERY_INFOSC();
        /// <summary>
        /// Place of the last draw request, read by getTreasureNum; it is set when the request is
        /// sent, not when the reply arrives.
        /// </summary>
        private int _place;
        private int _presentID;

        private LotteryManager()
        {
            GameOnlineManager.MainConnection.RegisterMsg(MSG.CMD_LOTTERY_INFOSC, OnInfo);
            GameOnlineManager.MainConnection.RegisterMsg(MSG.CMD_LOTTERY_HUNTSC, OnHunt);
            // The info request goes out only after both handlers are registered, so its reply
            // finds OnInfo in place.
            CMD_LOTTERY_INFOCS msg = new CMD_LOTTERY_INFOCS();
            msg.Cmd = MSG.CMD_LOTTERY_INFOCS;
            GameOnlineManager.MainConnection.SendMsg(msg);
        }

        public void Dispose()
        {
            GameOnlineManager.MainConnection.UnregisterMsg(MSG.CMD_LOTTERY_INFOSC, OnInfo);
            GameOnlineManager.MainConnection.UnregisterMsg(MSG.CMD_LOTTERY_HUNTSC, OnHunt);
        }

        private void OnInfo(ref byte[] data, int msgLen)
        {
            _info.Decode(ref data, 0, msgLen);
        }

        public void LotteryHuntSend(int place, int type)
        {
            _place = place;
            CMD_LOTTERY_HUNTCS msg = new CMD_LOTTERY_HUNTCS();
            // place and type are cast to byte, so values above 255 wrap, e.g. 256 is sent as 0.
            msg.m_bPlace = (byte)place;
            msg.m_bType = (byte)type;
            msg.Cmd = MSG.CMD_LOTTERY_HUNTCS;
            GameOnlineManager.MainConnection.SendMsg(msg);
        }

        private void OnHunt(ref byte[] data, int msgLen)
        {
            CMD_LOTTERY_HUNTSC msg = new CMD_LOTTERY_HUNTSC();
            msg.Decode(ref data, 0, msgLen);
            // Only the item id is kept here; the result code goes straight to the UI's static
            // field.
            _presentID = (int)msg.m_dwItemId;
            LotteryUI_Content.LotteryHuntResult = (int)msg.m_dwResult;
        }

        public int getHeroKeyID() { return (int)_info.m_dwHeroKeyID; }
        public int getDragonKeyID() { return (int)_info.m_dwDragonKeyID; }
        public int getPresentID() { return _presentID; }
        public int getGoldPerTime1() { return (int)_info.m_dwCost1; }
        public int getGoldPerTime2() { return (int)_info.m_dwCost2; }
        public int getGoldPerTime3() { return (int)_info.m_dwCost3; }
        public TreasureItem[] getTreasureItem1() { return _info.m_arrItem1; }
        public TreasureItem[] getTreasureItem2() { return _info.m_arrItem2; }
        public TreasureItem[] getTreasureItem3() { return _info.m_arrItem3; }
        public int getTreasureNum1() { return _info.m_arrItem1_arraylen; }
        public int getTreasureNum2() { return _info.m_arrItem2_arraylen; }
        public int getTreasureNum3() { return _info.m_arrItem3_arraylen; }

        /// <summary>The number of prizes at the place of the last draw.</summary>
        public int getTreasureNum()
        {
            // Any place other than 1 or 2 falls to place 3, e.g. _place 0 before any draw gives
            // getTreasureNum3().
            return _place == 1 ? getTreasureNum1() : _place == 2 ? getTreasureNum2() : getTreasureNum3();
        }
    }
}
