/*
 * Keeps the client's view of army groups (gangs) in step with the server over the main game
 * connection. Each public Send or request method builds a CProto packet from the player and
 * current state and sends it, and each On handler decodes the matching reply, shows a localized
 * notice and often calls RefreshInfo for fresh group details. Two caches are shared: AGInfos holds
 * the ranked list of groups, filled batch by batch and announced when the end-of-list message
 * arrives, and CurrentAGInfo holds the player's own group as last rebuilt by OnInfo. Open views
 * join RefreshAGInfoEvent just before a refresh and OnInfo detaches them again, so each view
 * redraws once per reply.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Assets.Core.Network;
using CProto;
using Assets.GameLogic.Data;
using UnityEngine;
using Assets.Core.DataManager;
using Assets.GameLogic.GameModules.ActivityModule;
using Assets.Core;
using Assets.GameLogic.GameModules.GameOnlineModule;
using Assets.GameLogic.GameModules.CharacterModule;


namespace Assets.GameLogic.GameModules.ArmyGroupModule
{
    /// <summary>
    /// Owns the handlers for every gang reply message it registers in the constructor and removes
    /// them in Dispose; the same handler list must appear in both places, or a reply can reach a
    /// disposed instance.
    /// </summary>
    public class ArmyGroupManager : IDisposable
    {
        /// <summary>
        /// The local player, read for the gang id attribute, role database id and name in almost
        /// every request, so it must be set before any request is built.
        /// </summary>
        private Player _master;
        /// <summary>
        /// Replaced as a whole by ChangeAGList on each info reply; it is null until the first reply
        /// carrying group data arrives.
        /// </summary>
        public ArmyGroupInfo CurrentAGInfo;   //玩家的战队信息
        /// <summary>
        /// Cleared by SendListRequest, appended by OnList through MakeAGList and kept sorted by
        /// reputation, with AGRank holding each entry's position.
        /// </summary>
        public List<ArmyGroupInfo> AGInfos = new List<ArmyGroupInfo>();
        /// <summary>
        /// Filled by OnWelfareBuff with up to ten buff records in id order, so index 0 holds record
        /// id 1; GetNextBuff, GetQuestBuff and GetKillBuff index into it directly.
        /// </summary>
        public List<GangBuffData> BuffDatas = new List<GangBuffData>();
        /// <summary>
        /// InviteID, InvitedID and InviteAGID are overwritten by OnInvite with the latest
        /// invitation's inviter, target and group ids, so only the newest invitation is kept.
        /// </summary>
        public int InviteID = 0;
        public int InvitedID = 0;
        public int InviteAGID = 0;
        /// <summary>
        /// Loaded once in the constructor from the GangBuffData table and later read by record id
        /// in OnWelfareBuff.
        /// </summary>
        DataManager<GangBuffData> _GangBuffDataMgr = new DataManager<GangBuffData>();
        /// <summary>
        /// Set to false in the constructor.
        /// </summary>
        public bool OpenAGList { get; set; }
        #region 构造器
        /// <summary>
        /// Registration comes first so replies to the two requests sent at the end of this
        /// constructor already have handlers.
        /// </summary>
        private ArmyGroupManager()
        {
            GameOnlineManager.MainConnection.RegisterMsg((ushort)CProto.MSG.CMD_SSID_GANG_LISTSC, OnList);      //注册获取列表消息
            GameOnlineManager.MainConnection.RegisterMsg((ushort)CProto.MSG.CMD_SSID_GANG_CREATESC, OnCreate);//注册创建消息
            GameOnlineManager.MainConnection.RegisterMsg((ushort)CProto.MSG.CMD_SSID_GANG_LEAVESC, OnLeave);//注册离开/踢出战队消息
            GameOnlineManager.MainConnection.RegisterMsg((ushort)CProto.MSG.CMD_SSID_GANG_TRANSFERSC, OnTransfer);//注册转让盟主消息
            GameOnlineManager.MainConnection.RegisterMsg((ushort)CProto.MSG.CMD_SSID_GANG_PROMOTESC, OnPromote); //注册升级/降级消息
            GameOnlineManager.MainConnection.RegisterMsg((ushort)CProto.MSG.CMD_SSID_GANG_DONATESC, OnDonate);//注册捐献消息
            GameOnlineManager.MainConnection.RegisterMsg((ushort)CProto.MSG.CMD_SSID_GANG_INFOSC, OnInfo);//注册获取战队详细消息
            GameOnlineManager.MainConnection.RegisterMsg((ushort)CProto.MSG.CMD_SSID_GANG_JOIN_ACCEPTSC, OnAgreeJoin);//注册是否同意加入消息
            GameOnlineManager.MainConnection.RegisterMsg((ushort)CProto.MSG.CMD_SSID_GANG_MODIFYSC, OnModify);//注册修改战队信息消息
            GameOnlineManager.MainConnection.RegisterMsg((ushort)CProto.MSG.CMD_SSID_GANG_INVITESC, OnInvite);//邀请
            GameOnlineManager.MainConnection.RegisterMsg((ushort)CProto.MSG.CMD_SSID_GANG_INVITE_RSPSC, OnInviteResult);//邀请反馈
            GameOnlineManager.MainConnection.RegisterMsg((ushort)CProto.MSG.CMD_SSID_GANG_DISTRIBUTIONSC, OnBagDistribute);//拉帮结派
            GameOnlineManager.MainConnection.RegisterMsg((ushort)CProto.MSG.CMD_SSID_GANG_LIST_ENDSC, OnListEnd);//军团列表发送完毕

            // The buff table is loaded before any request, so OnWelfareBuff can read records
            // whenever it is called.
            _GangBuffDataMgr.Load("Data/GangBuffData");
            // Hooking SendListRequest here means every FireRefreshMemberListEvent call clears
            // AGInfos and asks the server for a fresh group list.
            RefreshAGChangeEvent += new RefreshMemberListEventHandler(this.SendListRequest);
            // _master must be assigned before RefreshInfo and SendListRequest below, because both
            // read its gang id or role id.
            _master = CharacterManager.Instance.MasterPlayer();
            OpenAGList = false;
            // Asks for the player's own group details and then the group list; their replies are
            // handled on their own by OnInfo and OnList.
            RefreshInfo();
            SendListRequest();
        }
        #endregion
        #region 委托
        public delegate void RefreshAGBuffEventHandler(List<GangBuffData> datas);
        public delegate void RefreshAGInfoEventHandler();
        public delegate void RefreshAGListEventHandler();
        public delegate void RefreshJoinListEventHandler();
        public delegate void RefreshMemberListEventHandler();

        public event RefreshAGListEventHandler RefreshAGListEvent;
        /// <summary>
        /// Besides any outside subscribers, this event always carries SendListRequest, added in the
        /// constructor.
        /// </summary>
        public event RefreshMemberListEventHandler RefreshAGChangeEvent;
        public event RefreshJoinListEventHandler RefreshJoinListEvent;
        public event RefreshAGInfoEventHandler RefreshAGInfoEvent;
        public event RefreshAGBuffEventHandler RefreshAGBuffEvent;
        #endregion

        #region IDisposable 成员

        /// <summary>
        /// Unregisters exactly the thirteen handlers the constructor registered, each with the same
        /// message id and method.
        /// </summary>
        public void Dispose()
        {
            GameOnlineManager.MainConnection.UnregisterMsg((ushort)CProto.MSG.CMD_SSID_GANG_LISTSC, OnList);
            GameOnlineManager.MainConnection.UnregisterMsg((ushort)CProto.MSG.CMD_SSID_GANG_CREATESC, OnCreate);
            GameOnlineManager.MainConnection.UnregisterMsg((ushort)CProto.MSG.CMD_SSID_GANG_LEAVESC, OnLeave);
            GameOnlineManager.MainConnection.UnregisterMsg((ushort)CProto.MSG.CMD_SSID_GANG_TRANSFERSC, OnTransfer);
            GameOnlineManager.MainConnection.UnregisterMsg((ushort)CProto.MSG.CMD_SSID_GANG_PROMOTESC, OnPromote);
            GameOnlineManager.MainConnection.UnregisterMsg((ushort)CProto.MSG.CMD_SSID_GANG_DONATESC, OnDonate);
            GameOnlineManager.MainConnection.UnregisterMsg((ushort)CProto.MSG.CMD_SSID_GANG_INFOSC, OnInfo);
            GameOnlineManager.MainConnection.UnregisterMsg((ushort)CProto.MSG.CMD_SSID_GANG_JOIN_ACCEPTSC, OnAgreeJoin);
            GameOnlineManager.MainConnection.UnregisterMsg((ushort)CProto.MSG.CMD_SSID_GANG_MODIFYSC, OnModify);
            GameOnlineManager.MainConnection.UnregisterMsg((ushort)CProto.MSG.CMD_SSID_GANG_INVITESC, OnInvite);
            GameOnlineManager.MainConnection.UnregisterMsg((ushort)CProto.MSG.CMD_SSID_GANG_INVITE_RSPSC, OnInviteResult);
            GameOnlineManager.MainConnection.UnregisterMsg((ushort)CProto.MSG.CMD_SSID_GANG_DISTRIBUTIONSC, OnBagDistribute);
            GameOnlineManager.MainConnection.UnregisterMsg((ushort)CProto.MSG.CMD_SSID_GANG_LIST_ENDSC, OnListEnd);//军团列表发送完毕
            // After this AGInfos is null; GetAGInfo checks for that, but other members use the
            // list without a check.
            AGInfos.Clear();
            AGInfos = null;
        }


        #endregion

        #region 列表
        /// <summary>
        /// 请求获得可加入的战队列表
        /// </summary>
        public void SendListRequest()
        {
            // Clearing before sending lets the reply batches in OnList append a fresh list instead
            // of adding to the old entries.
            AGInfos.Clear();
            Debug.Log("send update");
            CMD_SSID_GANG_LISTCS _comData = new CMD_SSID_GANG_LISTCS();
            // The player's role database id goes in the request so the server knows who is asking.
            uint roleDBID = _master.GetRoleDBID();
            _comData.m_dwId = roleDBID;
            _comData.Cmd = (ushort)CProto.MSG.CMD_SSID_GANG_LISTCS;

            GameOnlineManager.MainConnection.SendMsg(_comData);
        }
        /// <summary>
        /// 服务器返回战队信息列表
        /// </summary>
        /// <param name="data">msg</param>
        /// <param name="msgLen">msgLen</param>
        private void OnList(ref byte[] data, int msgLen)
        {
            // The list can come in several LISTSC messages; each one only appends, and the
            // end-of-list message triggers the UI refresh.
            CMD_SSID_GANG_LISTSC _package = new CMD_SSID_GANG_LISTSC();
            _package.Decode(ref data, 0, msgLen);
            // A batch whose array length is zero adds nothing, and null slots in the array are
            // skipped one by one.
            if (_package.m_stGangList_arraylen > 0)
            {
                foreach (var item in _package.m_stGangList)
                {
                    if (item != null)
                    {
                        
                        MakeAGList(item);
                    }
                }

            }
        }

        private void OnListEnd(ref byte[] data, int msgLen)
        {
            // The end message is decoded, though none of its fields are read; its arrival alone
            // signals that every list batch is in.
            CMD_SSID_GANG_LIST_ENDSC _package = new CMD_SSID_GANG_LIST_ENDSC();
            _package.Decode(ref data, 0, msgLen);
            // Views are told to redraw only here, after the whole list has arrived, not after each
            // batch.
            FireRefreshAGListEvent();
        }

        /// <summary>
        /// 加入一个战队信息到战队列表
        /// </summary>
        /// <param name="data">战队数据</param>
        private void MakeAGList(CProto.GangSimpleData data)
        {
            // Names arrive as UTF-8 byte arrays; a null array becomes a null string.
            string AGName = ConvertToString(data.m_szGangName);
            string AGLeader = ConvertToString(data.m_szLeaderName);
            // List entries carry only summary fields; declaration, announcement, the two counts
            // and both role lists are left empty, zero or null until a detailed info reply.
            ArmyGroupInfo _ag = new ArmyGroupInfo(data.m_dwGangId, data.m_dwFlagId, data.m_dwFlagColor, data.m_dwLvl,
               AGName, AGLeader, data.m_dwAreaCnt, data.m_dwReputation, data.m_dwRoleCnt,
               string.Empty, string.Empty, 0, 0, null, null);
            AGInfos.Add(_ag);
            // The whole list is sorted again after every single addition, so ranks stay right even
            // while batches are still arriving.
            RankingAG(AGInfos);
        }
        /// <summary>
        /// 军团排名
        /// </summary>
        private void RankingAG(List<ArmyGroupInfo> arr)
        {


            // Descending bubble sort on Reputation that ends early once a full pass makes no swap.
            int i, j;
            ArmyGroupInfo temp = null;
            bool _solved = false;//	是否已排好序
            // The pass count i also shrinks the inner range, because after pass i the i lowest
            // reputations already sit at the end.
            for (i = 1; i < arr.Count && _solved == false; i++)  //最外层控制比较多少趟
            {
                _solved = true;
                for (j = 0; j < arr.Count - i; j++)  //内存控制每趟比较多少次
                {
                    // Strict less-than swaps only when the later item has more reputation, so
                    // equal reputations keep their arrival order.
                    if (arr[j].Reputation < arr[j + 1].Reputation)
                    {
                        _solved = false;
                        temp = arr[j];
                      
                        arr[j] = arr[j + 1];
                        arr[j + 1] = temp;
                        
                    }

                }

            }
            // Ranks are 1-based positions in the sorted list; for reputations 5, 9, 7 the order
            // becomes 9, 7, 5 with ranks 1, 2, 3.
            foreach (var item in AGInfos)
            {
                if (item != null)
                {
                    // IndexOf gives each item's position after sorting, so the rank is that
                    // position plus one.
                    item.AGRank = AGInfos.IndexOf(item)+1;
                }
            }
           
        }
        #endregion

        #region
        /// <summary>
        /// 获取帮派福利信息
        /// </summary>
        public void OnWelfareBuff()
        {
            // Clearing first stops repeated calls from piling up duplicate buff entries.
            BuffDatas.Clear();
            int aGID = (int)_master.GetAttribute(CProto.CONSTANT.LIFEATT_GANG_ID);
            // Buffs are loaded only when the player's group details are cached; with no
            // CurrentAGInfo the list stays empty and no event fires.
            if (CurrentAGInfo != null)
            {
                // Reads record ids 1 to 10 into positions 0 to 9; a record that is missing or of
                // another type is added as null by the as cast.
                for (int i = 0; i < 10; i++)
                {
                    GangBuffData data = _GangBuffDataMgr.GetData((short)(i + 1)) as GangBuffData;
                    BuffDatas.Add(data);
                }
                // Subscribers get the same BuffDatas list this class keeps, not a copy.
                FireRefreshAGBuffEvent(BuffDatas);
            }
        }
        #endregion
        #region 创建
        /// <summary>
        /// 请求创建战队
        /// </summary>
        /// <param name="flagID">队旗ID</param>
        /// <param name="colorIndex">颜色索引</param>
        /// <param name="agName">战队名称</param>
        /// <param name="declaration">战队宣言</param>
        /// <exception cref="Assets.Core.Network.MsgSendException">网络发送消息错误</exception>
        public void SendCreateRequest(int flagID, int colorIndex, string agName, string declaration)
        {
            CMD_SSID_GANG_CREATECS _comData = new CMD_SSID_GANG_CREATECS();
            _comData.m_dwFlagId = flagID;
            _comData.m_dwFlagColor = colorIndex;

            // Role type 2 is sent for the founder, while a join request sends type 0.
            _comData.m_dwFounder = AssembleRoleData(2);


            // The byte length, not the character count, goes in the length field, since UTF-8 can
            // use several bytes per character.
            _comData.m_szGangName = this.ConvertToBytes(agName);
            _comData.m_szGangName_arraylen = (short)_comData.m_szGangName.Length;

            // ConvertToBytes gives null for an empty string, so an empty declaration is sent as a
            // zero-length array with length 0 instead.
            if (!string.IsNullOrEmpty(declaration))
            {
                _comData.m_szDeclaration = this.ConvertToBytes(declaration);
                _comData.m_szDeclaration_arraylen = (short)_comData.m_szDeclaration.Length;
            }
            else
            {
                _comData.m_szDeclaration = new byte[0];
                _comData.m_szDeclaration_arraylen = 0;
            }

            _comData.Cmd = (ushort)CProto.MSG.CMD_SSID_GANG_CREATECS;

            GameOnlineManager.MainConnection.SendMsg(_comData);
        }
        /// <summary>
        /// 创建返回
        /// </summary>
        /// <param name="data">创建返回消息</param>
        /// <param name="msgLen">消息长度</param>
        private void OnCreate(ref byte[] data, int msgLen)
        {
            CMD_SSID_GANG_CREATESC _package = new CMD_SSID_GANG_CREATESC();
            _package.Decode(ref data, 0, msgLen);
            // Success needs both result 0 and a nonzero founder id; it swaps the info panel for
            // the main group UI.
            if (_package.m_dwResult == 0 && _package.m_stGang.m_dwFounderId != 0)
            {
                UIMsgCenter.Notify(Localization.GetString("armygroup_create_success"), false);
                MainUI.Instance.ShowUIBlock("ArmyGroupInfo", false);
                MainUI.Instance.ShowUIBlock("ArmyGroupUI", true);
            }
            else if (_package.m_dwResult == 1)
            {
                // Results 1, 2 and 3 each map to their own notice key; any other result, or 0 with
                // a zero founder id, shows nothing.
                UIMsgCenter.Notify(Localization.GetString("armygroup_create_dirty"), false);
            }
            else if (_package.m_dwResult == 2)
            {
                UIMsgCenter.Notify(Localization.GetString("armygroup_create_repeat"), false);
            }
            else if (_package.m_dwResult == 3)
            {
                UIMsgCenter.Notify(Localization.GetString("armygroup_create_cd"), false);
            }
        }
        #endregion
        #region 离开
        /// <summary>
        /// 请求离开战队，若为队长则解散
        /// </summary>
        /// <param name="roleID">角色ID</param>
        public void SendLeaveRequest(uint roleID)
        {
            Debug.Log("send update");
            CMD_SSID_GANG_LEAVECS _comData = new CMD_SSID_GANG_LEAVECS();
            // The group id comes from the player's gang id attribute, not from CurrentAGInfo.
            _comData.m_dwGangId = _master.GetAttribute(CProto.CONSTANT.LIFEATT_GANG_ID);
            _comData.m_dwRoleId = roleID;
            _comData.Cmd = (ushort)CProto.MSG.CMD_SSID_GANG_LEAVECS;
            GameOnlineManager.MainConnection.SendMsg(_comData);
            // Passes the LEAVESC reply id and two timing values to UIMsgCenter, which waits for
            // that reply.
            UIMsgCenter.WaitForNetMsg((ushort)MSG.CMD_SSID_GANG_LEAVESC, 1.5f, 20f);
        }
        /// <summary>
        /// 退出返回
        /// </summary>
        /// <param name="data">退出返回消息</param>
        /// <param name="msgLen">消息长度</param>
        private void OnLeave(ref byte[] data, int msgLen)
        {
            CMD_SSID_GANG_LEAVESC _package = new CMD_SSID_GANG_LEAVESC();
            _package.Decode(ref data, 0, msgLen);
            if (_package.m_dwResult == 0)
            {
                // A role id other than the player's own means someone else was removed; otherwise
                // the player left and the group UI closes.
                if (_package.m_dwRoleId != _master.GetRoleDBID())
                {
                    // The name is looked up in the cached member list before RefreshInfo asks for
                    // new details; a role that isn't found gives an empty name.
                    CProto.GangRole pMyGangRole = GetAGRoleData((int)_package.m_dwRoleId);
                    string roleName = pMyGangRole != null ? ConvertToString(pMyGangRole.m_szRoleName) : string.Empty;

                    // The member view joins RefreshAGInfoEvent only while it is open, and OnInfo
                    // detaches it after the next info reply fires.
                    if (ArmyGroupUIView.Instance != null && ArmyGroupUIView.Instance.Opened())
                    {
                        RefreshAGInfoEvent += ArmyGroupUIView.Instance.OpenAGMemberInfo;
                    }
                    UIMsgCenter.Notify(string.Format(Localization.GetString("armygroup_expel_success"), roleName), false);
                    // The group details are fetched again so the member list drops the removed
                    // role.
                    RefreshInfo();
                }
                else
                {

                    // The player's own leave closes ArmyGroupUI without asking for group details.
                    UIMsgCenter.Notify(Localization.GetString("armygroup_cancel_tips"), false);
                    MainUI.Instance.ShowUIBlock("ArmyGroupUI", false);
                }

            }
        }
        #endregion
        #region 转让盟主
        /// <summary>
        /// 请求转让盟主
        /// </summary>
        /// <param name="roleID">转让的ID</param>
        public void SendTransferRequest(uint roleID)
        {
            Debug.Log("send update");
            CMD_SSID_GANG_TRANSFERCS _comData = new CMD_SSID_GANG_TRANSFERCS();
            uint roleDBID = _master.GetRoleDBID();
            // CurrentAGInfo must be set before this call, since its ID is read without a null
            // check.
            _comData.m_dwGangId = (uint)CurrentAGInfo.ID;
            _comData.m_dwOldRoleId = roleDBID;
            _comData.m_dwNewRoleId = roleID;
            _comData.Cmd = (ushort)CProto.MSG.CMD_SSID_GANG_TRANSFERCS;
            GameOnlineManager.MainConnection.SendMsg(_comData);
        }
        /// <summary>
        /// 转让返回
        /// </summary>
        /// <param name="data">转让返回消息</param>
        /// <param name="msgLen">消息长度</param>
        private void OnTransfer(ref byte[] data, int msgLen)
        {
            CMD_SSID_GANG_TRANSFERSC _package = new CMD_SSID_GANG_TRANSFERSC();
            _package.Decode(ref data, 0, msgLen);
            // On success the open member view is set to redraw once and details are refreshed; any
            // nonzero result shows the failure warning.
            if (_package.m_dwResult == 0)
            {
                // Same one-shot pattern as in OnLeave: subscribe while open, let OnInfo detach
                // after it fires.
                if (ArmyGroupUIView.Instance != null && ArmyGroupUIView.Instance.Opened())
                {
                    RefreshAGInfoEvent += ArmyGroupUIView.Instance.OpenAGMemberInfo;
                }
                RefreshInfo();
            }
            else
            {
                UIMsgCenter.Warning(Localization.GetString("armygroup_transfer_fail"));
            }
        }
        #endregion
        #region 升级/降级
        /// <summary>
        /// 请求升级/降级
        /// </summary>
        /// <param name="roleID">升降级对象id</param>
        /// <param name="roleType">0,先锋 1，副帮主 2，长老 3， 战士 </param>
        public void SendPromoteRequest(uint roleID, int roleType)
        {
            Debug.Log("send update");
            CMD_SSID_GANG_PROMOTECS _comData = new CMD_SSID_GANG_PROMOTECS();
            // As in the transfer request, CurrentAGInfo must already be cached.
            _comData.m_dwGangId = (uint)CurrentAGInfo.ID;
            _comData.m_dwRoleId = roleID;
            _comData.m_dwRoleType = roleType;
            _comData.Cmd = (ushort)CProto.MSG.CMD_SSID_GANG_PROMOTECS;
            GameOnlineManager.MainConnection.SendMsg(_comData);
        }
        /// <summary>
        /// 升降级返回
        /// </summary>
        /// <param name="data">升降级返回消息</param>
        /// <param name="msgLen">消息长度</param>
        private void OnPromote(ref byte[] data, int msgLen)
        {
            CMD_SSID_GANG_PROMOTESC _package = new CMD_SSID_GANG_PROMOTESC();
            _package.Decode(ref data, 0, msgLen);
            // Result 0 refreshes details, result 2 shows its own notice, and any other result
            // shows nothing.
            if (_package.m_dwResult == 0)
            {
                if (ArmyGroupUIView.Instance != null && ArmyGroupUIView.Instance.Opened())
                {
                    RefreshAGInfoEvent += ArmyGroupUIView.Instance.OpenAGMemberInfo;
                }
                RefreshInfo();

            }
            else if (_package.m_dwResult == 2)
            {
                UIMsgCenter.Notify(Localization.GetString("armygroup_promote_false"), false);
            }

        }
        /// <summary>
        /// 更改角色的类型
        /// </summary>
        private void ChangeRoleType()
        {

        }
        #endregion
        #region 加入
        /// <summary>
        /// 请求加入战队
        /// </summary>
        /// <param name="agID">战队ID</param>
        public void SendJoinRequest(uint agID)
        {
            Debug.Log("send update");

            CMD_SSID_GANG_JOINCS _comData = new CMD_SSID_GANG_JOINCS();
            _comData.m_dwGangId = agID;
            // Role type 0 is sent for a joining role; the founder in a create request gets type 2.
            _comData.m_dwRoleInfo = AssembleRoleData(0);
            _comData.Cmd = (ushort)CProto.MSG.CMD_SSID_GANG_JOINCS;
            GameOnlineManager.MainConnection.SendMsg(_comData);

            // The group name for the notice comes from the cached list, so no notice shows if agID
            // isn't in AGInfos.
            ArmyGroupInfo info = GetAGInfo((int)agID);
            if (info != null)
            {
                UIMsgCenter.Notify(string.Format(Localization.GetString("armygroup_apply_send"), info.AGName), false);
            }
        }
        /// <summary>
        /// 请求答不答应某人加入战队
        /// </summary>
        /// <param name="roleID">角色ID</param>
        /// <param name="isAgree">是否同意加入</param>
        public void SendAgreeJoin(uint roleID, bool isAgree)
        {
            CMD_SSID_GANG_JOIN_ACCEPTCS _comData = new CMD_SSID_GANG_JOIN_ACCEPTCS();
            _comData.m_dwGangId = _master.GetAttribute(CProto.CONSTANT.LIFEATT_GANG_ID);
            _comData.m_dwRoleId = roleID;
            // The boolean goes over the wire as 1 for agree and 0 for refuse.
            _comData.m_dwAccept = (uint)(isAgree == true ? 1 : 0);
            _comData.Cmd = (ushort)CProto.MSG.CMD_SSID_GANG_JOIN_ACCEPTCS;
            GameOnlineManager.MainConnection.SendMsg(_comData);

           
        }
        /// <summary>
        /// 回答同意不同意的返回消息
        /// </summary>
        /// <param name="data">同意不同意返回消息</param>
        /// <param name="msgLen">消息长度</param>
        private void OnAgreeJoin(ref byte[] data, int msgLen)
        {
            CMD_SSID_GANG_JOIN_ACCEPTSC _package = new CMD_SSID_GANG_JOIN_ACCEPTSC();
            _package.Decode(ref data, 0, msgLen);
            // Accept 1 picks one of three notices by result 0, 1 or 2; accept 0 shows the refusal
            // notice.
            if (_package.m_dwAccept == 1)
            {
                if (_package.m_dwResult == 0)
                {
                    UIMsgCenter.Notify(Localization.GetString("armygroup_agree_success"), false);
                }
                else if (_package.m_dwResult == 1)
                {
                    UIMsgCenter.Notify(Localization.GetString("armygroup_join_have"), false);
                }
                else if (_package.m_dwResult == 2)
                {
                    UIMsgCenter.Notify(Localization.GetString("armygroup_join_full"), false);
                }
            }
            else if (_package.m_dwAccept == 0)
            {
                UIMsgCenter.Notify(Localization.GetString("armygroup_agree_false"), false);
            }
            // The apply list view joins RefreshAGInfoEvent only while open, and OnInfo removes it
            // after the next info reply.
            if (ApplyForView.Instance != null && ApplyForView.Instance.Opened())
            {
                RefreshAGInfoEvent += ApplyForView.Instance.RefreshList;
            }
            // Details are fetched again whatever the outcome, so the join and member lists match
            // the server.
            RefreshInfo();
        }
        #endregion
        #region 捐献
        /// <summary>
        /// 请求捐献
        /// </summary>
        /// <param name="count">捐献数量</param>
        /// <exception cref="Assets.Core.Network.MsgSendException">网络发送消息错误</exception>
        public void SendDonate(int count)
        {
            CMD_SSID_GANG_DONATECS _comPackage = new CMD_SSID_GANG_DONATECS();
            // Gang id comes from the player attribute and the donor is the player's own role id.
            _comPackage.m_dwGangId = _master.GetAttribute(CProto.CONSTANT.LIFEATT_GANG_ID);
            _comPackage.m_dwRoleId = _master.GetRoleDBID();
            // The count is sent as given; no range check is made here.
            _comPackage.m_dwJulonglin = count;
            _comPackage.Cmd = (ushort)CProto.MSG.CMD_SSID_GANG_DONATECS;
            GameOnlineManager.MainConnection.SendMsg(_comPackage);
        }
        /// <summary>
        /// 捐献返回
        /// </summary>
        /// <param name="data">捐献返回消息</param>
        /// <param name="msgLen">消息长度</param>
        private void OnDonate(ref byte[] data, int msgLen)
        {
            CMD_SSID_GANG_DONATESC _package = new CMD_SSID_GANG_DONATESC();
            _package.Decode(ref data, 0, msgLen);
            // Success also closes the donation box when that view exists; any nonzero result shows
            // the failure notice.
            if (_package.m_dwResult == 0)
            {
                UIMsgCenter.Notify(Localization.GetString("armygroup_donate_success"), false);
                if (ContributionUIView.Instance != null)
                {
                    ContributionUIView.Instance.CloseBox();
                }
            }
            else
            {
                UIMsgCenter.Notify(Localization.GetString("armygroup_donate_false"), false);
            }
        }
        #endregion
        #region 详细
        /// <summary>
        /// 请求刷新战队信息
        /// </summary>
        public void RefreshInfo()
        {
            CMD_SSID_GANG_INFOCS _package = new CMD_SSID_GANG_INFOCS();

            // The gang id attribute picks which group's details to request.
            _package.m_dwGangId = _master.GetAttribute(CProto.CONSTANT.LIFEATT_GANG_ID);
            _package.Cmd = (ushort)MSG.CMD_SSID_GANG_INFOCS;

            GameOnlineManager.MainConnection.SendMsg(_package);
            // Passes the INFOSC reply id and two timing values to UIMsgCenter, which waits for
            // that reply.
            UIMsgCenter.WaitForNetMsg((ushort)MSG.CMD_SSID_GANG_INFOSC, 1.5f, 20f);
        }
        /// <summary>
        /// 请求刷新战队信息返回
        /// </summary>
        /// <param name="data">刷新战队信息返回消息</param>
        /// <param name="msgLen">消息长度</param>
        private void OnInfo(ref byte[] data, int msgLen)
        {
            CMD_SSID_GANG_INFOSC _package = new CMD_SSID_GANG_INFOSC();
            _package.Decode(ref data, 0, msgLen);
            // A null group skips the cache update but the info event still fires, so views redraw
            // with the old CurrentAGInfo.
            if (_package.m_stGang != null)
            {
                ChangeAGList(_package.m_stGang);
            }

            // Firing before detaching is what lets views added by other handlers run exactly once
            // on this reply.
            FireRefreshAGInfoEvent();
            // Each -= removes a single subscription; a view added twice before one reply stays
            // attached once after it.
            if (ArmyGroupUIView.Instance != null)
            {
                RefreshAGInfoEvent -= ArmyGroupUIView.Instance.OpenAGMemberInfo;
            }
            if (ApplyForView.Instance != null)
            {
                RefreshAGInfoEvent -= ApplyForView.Instance.RefreshList;
            }

            if (ArmyGroupBagView.Instance != null)
            {
                RefreshAGInfoEvent -= ArmyGroupBagView.Instance.RefreshNameList;
            }
        }
        #endregion
        #region 修改
        public void ModifyInfo(uint id, int flagID, int colorIndex, string agName, string declaration, string notice, int isModify)
        {
            CMD_SSID_GANG_MODIFYCS _comData = new CMD_SSID_GANG_MODIFYCS();

            _comData.m_dwGangId = id;
            _comData.m_dwFlagId = flagID;
            _comData.m_dwFlagColor = colorIndex;
            _comData.m_dwChangeFlag = isModify;//0=不修改等级;1=修改等级，由页面自动判断;2=由GM后台修改，会同时发一个公告 

            // Empty declaration and notice are sent as zero-length arrays, since ConvertToBytes
            // returns null for empty text.
            if (!string.IsNullOrEmpty(declaration))
            {
                _comData.m_szDeclaration = ConvertToBytes(declaration);
                _comData.m_szDeclaration_arraylen = (short)_comData.m_szDeclaration.Length;
            }
            else
            {
                _comData.m_szDeclaration = new byte[0];
                _comData.m_szDeclaration_arraylen = 0;
            }
            if (!string.IsNullOrEmpty(notice))
            {
                _comData.m_szAnnouncement = ConvertToBytes(notice);
                _comData.m_szAnnouncement_arraylen = (short)_comData.m_szAnnouncement.Length;
            }
            else
            {
                _comData.m_szAnnouncement = new byte[0];
                _comData.m_szAnnouncement_arraylen = 0;
            }

            _comData.Cmd = (ushort)CProto.MSG.CMD_SSID_GANG_MODIFYCS;

            GameOnlineManager.MainConnection.SendMsg(_comData);
            UIMsgCenter.WaitForNetMsg((ushort)MSG.CMD_SSID_GANG_MODIFYSC, 1.5f, 20f);
        }
        /// <summary>
        /// 修改返回
        /// </summary>
        /// <param name="data">修改返回消息</param>
        /// <param name="msgLen">消息长度</param>
        private void OnModify(ref byte[] data, int msgLen)
        {
            CMD_SSID_GANG_MODIFYSC _package = new CMD_SSID_GANG_MODIFYSC();
            _package.Decode(ref data, 0, msgLen);
            // Only result 0 is handled: it shows a notice and, if the info view exists, switches
            // back to the main group UI; other results are silent.
            if (_package.m_dwResult == 0)
            {
                UIMsgCenter.Notify(Localization.GetString("字段"), false);
                if (AGInfoView.Instance != null)
                {
                    MainUI.Instance.ShowUIBlock("ArmyGroupInfo", false);
                    MainUI.Instance.ShowUIBlock("ArmyGroupUI", true);
                }
            }
        }
        #endregion
        #region
        /// <summary>
        /// 请求拉帮结派
        /// </summary>
        public void DistributeBag(uint GangID,uint RoleID,int dadiCount)
        {
            // Sends dadiCount from the player's role to the target role in the given group.
            CMD_SSID_GANG_DISTRIBUTIONCS _package = new CMD_SSID_GANG_DISTRIBUTIONCS();
            _package.m_dwDadi = dadiCount;
            _package.m_dwGangId = GangID;
            _package.m_dwDstRoleId = RoleID;
            _package.m_dwRoleId = _master.GetRoleDBID();
            _package.Cmd = (ushort)CProto.MSG.CMD_SSID_GANG_DISTRIBUTIONCS;
            
            GameOnlineManager.MainConnection.SendMsg(_package);
        }
        /// <summary>
        /// 发地产返回
        /// </summary>
        public void OnBagDistribute(ref byte[] data, int msgLen)
        {
            CMD_SSID_GANG_DISTRIBUTIONSC _package = new CMD_SSID_GANG_DISTRIBUTIONSC();
            _package.Decode(ref data, 0, msgLen);
            // On success the notice is shown only when the target is still in the cached member
            // list; it shows the amount and the target's name.
            if (_package.m_dwResult == 0)
            {
                GangRole role = GetAGRoleData((int)_package.m_dwDstRoleId);
                if (role != null)
                {
                    string name = ConvertToString(role.m_szRoleName);
                    UIMsgCenter.Notify(string.Format(Localization.GetString("armygroup_bag_success"), _package.m_dwDadi, name), false);

                    if (ArmyGroupBagView.Instance != null && ArmyGroupBagView.Instance.Opened())
                    {
                        RefreshAGInfoEvent += ArmyGroupBagView.Instance.RefreshNameList;
                    }
                    // The bag view is refreshed through the one-shot RefreshAGInfoEvent
                    // subscription above, after new details arrive.
                    RefreshInfo();
                }

            }
            else
            {
                UIMsgCenter.Notify(Localization.GetString("armygroup_bag_false"), false);
            }
        }
        #endregion
        #region 邀请
        /// <summary>
        /// 请求邀请 
        /// </summary>
        public void InviteRole(int roleID)
        {
            CMD_SSID_GANG_INVITECS _package = new CMD_SSID_GANG_INVITECS();


            // No invitation is sent unless the player's group details are cached, since the group
            // name comes from them.
            if (CurrentAGInfo != null)
            {
                // Locks CurrentAGInfo while reading its name and building the packet.
                lock (CurrentAGInfo)
                {
                    _package.m_szGangName = ConvertToBytes(CurrentAGInfo.AGName);
                    _package.m_szGangName_arraylen = (short)_package.m_szGangName.Length;
                    _package.m_szInviteName = ConvertToBytes(_master.Name);
                    _package.m_szInviteName_arraylen = (short)_package.m_szInviteName.Length;

                    _package.m_dwRoleId = _master.GetRoleDBID();

                    _package.m_dwTargetRoleId = (uint)roleID;

                    _package.Cmd = (ushort)CProto.MSG.CMD_SSID_GANG_INVITECS;

                    GameOnlineManager.MainConnection.SendMsg(_package);

                }
            }
        }
        /// <summary>
        /// Returns true while the member list has fewer than 30 entries, e.g. 29 gives true and 30
        /// gives false; memberList must not be null.
        /// </summary>
        public bool CheckInvite(ArmyGroupInfo AGInfo)
        {
            bool check = false;
            if (AGInfo.memberList.Count < 30)
            {
                check = true;
            }
            return check;
        }
        /// <summary>
        /// 邀请返回
        /// </summary>
        /// <param name="data"></param>
        /// <param name="msgLen"></param>
        public void OnInvite(ref byte[] data, int msgLen)
        {
            CMD_SSID_GANG_INVITESC _package = new CMD_SSID_GANG_INVITESC();
            _package.Decode(ref data, 0, msgLen);
            // Stores the ids in the public fields before the hint shows, so the answer can send
            // them back later.
            InviteID = (int)_package.m_dwRoleId;
            InviteAGID = (int)_package.m_dwGangId;
            InvitedID = (int)_package.m_dwTargetRoleId;
            string AGname = ConvertToString(_package.m_szGangName);
            string InviteName = ConvertToString(_package.m_szInviteName);
            // With no system message view open, the invitation is only stored in the fields.
            if (SystemMessageView.Instance != null)
            {
                SystemMessageView.Instance.HintInvite(InviteName, AGname, InviteID, InviteAGID, InvitedID);
            }
        }

        /// <summary>
        /// 邀请反馈
        /// </summary>
        /// <param name="result"></param>
        public void InviteResult(int result,int id,int targetID)
        {
            CMD_SSID_GANG_INVITE_RSPCS _package = new CMD_SSID_GANG_INVITE_RSPCS();
            // The result value is sent unchanged as the agree flag.
            _package.m_dwAgree = result;
            // id is sent as the inviter's role id; the player's own name goes with it.
            _package.m_dwInviteRoleId = (uint)id;
            _package.m_szInviteName = ConvertToBytes(_master.name);
            _package.m_szInviteName_arraylen = (short)_package.m_szInviteName.Length;
            _package.Cmd = (ushort)MSG.CMD_SSID_GANG_INVITE_RSPCS;
            GameOnlineManager.MainConnection.SendMsg(_package);
        }

        public void OnInviteResult(ref byte[] data, int msgLen)
        {
            CMD_SSID_GANG_INVITE_RSPSC _package = new CMD_SSID_GANG_INVITE_RSPSC();
            _package.Decode(ref data, 0, msgLen);
            // Only an agree flag of 0 shows the success notice; other values show nothing.
            if (_package.m_dwAgree == 0)
            {
                string inviteName  = ConvertToString(_package.m_szInviteName);
                UIMsgCenter.Notify(Localization.GetString("armygroup_invite_success"), false);
            }
        }
        #endregion
        #region 辅助
        /// <summary>
        /// 更改战队列表
        /// </summary>
        /// <param name="data">战队数据</param>
        private void ChangeAGList(CProto.GangBriefData data)
        {
            // Unlike list entries, the detailed build fills declaration, announcement, the two
            // counts and both role lists.
            string AGName = ConvertToString(data.m_szGangName);
            string AGLeader = ConvertToString(data.m_szLeaderName);
            string Declaration = ConvertToString(data.m_szDeclaration);
            string Announcement = ConvertToString(data.m_szAnnouncement);
            // The founder id is passed as the first constructor argument, and that value is what
            // the loop below compares with each list entry's ID.
            ArmyGroupInfo _ag = new ArmyGroupInfo(data.m_dwFounderId, data.m_dwFlagId, data.m_dwFlagColor, data.m_dwLvl,
                AGName, AGLeader, data.m_dwAreaCnt, data.m_dwReputation, 0,
                Declaration, Announcement, data.m_dwDaDi, data.m_dwJulong, data.m_dwRoleList, data.m_dwJoinList);
            // CurrentAGInfo is replaced even when no list entry matches.
            CurrentAGInfo = _ag;
            foreach (var item in AGInfos)
            {
                // A matching entry is replaced in place and keeps its rank, so the sorted order
                // holds without sorting again.
                if (item.ID == _ag.ID)
                {
                    lock (AGInfos)
                    {
                        _ag.AGRank = item.AGRank;
                        int index = AGInfos.IndexOf(item);
                        
                        // Inserting before the old item and then removing it leaves the new object
                        // at the same index.
                        AGInfos.Insert(index, _ag);
                        AGInfos.Remove(item);
                        // Returning at once is required: the list was just changed, and going on
                        // with the foreach would throw an InvalidOperationException.
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// 转换bytes utf8->C#string
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public string ConvertToString(byte[] bytes)
        {
            // Null bytes give a null string, not an empty one; callers that format names may get
            // null.
            string str = null;
            if(bytes !=null)
            {
                str = Encoding.UTF8.GetString(bytes);
            }
            return str;
            
        }

        public byte[] ConvertToBytes(string str)
        {
            byte[] bytes = null;
            // Null or empty input gives null, which is why callers send a zero-length array
            // themselves for empty text.
            if (!string.IsNullOrEmpty(str))
            {
                bytes = new byte[str.Length];
                // The byte count can exceed the character count: two CJK characters give six UTF-8
                // bytes.
                bytes = Encoding.UTF8.GetBytes(str);
            }
            return bytes;
        }
        /// <summary>
        /// 战队列表刷新事件
        /// </summary>
        public void FireRefreshAGListEvent()
        {
            // The null check is needed because raising an event with no subscribers would throw a
            // NullReferenceException.
            if (RefreshAGListEvent != null)
            {
                RefreshAGListEvent();
            }
        }
        /// <summary>
        /// 战队变化事件
        /// </summary>
        public void FireRefreshMemberListEvent()
        {
            // Because the constructor subscribes SendListRequest, this always clears AGInfos and
            // requests a new group list.
            if (RefreshAGChangeEvent != null)
            {
                RefreshAGChangeEvent();
            }
        }
        public void FireRefreshJoinListEvent()
        {
            if(RefreshJoinListEvent != null)
            {
                RefreshJoinListEvent();
            }
        }
        /// <summary>
        /// 战队信息刷新事件
        /// </summary>
        public void FireRefreshAGInfoEvent()
        {
            // Runs every handler currently subscribed, including the one-shot view handlers that
            // OnInfo removes right after.
            if (RefreshAGInfoEvent != null)
            {
                RefreshAGInfoEvent();
            }
        }
        /// <summary>
        /// 福利事件
        /// </summary>
        /// <param name="datas"></param>
        public void FireRefreshAGBuffEvent(List<GangBuffData> datas)
        {
            if(RefreshAGBuffEvent != null)
            {
                RefreshAGBuffEvent(datas);
            }
        }
        /// <summary>
        /// 通过ID获得战队
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns></returns>
        public ArmyGroupInfo GetAGInfo(int id)
        {
            // Safe after Dispose set AGInfos to null; gives the first entry with a matching ID, or
            // null.
            if (AGInfos != null)
            {
                if (AGInfos.Count > 0)
                {
                    foreach (ArmyGroupInfo item in AGInfos)
                    {
                        if (item.ID == id)
                        {
                            return item;
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// 获得玩家的战队信息
        /// </summary>
        /// <returns></returns>
        public ArmyGroupInfo GetMasterAGInfo()
        {
            // A gang id of 0 means no group, so null is returned even if CurrentAGInfo still holds
            // an old group.
            uint gangId = _master.GetAttribute(CProto.CONSTANT.LIFEATT_GANG_ID);
            if (gangId > 0)
            {
                return CurrentAGInfo;
            }
            return null;
        }
        /// <summary>
        /// 组装角色数据
        /// </summary>
        /// <returns></returns>
        public CProto.GangRole AssembleRoleData(int type)
        {
            // The player name is UTF-8 encoded and its byte length becomes the name length field.
            byte[] name = ConvertToBytes(_master.Name);
            short nameLen = (short)name.Length;
            // The type argument becomes m_dwRoleType; the level field is read from the player
            // attribute at CONSTANT.Version.
            CProto.GangRole master = new CProto.GangRole()
            {
                m_dwRoleId = _master.GetRoleDBID(),
                m_dwRoleLvl = (int)_master.GetAttribute(CProto.CONSTANT.Version),  //等级
                m_dwRoleProfession = _master.RoleBaseInfo.ocupation,
                m_dwRoleType = type,
                m_szRoleName_arraylen = nameLen,
                m_szRoleName = name
            };
            return master;
        }
        /// <summary>
        /// 获得战队的角色信息
        /// </summary>
        /// <param name="id">角色id</param>
        /// <returns></returns>
        public CProto.GangRole GetAGRoleData(int id)
        {
            // Searches only the cached group's members and returns the first match, or null when
            // nothing is cached or found.
            if (CurrentAGInfo != null)
            {
                foreach (var item in CurrentAGInfo.memberList)
                {
                    if (item.m_dwRoleId == id)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        public void RemoveRole(int id)
        {
            // CurrentAGInfo is first set again from GetMasterAGInfo, so it becomes null if the
            // player's gang id is 0.
            CurrentAGInfo = GetMasterAGInfo();
            if (CurrentAGInfo != null)
            {
                // Removes the first join-list entry with this role id; break is needed because
                // going on with the foreach after Remove would throw.
                foreach (CProto.GangRole role in CurrentAGInfo.JoinList)
                {
                    if (role.m_dwRoleId == id)
                    {
                        CurrentAGInfo.JoinList.Remove(role);
                        break;
                    }
                }

            }
        }

        /// <summary>
        /// id is a 0-based index into BuffDatas, so 0 holds buff record 1; BuffDatas must already
        /// be filled by OnWelfareBuff.
        /// </summary>
        public GangBuffData GetNextBuff(int id)
        {
            GangBuffData data = null;
            if (CurrentAGInfo != null)
            {
                // The index is used directly; a value outside the filled range throws
                // ArgumentOutOfRangeException.
                data = BuffDatas[id];
            }
            return data;
        }

        /// <summary>
        /// Picks a buff name from the group level: even levels use index level-1 and odd levels use
        /// level-2, so levels 4 and 5 both give index 3.
        /// </summary>
        public string GetQuestBuff(int id)
        {
            ArmyGroupInfo AGInfo = GetMasterAGInfo();
            int result = 0;
            string buff = null;
            if (AGInfo != null)
            {
                // Level parity picks which branch below is used; with no group details the method
                // returns null.
                result = AGInfo.AGLevel % 2;
            }
            else { return null; }

            // Indexes below zero give null; BuffDatas must hold the chosen index, which
            // OnWelfareBuff fills for positions 0 to 9.
            if (result == 0)
            {
                if (AGInfo.AGLevel - 1 >= 0 && BuffDatas[AGInfo.AGLevel - 1] != null)
                {
                    buff = BuffDatas[AGInfo.AGLevel - 1].name;
                }
                else { buff = null; }
            }
            else
            {
                if (AGInfo.AGLevel - 2 >= 0 && BuffDatas[AGInfo.AGLevel - 2] != null)
                {
                    buff = BuffDatas[AGInfo.AGLevel - 2].name;
                }
                else { buff = null; }
            }
            return buff;
        }

        /// <summary>
        /// Mirrors GetQuestBuff with the offsets swapped: even levels use index level-2 and odd
        /// levels use level-1, so levels 3 and 4 both give index 2.
        /// </summary>
        public string GetKillBuff(int id)
        {
            ArmyGroupInfo AGInfo = GetMasterAGInfo();
            int result = 0;
            string buff = null;
            if (AGInfo != null)
            {
                result = AGInfo.AGLevel % 2;
            }
            else { return null; }
            // Level 2 gives index 0, while level 0 would give -2 and so returns null.
            if (result == 0)
            {
                if (AGInfo.AGLevel - 2 >= 0 && BuffDatas[AGInfo.AGLevel - 2] != null)
                {
                    buff = BuffDatas[AGInfo.AGLevel - 2].name;
                }
                else { buff = null; }
            }
            else
            {
                // Odd levels such as 1 give index 0, the first buff record.
                if (AGInfo.AGLevel - 1 >= 0 && BuffDatas[AGInfo.AGLevel - 1] != null)
                {
                    buff = BuffDatas[AGInfo.AGLevel - 1].name;
                }
                else { buff = null; }
            }
            return buff;
        }
        #endregion
    }
}
