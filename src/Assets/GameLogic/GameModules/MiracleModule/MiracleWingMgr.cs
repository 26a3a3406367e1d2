/*
 * Keeps the player's current miracle wing, meaning its star, merit, config row and lucky-reset
 * countdown, in step with server messages. OnMiracleInfo replaces the whole state, fetches the
 * config row from CharacterManager and asks it to refresh the master's wing. Strengthen and
 * upgrade requests go through MiracleMgr and lock on a byte flag until the matching reply clears
 * it. The reply handlers apply result codes, show notices and raise Pre and post change events
 * around the update.
 */
using CProto;
using Assets.Core;
using Assets.Core.DataManager;
using Assets.Core.Network;
using Assets.Core.Helper;
using Assets.GameLogic.Data;

namespace Assets.GameLogic.GameModules.MiracleModule
{
    /// <summary>
    /// 仙羽管理器
    /// </summary>
    public class MiracleWingMgr : MiracleSubSystemInterface
    {
        int _wingStar;
        int _wingMerit;
        MiracleWingData _wingData;
        float _refreshTime;
        float _luckyResetTime;
        /// <summary>
        /// A nonzero value marks a pending strengthen or upgrade and holds the curr byte sent with
        /// it. The value 1 triggers the extra notice formatted with the gold number in the reply
        /// handlers.
        /// </summary>
        byte _strengthenState;
        byte _upgradeState;

        public MiracleWingMgr()
        {

        }

        private event MiracleMgr.MiracleChange _changeEvent;

        public int WingId
        {
            get
            {
                if (_wingData != null)
                    return _wingData.ID;
                return 0;
            }
        }

        public int CurrentWingStar
        {
            get { return _wingStar; }
        }

        public int CurrentWingMerit
        {
            get { return _wingMerit; }
        }

        public MiracleWingData WingData
        {
            get { return _wingData; }
        }

        /// <summary>
        /// Arrival time plus server countdown minus now. For example, a reset of 600 received at
        /// 50s reads 500 at 150s. It returns 0 with no countdown and goes negative once the time
        /// has passed.
        /// </summary>
        public int TimeToResetLucky
        {
            get
            {
                if (_luckyResetTime == 0f)
                    return 0;
                return (int)((_refreshTime + _luckyResetTime) - UnityEngine.Time.realtimeSinceStartup);
            }
        }

        public void RegisterEvent(MiracleMgr.MiracleChange handler)
        {
            _changeEvent += handler;
        }

        public void UnregisterEvent(MiracleMgr.MiracleChange handler)
        {
            _changeEvent -= handler;
        }

        /// <summary>
        /// Ignored when no wing is known or a strengthen is pending. A curr of 0 sends the request
        /// without setting the lock.
        /// </summary>
        public void StrengthenWing(byte curr)
        {
            if (_wingData != null && !WingStrengthening)
            {
                Module<MiracleMgr>.Instance.StrengthenWing(CONSTANT.RESPONSE_SUCCESS, curr, (byte)WingId, (byte)CurrentWingStar);
                _strengthenState = curr;
            }
        }

        public void UpgradeWing(byte curr)
        {
            if (_wingData != null && !WingUpgrading)
            {
                Module<MiracleMgr>.Instance.UpgradeWing(CONSTANT.RESPONSE_SUCCESS, curr, (byte)WingId, (byte)CurrentWingMerit);
                _upgradeState = curr;
            }
        }

        private bool WingStrengthening
        {
            get { return _strengthenState != 0; }
        }

        private bool WingUpgrading
        {
            get { return _upgradeState != 0; }
        }

        /// <summary>
        /// All state is stored before UpdateMasterMiracleWing is called, and listeners are notified
        /// last. An id of 0 leaves _wingData null, so WingId is 0.
        /// </summary>
        public void OnMiracleInfo(CMD_MIRACLE_INFOSC proto)
        {
            _wingStar = proto.m_bWingStar;
            _wingMerit = proto.m_wWingMerit;
            _wingData = null;
            if(proto.m_bWingID != 0)
                _wingData = Module<CharacterModule.CharacterManager>.Instance.GetMiracleWingData(proto.m_bWingID);

            //刷新幸运时间
            _refreshTime = UnityEngine.Time.realtimeSinceStartup;
            _luckyResetTime = proto.m_dwLuckyReset;

            Module<CharacterModule.CharacterManager>.Instance.UpdateMasterMiracleWing();

            if (_changeEvent != null)
                _changeEvent(MiracleChangeReason.Info);
        }

