/*
 * Receives share offers from the main server connection, turns each one into a ShareInfoClass
 * record and asks the player in a yes/no box whether to share it. The constructor registers
 * OnSendShare for the share message and Dispose unregisters it, so the two calls belong together.
 * Each decoded offer is appended to the static ShareInfo list. EnsureCharge then works on the last
 * entry: on YES it records the entry's type in the static typeList and passes its fields to the
 * Facebook share call, and on YES, NO or CLOSE it removes the entry.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Assets.GameLogic.GameModules.GameOnlineModule;

public class ShareInfoClass 
{
    /// <summary>
    /// Static, so shared by all records; collects the type of each offer the player accepted.
    /// </summary>
    public static List<byte> typeList = new List<byte>();//回传的类型列表
    public string Name;
    public string OfficialURL;
    public string PictureURL;
    public string Desc;
    public byte type;

}

public class ShareManager: IDisposable
{
    public static ShareManager Instance;
    public static List<ShareInfoClass> ShareInfo = new List<ShareInfoClass>();
    public string Comment_URL = string.Empty;
    public int Comment_CrystalNum;
    private ShareInfoClass _ShareInfo = new ShareInfoClass();

    ShareManager()
    {
        GameOnlineManager.MainConnection.RegisterMsg(CProto.MSG.CMD_BENEFIT_SHARESC, OnSendShare);
    }

    public void Dispose()
    {
        GameOnlineManager.MainConnection.UnregisterMsg(CProto.MSG.CMD_BENEFIT_SHARESC, OnSendShare);
    }

    public void OnSendShare(ref byte[] data, int msgLen)
    {
        Encoding ascii = Encoding.UTF8;
        Encoding unicode = Encoding.Unicode;
        CProto.CMD_BENEFIT_SHARESC msg = new CProto.CMD_BENEFIT_SHARESC();
        msg.Decode(ref data, 0, msgLen);
        _ShareInfo = new ShareInfoClass();
        // Each field is converted from UTF-8 bytes to UTF-16 and then decoded as UTF-16, so the
        // string matches a direct UTF-8 decode of the message bytes.
        byte[] name = Encoding.Convert(ascii, unicode, msg.m_szName);
        _ShareInfo.Name = Encoding.GetEncoding("unicode").GetString(name);
        byte[] officialURL = Encoding.Convert(ascii, unicode, msg.m_szOfficialURL);
        _ShareInfo.OfficialURL = Encoding.GetEncoding("unicode").GetString(officialURL);
        byte[] pictureURL = Encoding.Convert(ascii, unicode, msg.m_szPictureURL);
        _ShareInfo.PictureURL = Encoding.GetEncoding("unicode").GetString(pictureURL);
        byte[] desc = Encoding.Convert(ascii, unicode, msg.m_szDesc);
        _ShareInfo.Desc = Encoding.GetEncoding("unicode").GetString(desc);
        _ShareInfo.type = msg.m_bType;
        ShareInfo.Add(_ShareInfo);
        // EnsureCharge receives the reply and reads this entry back as the last one in ShareInfo.
        UIMsgCenter.MsgBox(_ShareInfo.Desc, UIMsgBox.ButtonType.YESNO, EnsureCharge);
    }
    void EnsureCharge(UIMsgBox.Result result)
    {
        if (result.ResultID == UIMsgBox.ResultID.YES)
        {
            // Uses the last entry, which is the offer that OnSendShare appended just before
            // opening this box.
            ShareInfoClass.typeList.Add(ShareInfo[ShareInfo.Count-1].type);
            SendShareSDKMessage(ShareInfo[ShareInfo.Count - 1]);
            ShareInfo.RemoveAt(ShareInfo.Count-1);
        }
        if (result.ResultID == UIMsgBox.ResultID.NO)
        {
            ShareInfo.RemoveAt(ShareInfo.Count - 1);
        }
        if (result.ResultID == UIMsgBox.ResultID.CLOSE)
        {
            ShareInfo.RemoveAt(ShareInfo.Count - 1);
        }
    }
    private void SendShareSDKMessage(ShareInfoClass info)
    {
        VietnamLANVANIAInterface.ShareWithFacebook(info.Desc, info.OfficialURL, info.Name, info.PictureURL);
    }
}
