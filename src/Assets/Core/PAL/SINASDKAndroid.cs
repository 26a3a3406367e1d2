/*
 * Implements SINASDKFunction on Android by forwarding init, login and quit to SINASDKInterface and
 * holding the member info that SINASDK sets. The id, name and token getters read from it, so it
 * must be set first.
 */
using UnityEngine;
namespace Assets.Core.PAL
{
	internal class SINASDKAndroid : SINASDKFunction
	{
		private SINASDKMemberInfo _memberInfo;
		public SINASDKMemberInfo MemberInfo
		{
			get
			{
				return this._memberInfo;
			}
		}
		public void InitSDK(bool bDebug)
		{
			Debug.Log("InitSDK-login");
			// Passes true to the native init whatever bDebug holds.
			SINASDKInterface.SINAInit(true);
		}
		public void Login()
		{
			SINASDKInterface.SINALogin();
		}
		public void Logout()
		{
			SINASDKInterface.SINAQuit();
		}
		public bool IsLogin()
		{
			return true;
		}
		public SINASDKMemberInfo ReadMemberInfo()
		{
			return this._memberInfo;
		}
		public void SetMemberInfo(SINASDKMemberInfo memberInfo)
		{
			this._memberInfo = memberInfo;
		}
		public string GetUin()
		{
			return this._memberInfo.id;
		}
		public string GetNickName()
		{
			return this._memberInfo.name;
		}
		public string GetSession()
		{
			return this._memberInfo.Token;
		}
	}
}
