/*
 * Implements QH360SDKFunction on Android by forwarding init, login and quit to QH360Interface and
 * keeping the last member info that QH360SDK set. InitSDK and Login take LoginUrl from the active
 * SDK when that is a QH360SDK, and pass an empty string otherwise. The getters read from the
 * stored member info, so SetMemberInfo must run first.
 */
using UnityEngine;
namespace Assets.Core.PAL
{
	internal class QH360SDKAndroid : QH360SDKFunction
	{
		private QH360MemberInfo _memberInfo;
		public QH360MemberInfo MemberInfo
		{
			get
			{
				return this._memberInfo;
			}
		}
		public void InitSDK(bool bDebug)
		{
			Debug.Log("InitSDK-login");
			string loginUrl = string.Empty;
			QH360SDK sdk = PlatformAbstractLayer.Instance.SDK as QH360SDK;
			if (sdk != null)
			{
				loginUrl = sdk.LoginUrl;
			}
			Debug.Log("loginUrl=" + loginUrl);
			QH360Interface.QHSetOrientation(true);
			QH360Interface.QH360Init(loginUrl);
		}
		public void Login()
		{
			string loginUrl = string.Empty;
			QH360SDK sdk = PlatformAbstractLayer.Instance.SDK as QH360SDK;
			if (sdk != null)
			{
				loginUrl = sdk.LoginUrl;
			}
			Debug.Log("loginUrl=" + loginUrl);
			QH360Interface.QH360Login(loginUrl);
		}
		public void Logout()
		{
			QH360Interface.QH360Quit();
		}
		/// <summary>
		/// Returns true regardless of any login state.
		/// </summary>
		public bool IsLogin()
		{
			return true;
		}
		public QH360MemberInfo ReadMemberInfo()
		{
			return this._memberInfo;
		}
		public void SetMemberInfo(QH360MemberInfo memberInfo)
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
			return this._memberInfo.ticket;
		}
	}
}