        /// <summary>
        /// A reply for another wing id is ignored except that the pending flag is always cleared,
        /// which lets a new request be sent.
        /// </summary>
        public void OnStrengthenMsg(CMD_MIRACLE_WING_STRENGTHENSC proto)
        {
            if (proto.m_bWingID == (byte)WingId)
            {
                if (_changeEvent != null)
                    _changeEvent(MiracleChangeReason.PreStrengthen);

                // Success and Lucky both adopt the server star. The Need* results only show a
                // shortage notice.
                if (proto.m_bResult == (byte)Result.Success)
                {
                    UIMsgCenter.Notify(Localization.GetString("miracle_wing_strengthen_succ"));
                    _wingStar = proto.m_bWingStar;
                }
                else if (proto.m_bResult == (byte)Result.Lucky)
                {
                    UIMsgCenter.Notify(Localization.GetString("miracle_wing_strengthen_lucky"));
                    _wingStar = proto.m_bWingStar;
                }
                else if (proto.m_bResult == (byte)Result.NeedCrystal)
                {
                    UIMsgCenter.Notify(Localization.GetString("generic_lack_crystal_confirm"));
                }
                else if (proto.m_bResult == (byte)Result.NeedGold)
                {
                    UIMsgCenter.Notify(Localization.GetString("generic_lack_gold_confirm"));
                }
                else if (proto.m_bResult == (byte)Result.NeedItem)
                {
                    UIMsgCenter.Notify(Localization.GetString("generic_lack_item_confirm"));
                }

                if (_strengthenState == 1)
                {
                    UIMsgCenter.Notify(string.Format(Localization.GetString("miracle_wing_strengthen_bycrystal"), _wingData.strengthenGoldNum));
                }

                if (_changeEvent != null)
                    _changeEvent(MiracleChangeReason.Strengthen);
            }
            _strengthenState = 0;
        }

        public void OnUpgradeMsg(CMD_MIRACLE_WING_UPGRADESC proto)
        {
            if (proto.m_bWingID == (byte)WingId)
            {
                if (_changeEvent != null)
                    _changeEvent(MiracleChangeReason.PreUpgrade);

                // The gain is measured before _wingMerit is replaced, so going from 40 to 55 shows
                // 15 in the success notice.
                int merit = proto.m_wWingMerit - _wingMerit;
                if (proto.m_bResult == (byte)Result.UpgradeSuccess)
                {
                    UIMsgCenter.Notify(string.Format(Localization.GetString("miracle_wing_upgrade_succ"), merit));
                    _wingMerit = proto.m_wWingMerit;
                }
                else if (proto.m_bResult == (byte)Result.NeedCrystal)
                {
                    UIMsgCenter.Notify(Localization.GetString("generic_lack_crystal_confirm"));
                }
                else if (proto.m_bResult == (byte)Result.NeedGold)
                {
                    UIMsgCenter.Notify(Localization.GetString("generic_lack_gold_confirm"));
                }
                else if (proto.m_bResult == (byte)Result.NeedItem)
                {
                    UIMsgCenter.Notify(Localization.GetString("generic_lack_item_confirm"));
                }

                // Only a pending state of 1 adds the notice formatted with upgradeGoldNum.
                if (_upgradeState == 1)
                {
                    UIMsgCenter.Notify(string.Format(Localization.GetString("miracle_wing_upgrade_bycrystal"), _wingData.upgradeGoldNum));
                }

                if (_changeEvent != null)
                    _changeEvent(MiracleChangeReason.Upgrade);
            }
            _upgradeState = 0;
        }

        /// <summary>
        /// Rename replies take no action for wings.
        /// </summary>
        public void OnRenameMsg(CMD_MIRACLE_PET_RENAMESC proto)
        {

        }
    }

}
