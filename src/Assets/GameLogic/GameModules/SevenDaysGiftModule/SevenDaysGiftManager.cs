/*
 * Tracks whether the seven-days benefit gift has been taken, using two server replies that the
 * constructor registers on the main connection and Dispose unregisters. The benefit-info reply
 * sets GiftGotten from its seven-days status byte. A successful get reply of the seven-days award
 * type sets it to true and tells the benefit module whether this take reached the last day.
 */
using System;
using Assets.Core;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.GameOnlineModule;
using CProto;

namespace Assets.GameLogic.GameModules.SevenDaysGiftModule
{
    /// <summary>The seven-days gift (benefit 6): whether today's gift is taken, as the benefit info tells and when it is taken; the sign-in list hears when it is.</summary>
    public class SevenDaysGiftManager : IDisposable
    {
        public bool GiftGotten { get; set; }

        private SevenDaysGiftManager()
        {
            GameOnlineManager.MainConnection.RegisterMsg(MSG.CMD_BENEFIT_INFOSC, OnBenefitInfo);
            GameOnlineManager.MainConnection.RegisterMsg(MSG.CMD_BENEFIT_GETSC, OnBenefitGet);
        }

        public void Dispose()
        {
            GameOnlineManager.MainConnection.UnregisterMsg(MSG.CMD_BENEFIT_INFOSC, OnBenefitInfo);
            GameOnlineManager.MainConnection.UnregisterMsg(MSG.CMD_BENEFIT_GETSC, OnBenefitGet);
        }

        private void OnBenefitInfo(ref byte[] data, int msgLen)
        {
            CMD_BENEFIT_INFOSC info = new CMD_BENEFIT_INFOSC();
            info.Decode(ref data, 0, msgLen);
            // Each info reply overwrites GiftGotten, and any status byte other than the acquired
            // constant makes it false.
            GiftGotten = info.m_bSevendaysStatus == (byte)CONSTANT.BENEFIT_AWARD_ACQUIRED;
        }

        private void OnBenefitGet(ref byte[] data, int msgLen)
        {
            CMD_BENEFIT_GETSC get = new CMD_BENEFIT_GETSC();
            get.Decode(ref data, 0, msgLen);
            // Get replies for other benefit types arrive on this same message, so both the
            // seven-days type and a zero result are required before anything changes.
            if (get.m_bType == (byte)CONSTANT.BENEFIT_SEVENDAYS_AWARD && get.m_bResult == 0)
            {
                GiftGotten = true;
                uint days = Module<CharacterManager>.Instance.MasterPlayer().GetAttribute(CONSTANT.LIFEATT_SEVENDAY_COUNT);
                // The role's seven-day count plus one is compared with the maximum. If the maximum
                // were 7, a count of 6 gives 7 >= 7 and passes true, while a count of 5 passes
                // false.
                Module<BenefitModule.BenefitModule>.Instance.OnSevenDaysGiftGet(days + 1 >= (uint)CONSTANT.SEVENDAYS_GIFT_MAX_DAYS);
            }
        }
    }
}
