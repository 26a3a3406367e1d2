/*
 * Client-side invite-code flow: it requests the player's invite info, claims inviter gifts and
 * redeems a code as an invitee, all on the main connection, and the three reply handlers
 * registered in the constructor update cached state. An info reply replaces the cached
 * InviteCodeInfo and raises refreInviteCodeEvent. A successful gift claim re-requests the info so
 * the cache refreshes. The invite-login reply sets isActiveInviteCode and _inviteOpen, which
 * ShowInviteCodeUI checks together with the function switch, the player's Version attribute and
 * the current state before showing the popup.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CProto;
using UnityEngine;
using Assets.Core.Helper;
using Assets.Core;
using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.GameLogic.GameModules.PackModule;
using Assets.GameLogic.GameModules.ItemBagModule;
using Assets.GameLogic.Data;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.GameSettingModule;
using Assets.Core.Network;

namespace Assets.GameLogic.GameModules.InviteCodeModule
{
    /// <summary>
    /// Snapshot of one info reply; the constructor copies both arrays, so later changes to the
    /// decoded packet do not reach it.
    /// </summary>
    public class InviteCodeInfo
    {


		/// <summary>
		/// Objt is filled from the reply's gift array and Count from its gift-count array, each
		/// copied element for element.
		/// </summary>
		public int[] Objt;
		public int[] Count;
		public int Flag;
		public string InviteCode;
		public int InviteCount;

		public InviteCodeInfo(int[] objts,int[] count,int flag, string inviteCode,int inviteCount)
		{
			Objt = new int[objts.Length];
            objts.CopyTo(Objt, 0);
			Count = new int[count.Length];
			count.CopyTo(Count,0);
			Flag = flag;
			InviteCode = inviteCode;
			InviteCount = inviteCount;
		}
    }
    public class InviteCodeModule : IDisposable
    {
		private bool _inviteOpen;
		private InviteCodeInfo _info;
		/// <summary>
		/// Null until the first info reply arrives; each later reply replaces it with a new object.
		/// </summary>
		public InviteCodeInfo InviteGiftInfo {
			get { return _info; }
		}

		/// <summary>
		/// The gift ID from the most recent invite-login reply.
		/// </summary>
		private int _invitegiftid;
		public int Invitegiftid {
			get { return _invitegiftid; }
		}

		/// <summary>
		/// 代表是否第一次登录获得邀请码界面
		/// </summary>
		public bool isActiveInviteCode;

		public delegate void RefreInviteCodeEventHandler ();
		public event RefreInviteCodeEventHandler refreInviteCodeEvent;

		public InviteCodeModule ()
        {

            GameOnlineManager.MainConnection.RegisterMsg(CProto.C2SPROTO.BENEFIT_GET_INVITE_CODE_SC, OnInviteInfo);
			GameOnlineManager.MainConnection.RegisterMsg(CProto.C2SPROTO.BENEFIT_INVITE_LOGIN_SC, OnInviteUI);
			GameOnlineManager.MainConnection.RegisterMsg(CProto.C2SPROTO.BENEFIT_INVITER_GIFT_SC, OnInviteGift);

        }

		public void Dispose ()
		{
			GameOnlineManager.MainConnection.UnregisterMsg(CProto.C2SPROTO.BENEFIT_GET_INVITE_CODE_SC, OnInviteInfo);
			GameOnlineManager.MainConnection.UnregisterMsg(CProto.C2SPROTO.BENEFIT_INVITE_LOGIN_SC, OnInviteUI);
			GameOnlineManager.MainConnection.UnregisterMsg(CProto.C2SPROTO.BENEFIT_INVITER_GIFT_SC, OnInviteGift);
		}

		public bool InviteOpen {
			get { return _inviteOpen;}
			set { _inviteOpen = value;}
		}

		/// <summary>
		/// 请求邀请码信息
		/// </summary>
		public void GetInviteInfo ()
		{
			CMD_BENEFIT_GET_INVITE_CODECS cd = new CMD_BENEFIT_GET_INVITE_CODECS ();
			Player player = Module<CharacterManager>.Instance.MasterPlayer ();
			cd.m_dwRoleID = player.GetRoleDBID ();
			cd.Cmd = C2SPROTO.BENEFIT_GET_INVITE_CODE_CS;
			// After sending, UIMsgCenter is told to wait for the matching reply message.
			GameOnlineManager.MainConnection.SendMsg (cd);
			UIMsgCenter.WaitForNetMsg (C2SPROTO.BENEFIT_GET_INVITE_CODE_SC, 2.0f, 60.0f);
		}

		/// <summary>
		/// 邀请码信息
		/// </summary>
		/// <param name="data"></param>
		/// <param name="msgLen"></param>
        private void OnInviteInfo (ref byte[] data, int msgLen)
        {
			CMD_BENEFIT_GET_INVITE_CODESC cd = new CProto.CMD_BENEFIT_GET_INVITE_CODESC ();
           
			cd.Decode (ref data, 0, msgLen);

			// The code arrives as bytes and is converted to a string before it is stored.
			string tmp = DRAVEVANHelper.ConvertToString (cd.m_szCode);

			Debug.Log ("Code:" + tmp);

			// The whole cached object is replaced rather than updated field by field.
			_info = new InviteCodeInfo (cd.m_arrGifts, cd.m_arrGiftCnt, (int)cd.m_dwGiftFlag, tmp, (int)cd.m_dwInviteCnt);

			FireInviteCodeEvent ();
        }

		/// <summary>
		/// 请求领奖
		/// </summary>
		/// <param name="index"></param>
		public void GetInviteGift (int index)
		{
			CMD_BENEFIT_INVITER_GIFTCS cd = new CMD_BENEFIT_INVITER_GIFTCS ();
			// The index is sent unchanged; its meaning is set by the server.
			cd.m_dwGiftIndex = index;
			cd.Cmd = C2SPROTO.BENEFIT_INVITER_GIFT_CS;
			GameOnlineManager.MainConnection.SendMsg (cd);
			UIMsgCenter.WaitForNetMsg (C2SPROTO.BENEFIT_INVITER_GIFT_SC, 2.0f, 60.0f);
		}

		/// <summary>
		/// 领取邀请奖励
		/// </summary>
		/// <param name="data"></param>
		/// <param name="msgLen"></param>
		private void OnInviteGift (ref byte[] data, int msgLen)
		{
			CMD_BENEFIT_INVITER_GIFTSC cd = new CProto.CMD_BENEFIT_INVITER_GIFTSC ();
			cd.Decode (ref data, 0, msgLen);
			// Only result 0 triggers the refresh and the success message; the new info reply then
			// raises refreInviteCodeEvent. Non-zero results are silent.
			if (cd.m_dwResult == 0) {
				GetInviteInfo ();
				UIMsgCenter.Notify (Localization.GetString ("invitegift_getsuccess"), false);
			}
		}

		/// <summary>
		/// 被邀请人领取奖励
		/// </summary>
		/// <param name="code"></param>
		public void GetInvitedGift (string code)
		{
			CMD_BENEFIT_INVITE_LOGINCS cd = new CMD_BENEFIT_INVITE_LOGINCS ();
			// The length field counts UTF-8 bytes, not characters: a 6-character ASCII code gives
			// 6.
			cd.m_szCode = Encoding.UTF8.GetBytes (code);
			cd.m_szCode_arraylen = (short)cd.m_szCode.Length;
			cd.m_szDeviceId = DRAVEVANHelper.ConvertToBytes (DRAVEVANHelper.deviceUniqueIdentifier);
			cd.m_szDeviceId_arraylen = (short)cd.m_szDeviceId.Length;
			cd.Cmd = C2SPROTO.BENEFIT_INVITE_LOGIN_CS;
			GameOnlineManager.MainConnection.SendMsg (cd);
		}

		/// <summary>
		/// 被邀请界面
		/// </summary>
		/// <param name="data"></param>
		/// <param name="msgLen"></param>
		private void OnInviteUI (ref byte[] data, int msgLen)
		{
			// _inviteOpen is cleared first and at the end copied from isActiveInviteCode; for a
			// result code not listed below, isActiveInviteCode keeps its previous value and so
			// decides _inviteOpen.
			_inviteOpen = false;
			CMD_BENEFIT_INVITE_LOGINSC cd = new CProto.CMD_BENEFIT_INVITE_LOGINSC ();
			cd.Decode (ref data, 0, msgLen);
			_invitegiftid = (int)cd.m_dwGiftId;
			Debug.Log ("Gift ID:" + _invitegiftid);
			Player player = Module<CharacterManager>.Instance.MasterPlayer ();
			// Ok and NoInvite enable the popup. Invited disables it and also hides the main-UI
			// block and the settings button. Platform only disables it.
			if (cd.m_dwResult == (uint)Carrier_Invite_Login_ERROR.Result_Ok) {
				isActiveInviteCode = true;
			} else if (cd.m_dwResult == (uint)Carrier_Invite_Login_ERROR.Result_NoInvite) {
				isActiveInviteCode = true;
			} else if (cd.m_dwResult == (uint)Carrier_Invite_Login_ERROR.Result_Invited) {
				if (MainUI.Instance != null) {
					MainUI.Instance.ShowUIBlock ("InviteCode", false);
				}
				isActiveInviteCode = false;
				if (GameSettingView.Instance != null) {
					GameSettingView.Instance.BtnInviteCode.SetActive (false);
				}

			} else if (cd.m_dwResult == (uint)Carrier_Invite_Login_ERROR.Result_Platform) {
				isActiveInviteCode = false;
			}
			_inviteOpen = isActiveInviteCode;
		}

		/// <summary>
		/// 刷新事件
		/// </summary>
		public void FireInviteCodeEvent ()
		{
			if (refreInviteCodeEvent != null) {
				refreInviteCodeEvent ();
			}
		}

		/// <summary>
		///显示邀请码界面
		/// </summary>
		public void ShowInviteCodeUI ()
		{
			// The popup shows only when the invite function switch equals 1, the master player
			// exists, its Version attribute is at least 11, _inviteOpen is true and the current
			// state is "InMainCityState".
			if (Module<GameSettingModule.GameSettingModule>.Instance.OpenFunction [(int)Inter_Action_Type.Value_InviteCode] == 1) {
				Player player = Module<CharacterManager>.Instance.MasterPlayer ();
				if (player != null) {
					uint version = player.GetAttribute (CProto.CONSTANT.Version);
					if (version >= 11 && _inviteOpen && StateManager.Instance.CurrentStateName == "InMainCityState") {
						//邀请码弹出框
						if (MainUI.Instance != null) {
							MainUI.Instance.ShowUIBlock ("InviteCode", true);
						}
					}
				}
			}
		}
    }
}
