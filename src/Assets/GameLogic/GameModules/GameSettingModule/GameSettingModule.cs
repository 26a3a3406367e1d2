/*
 * Holds the player's audio, hint, push and video settings, loads them from PlayerPrefs when built
 * and writes them back with SaveToPrefs. It also exchanges role settings and gift codes with the
 * server. The server's settings answer fills RegPhone and OpenFunction. A gift code answer either
 * tells the open GiftCode view of success or shows a warning. The message handlers are registered
 * on the shared main connection when the module is built and removed in Dispose.
 */
using System;
using System.Text;
using CProto;
using Assets.GameLogic.GameModules.GameOnlineModule;
using UnityEngine;

namespace Assets.GameLogic.GameModules.GameSettingModule
{
    /// <summary>The player's game settings, kept in PlayerPrefs.</summary>
    public class GameSettingModule : IDisposable
    {
        private bool _music;
        private bool _effect;

        /// <summary>Music on; switching it mutes or unmutes the music playing.</summary>
        public bool Music
        {
            get { return _music; }
            // Setting the property mutes or unmutes through AudioManager. The constructor assigns
            // the field directly, so loading prefs does not touch the audio.
            set { _music = value; AudioManager.Instance.MuteMusic(!value); }
        }

        /// <summary>Sound effects on; switching it mutes or unmutes the effects playing.</summary>
        public bool Effect
        {
            get { return _effect; }
            set { _effect = value; AudioManager.Instance.MuteEffect(!value); }
        }
        /// <summary>Ask before gold is spent to speed up an auto battle.</summary>
        public bool WorldMapHint { get; set; }

        public delegate void ChangeEffectHandler(int videoValue);

        /// <summary>The video quality changed (0..2).</summary>
        public event ChangeEffectHandler ChangeEffectHandlerEvent;

        /// <summary>Ask before crystal is spent.</summary>
        public bool ConsumeHint { get; set; }
        /// <summary>Local notifications on.</summary>
        public bool PushSet { get; set; }
        /// <summary>Video quality, 0..2.</summary>
        public int VideoValue { get; set; }
        /// <summary>Whether the account has a phone registered, as the server says.</summary>
        public bool RegPhone { get; private set; }

        /// <summary>Which functions the server turns on (1 = on): 0 gift code, 3 invite gift, 4 seven-days gift.</summary>
        public int[] OpenFunction = new int[8];

        private GameSettingModule()
        {
            // A missing key reads as 1, so every flag defaults to on and video to 1. WorldMapHint
            // is not stored and starts true on each run.
            _music = PlayerPrefs.GetInt("setting_music", 1) == 1;
            _effect = PlayerPrefs.GetInt("setting_effect", 1) == 1;
            WorldMapHint = true;
            ConsumeHint = PlayerPrefs.GetInt("setting_consume_hint", 1) == 1;
            PushSet = PlayerPrefs.GetInt("setting_on_push", 1) == 1;
            VideoValue = PlayerPrefs.GetInt("setting_video", 1);
            // Needs GameOnlineManager built first, since MainConnection must exist to register on.
            GameOnlineManager.MainConnection.RegisterMsg(MSG.CMD_ROLE_SETTINGSC, OnSetting);
            GameOnlineManager.MainConnection.RegisterMsg(MSG.CMD_BENEFIT_GIFT_CODESC, OnGiftCode);
        }

