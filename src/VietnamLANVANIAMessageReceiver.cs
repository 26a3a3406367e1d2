/*
 * Reports Facebook share and invite results to the game server and shows failure dialogs. Share
 * success sends one CMD_BENEFIT_SHARECS for each pending type in ShareInfoClass.typeList and
 * removes each type as it is sent. Invite success sends the friend count parsed from the callback
 * string. Both failure handlers show a localized OK message box.
 */
using UnityEngine;
using Assets.GameLogic.GameModules.GameOnlineModule;
using CProto;

using CProto;

using ProtoBuf;

using Assets.GameLogic;
using Assets.GameLogic.GameModules.GameOnlineModule;

using UnityEngine;
using Assets.Core.PAL;
/// <summary>
/// LANVANIA 消息响应，切忌名字不能变
/// </summary>
public class VietnamLANVANIAMessageReceiver : MonoBehaviour
{
	void  OnShareWithFacebookSucceed(string message)
	{
		for (int i = 0; i < ShareInfoClass.typeList.Count; i++)
		{
			CMD_BENEFIT_SHARECS msg = new CMD_BENEFIT_SHARECS();
			msg.m_bType = ShareInfoClass.typeList[i];
			msg.m_bResult = 1;
			msg.Cmd = (ushort)tagGCBenifit.BENEFIT_SHARECS;
			GameOnlineManager.MainConnection.SendMsg(msg);
			// Removing at i and then decrementing i keeps i at 0, so the loop always sends and
			// removes the first element until the list is empty. For example, [2,5] sends 2, then
			// 5, and leaves the list empty.
			ShareInfoClass.typeList.RemoveAt(i);
			i--;
			Debug.LogError("向服务器发送分享成功的回传消息~！");
			
		}
	}
    void OnInviteFriendWithFacebookSucceed(string friendcount)
	{
		
		CMD_BENEFIT_INVITECS icsmsg = new CMD_BENEFIT_INVITECS();
		// uint.Parse throws on non-numeric or negative text, and then no message is sent.
		icsmsg.m_count = uint.Parse(friendcount);
		icsmsg.Cmd = (ushort)tagGCBenifit.BENEFIT_INVITECS;
		GameOnlineManager.MainConnection.SendMsg(icsmsg);
		
		Debug.Log("inviteFriendWithFacebook friendcount" + friendcount);
	}
	
	/// <summary>
	/// 充值操作
	/// </summary>
	void EnsureCharge()
	{
		
		
	}
	void  OnShareWithFacebookFailed(string messeage)
	{
		UIMsgCenter.MsgBox(Localization.GetString("SDK_Share_Failure"), UIMsgBox.ButtonType.OK, null, null, null, null, null);
		Debug.Log("OnShareWithFacebookFailed");
	}
	void  OninviteFriendWithFacebookFailed(string message)
	{
		
		UIMsgCenter.MsgBox(Localization.GetString("SDK_Please_Failure"), UIMsgBox.ButtonType.OK, null, null, null, null, null);
		Debug.Log("OninviteFriendWithFacebookFailed");
		
	}
	Assets.Core.PAL.VietnamSGNSDK vietnamSgnsdk;
	
}