        public void SaveToPrefs()
        {
            PlayerPrefs.SetInt("setting_music", Music ? 1 : 0);
            PlayerPrefs.SetInt("setting_effect", Effect ? 1 : 0);
            PlayerPrefs.SetInt("setting_consume_hint", ConsumeHint ? 1 : 0);
            PlayerPrefs.SetInt("setting_on_push", PushSet ? 1 : 0);
            PlayerPrefs.SetInt("setting_video", VideoValue);
            // Flushes all PlayerPrefs keys, including the hint keys that the properties below
            // write directly.
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Only raises the event; it does not change VideoValue.
        /// </summary>
        public void FireChangeEffectHandlerEvent(int videoValue)
        {
            if (ChangeEffectHandlerEvent != null)
            {
                ChangeEffectHandlerEvent(videoValue);
            }
        }

        /// <summary>Asks the server for the settings it keeps for the role.</summary>
        public void LoadFromServer()
        {
            CMD_ROLE_SETTINGCS msg = new CMD_ROLE_SETTINGCS();
            msg.Cmd = MSG.CMD_ROLE_SETTINGCS;
            GameOnlineManager.MainConnection.SendMsg(msg);
        }

        private void OnSetting(ref byte[] data, int msgLen)
        {
            CMD_ROLE_SETTINGSC msg = new CMD_ROLE_SETTINGSC();
            msg.Decode(ref data, 0, msgLen);
            RegPhone = msg.m_bRegPhone != 0;
            // Copies at most eight entries. A longer list is cut, e.g. 10 sent gives the first 8;
            // a shorter one leaves the remaining entries as they were.
            Array.Copy(msg.m_arrOpenFunction, OpenFunction, Math.Min(msg.m_arrOpenFunction_arraylen, OpenFunction.Length));
        }

        /// <summary>Asks the server to delete the master role.</summary>
        public void DelRole()
        {
            CMD_DELROLECS msg = new CMD_DELROLECS();
            // The role to delete is named by the master player's database id.
            msg.m_dwRoleID = Core.Module<CharacterModule.CharacterManager>.Instance.MasterPlayer().GetRoleDBID();
            msg.Cmd = MSG.CMD_DELROLECS;
            GameOnlineManager.MainConnection.SendMsg(msg);
        }

        public void SendGiftCode(string code)
        {
            CMD_BENEFIT_GIFT_CODECS msg = new CMD_BENEFIT_GIFT_CODECS();
            // The code is sent as UTF-8 bytes with their count, which is cast to ushort.
            msg.m_szCode = Encoding.UTF8.GetBytes(code);
            msg.m_szCode_arraylen = (ushort)msg.m_szCode.Length;
            msg.Cmd = MSG.CMD_BENEFIT_GIFT_CODECS;
            GameOnlineManager.MainConnection.SendMsg(msg);
        }

        private void OnGiftCode(ref byte[] data, int msgLen)
        {
            CMD_BENEFIT_GIFT_CODESC msg = new CMD_BENEFIT_GIFT_CODESC();
            msg.Decode(ref data, 0, msgLen);
            GameObject view = GameObject.Find("GiftCode");
            // Success with no GiftCode object in the scene does nothing; any non-zero result
            // warns, whether or not the view is open.
            if (msg.m_dwResult == 0 && view != null)
            {
                view.SendMessage("CodeSuccess");
            }
            else if (msg.m_dwResult != 0)
            {
                UIMsgCenter.Warning(Localization.GetString("setting_codefail"));
            }
        }


        /// <summary>Whether to ask before crystal pays for a miracle's missing items.</summary>
        public bool WingStrengthenConsumeHint
        {
            // Read and written straight through PlayerPrefs on each access, defaulting to on;
            // these values reach disk with the next PlayerPrefs.Save.
            get { return PlayerPrefs.GetInt("wing_strengthen_hint", 1) == 1; }
            set { PlayerPrefs.SetInt("wing_strengthen_hint", value ? 1 : 0); }
        }

        public bool PetStrengthenConsumeHint
        {
            get { return PlayerPrefs.GetInt("pet_strengthen_hint", 1) == 1; }
            set { PlayerPrefs.SetInt("pet_strengthen_hint", value ? 1 : 0); }
        }

        public bool WingUpgradeConsumeHint
        {
            get { return PlayerPrefs.GetInt("wing_upgrade_hint", 1) == 1; }
            set { PlayerPrefs.SetInt("wing_upgrade_hint", value ? 1 : 0); }
        }

        public bool PetUpgradeConsumeHint
        {
            get { return PlayerPrefs.GetInt("pet_upgrade_hint", 1) == 1; }
            set { PlayerPrefs.SetInt("pet_upgrade_hint", value ? 1 : 0); }
        }

        public void Dispose()
        {
            // Removes the two handlers the constructor registered.
            GameOnlineManager.MainConnection.UnregisterMsg(MSG.CMD_BENEFIT_GIFT_CODESC, OnGiftCode);
            GameOnlineManager.MainConnection.UnregisterMsg(MSG.CMD_ROLE_SETTINGSC, OnSetting);
        }
    }
}
