/*
 * Mirrors the role's relationship lists and mood from server replies and tells the UI through two
 * events. The constructor registers five reply handlers on the main connection. The public methods
 * only send requests, and the lists change only when a reply arrives. A query reply rebuilds every
 * list, an online reply updates flags of players already listed, an operation reply removes or
 * adds one name, and a mood reply replaces the mood. RequestPlayerInfos stores a receiver that its
 * reply passes on to the character view.
 */
using System;
using System.Collections.Generic;
using Assets.Core;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.GameOnlineModule;
using CProto;

namespace Assets.GameLogic.GameModules.RelationshipModule
{
    /// <summary>The role's friends, recent contacts, enemies and blacklist (list types 0, 1, 4, 2) and its mood, kept by the server.</summary>
    public class RelationshipManager : IDisposable
    {
        /// <summary>
        /// Shortcut to the shared instance that the Module&lt;T&gt; holder returns.
        /// </summary>
        public static RelationshipManager Instance
        {
            get { return Module<RelationshipManager>.Instance; }
        }

        /// <summary>
        /// Raised with one list after a change; after a query or online reply that list is the
        /// friends list.
        /// </summary>
        public delegate void RefreshListHandler(List<PlayerInfoFriend> list);
        public delegate void RefreshMoodHandler(string mood);

        public event RefreshListHandler RefreshListEventHandler;
        public event RefreshMoodHandler RefreshMoodEventHandler;

        public List<PlayerInfoFriend> Friends = new List<PlayerInfoFriend>();
        public List<PlayerInfoFriend> RecentContacts = new List<PlayerInfoFriend>();
        public List<PlayerInfoFriend> Enemis = new List<PlayerInfoFriend>();
        public List<PlayerInfoFriend> Blacklist = new List<PlayerInfoFriend>();
        public string Mood = string.Empty;
        /// <summary>
        /// Receiver of the latest RequestPlayerInfos call; a second request before the first reply
        /// overwrites it.
        /// </summary>
        string _infoReceiver;

        private RelationshipManager()
        {
            GameOnlineManager.MainConnection.RegisterMsg(MSG.CMD_RELATIONSHIP_OPSC, OnOp);
            GameOnlineManager.MainConnection.RegisterMsg(MSG.CMD_RELATIONSHIP_QUERYSC, OnQuery);
            GameOnlineManager.MainConnection.RegisterMsg(MSG.CMD_RELATIONSHIP_ONLINESC, OnOnline);
            GameOnlineManager.MainConnection.RegisterMsg(MSG.CMD_RELATIONSHIP_MOODSC, OnMood);
            GameOnlineManager.MainConnection.RegisterMsg(MSG.CMD_RELATIONSHIP_PLAYERINFOSC, OnPlayerInfos);
        }

        /// <summary>Asks the server for an operation (0: add, 1: remove) on list type with the player of that name.</summary>
        public void SendOp(byte op, string name, byte type)
        {
            CMD_RELATIONSHIP_OPCS msg = new CMD_RELATIONSHIP_OPCS();
            msg.Cmd = MSG.CMD_RELATIONSHIP_OPCS;
            msg.m_bOp = op;
            msg.m_szName = name;
            msg.m_bType = type;
            GameOnlineManager.MainConnection.SendMsg(msg);
        }

        public void AddFriend(string name)
        {
            // Op 0 adds and type 0 selects Friends, as GetList and OnOp read them.
            SendOp(0, name, 0);
        }

        public void QueryAllInfos()
        {
            GameOnlineManager.MainConnection.SendMsg(new CMD_RELATIONSHIP_QUERYCS { Cmd = MSG.CMD_RELATIONSHIP_QUERYCS });
        }

        public void RequestOnlineInfo()
        {
            GameOnlineManager.MainConnection.SendMsg(new CMD_RELATIONSHIP_ONLINECS { Cmd = MSG.CMD_RELATIONSHIP_ONLINECS });
        }

        public void UpdateMood(string mood)
        {
            GameOnlineManager.MainConnection.SendMsg(new CMD_RELATIONSHIP_MOODCS { Cmd = MSG.CMD_RELATIONSHIP_MOODCS, m_szMood = mood });
        }

        /// <summary>Asks the server about the player of that name for the view named receiver.</summary>
        public void RequestPlayerInfos(string name, string receiver)
        {
            _infoReceiver = receiver;
            GameOnlineManager.MainConnection.SendMsg(new CMD_RELATIONSHIP_PLAYERINFOCS { Cmd = MSG.CMD_RELATIONSHIP_PLAYERINFOCS, m_szName = name });
        }

        /// <summary>
        /// Type 1 and every unlisted type share RecentContacts, e.g. type 3 or 7 also lands there.
        /// </summary>
        List<PlayerInfoFriend> GetList(byte type)
        {
            switch (type)
            {
                case 0:
                    return Friends;
                case 2:
                    return Blacklist;
                case 4:
                    return Enemis;
            }
            return RecentContacts;
        }

        void FireList(List<PlayerInfoFriend> list)
        {
            if (RefreshListEventHandler != null)
            {
                RefreshListEventHandler(list);
            }
        }

        void OnQuery(ref byte[] data, int msgLen)
        {
            CMD_RELATIONSHIP_QUERYSC msg = new CMD_RELATIONSHIP_QUERYSC();
            msg.Decode(ref data, 0, msgLen);
            // All four lists are cleared before refilling, so the reply is taken as the full
            // state; a player missing from it disappears.
            Friends.Clear();
            RecentContacts.Clear();
            Enemis.Clear();
            Blacklist.Clear();
            foreach (RelationshipPlayer p in msg.m_arrPlayers)
            {
                // Online is true only for byte value 1; any other value, such as 2, counts as
                // offline.
                GetList(p.m_bType).Add(new PlayerInfoFriend(p.m_szName, p.m_bType, p.m_bOnline == 1, p.m_szMood));
            }
            // The lists are filled before either event fires, so handlers read the new state.
            Mood = msg.m_szMood;
            FireList(Friends);
            if (RefreshMoodEventHandler != null)
            {
                RefreshMoodEventHandler(Mood);
            }
        }

        void OnOnline(ref byte[] data, int msgLen)
        {
            CMD_RELATIONSHIP_ONLINESC msg = new CMD_RELATIONSHIP_ONLINESC();
            msg.Decode(ref data, 0, msgLen);
            foreach (RelationshipPlayer p in msg.m_arrPlayers)
            {
                // Only names already in the matching list change; unknown names are ignored, and
                // every entry with that name gets the flag.
                foreach (PlayerInfoFriend f in GetList(p.m_bType))
                {
                    if (f.Name == p.m_szName)
                    {
                        f.Online = p.m_bOnline == 1;
                    }
                }
            }
            // The friends list is raised even when only another list changed.
            FireList(Friends);
        }

        void OnOp(ref byte[] data, int msgLen)
        {
            CMD_RELATIONSHIP_OPSC msg = new CMD_RELATIONSHIP_OPSC();
            msg.Decode(ref data, 0, msgLen);
            // Any non-zero result is a failure: a notice is shown and no list changes.
            if (msg.m_bResult != 0)
            {
                UIMsgCenter.Notify(Localization.GetString("relationship_op_fail"), false);
                return;
            }
            List<PlayerInfoFriend> list = GetList(msg.m_bType);
            // Removing first means an add never leaves a duplicate, and removing an absent name
            // does nothing. E.g. adding a name already listed moves it to the end, offline and
            // with an empty mood.
            list.RemoveAll(delegate(PlayerInfoFriend f) { return f.Name == msg.m_szName; });
            if (msg.m_bOp == 0)
            {
                list.Add(new PlayerInfoFriend(msg.m_szName, msg.m_bType, false, string.Empty));
            }
            // The player's name is passed as format argument 0 to the localized added or removed
            // text.
            UIMsgCenter.Notify(string.Format(Localization.GetString(msg.m_bOp == 0 ? "relationship_added" : "relationship_removed"), msg.m_szName), false);
            FireList(list);
        }

        /// <summary>Shows the player's roles in the character screen, which names the list holding the player and goes back to the receiver.</summary>
        void OnPlayerInfos(ref byte[] data, int msgLen)
        {
            CMD_RELATIONSHIP_PLAYERINFOSC msg = new CMD_RELATIONSHIP_PLAYERINFOSC();
            msg.Decode(ref data, 0, msgLen);
            if (msg.m_bResult != 0)
            {
                UIMsgCenter.Notify(Localization.GetString("relationship_op_fail"), false);
                return;
            }
            // Each role in the reply gets its own new GameObject, named Player plus its role id,
            // e.g. role 42 becomes Player42.
            Player[] players = new Player[msg.m_roles_arraylen];
            for (int i = 0; i < players.Length; i++)
            {
                players[i] = new UnityEngine.GameObject("Player" + msg.m_roles[i].m_base.m_dwRoleID).AddComponent<Player>();
                players[i].SetRoleInfo(msg.m_roles[i]);
            }
            string inList = string.Empty;
            // Lists are checked in the order 0, 1, 4, 2, and a later match overwrites an earlier
            // one, so a name on both friends and blacklist reports the blacklist.
            foreach (byte type in new byte[] { 0, 1, 4, 2 })
            {
                if (GetList(type).Exists(delegate(PlayerInfoFriend f) { return f.Name == msg.m_szName; }))
                {
                    // The key is built from the list type, e.g. type 4 reads relationship_list4.
                    inList = Localization.GetString("relationship_list" + type);
                }
            }
            // inList stays empty when the player is on no list; the receiver is the one stored by
            // the latest request.
            CharactorView.Instance.OpenPlayerWindow(players, inList, _infoReceiver);
        }

        void OnMood(ref byte[] data, int msgLen)
        {
            CMD_RELATIONSHIP_MOODSC msg = new CMD_RELATIONSHIP_MOODSC();
            msg.Decode(ref data, 0, msgLen);
            // Mood is stored even when no handler listens, so later readers of the field see it.
            Mood = msg.m_szMood;
            if (RefreshMoodEventHandler != null)
            {
                RefreshMoodEventHandler(Mood);
            }
        }

        public void Dispose()
        {
            // Each handler registered in the constructor is removed here; a handler added there
            // needs its pair here.
            GameOnlineManager.MainConnection.UnregisterMsg(MSG.CMD_RELATIONSHIP_OPSC, OnOp);
            GameOnlineManager.MainConnection.UnregisterMsg(MSG.CMD_RELATIONSHIP_QUERYSC, OnQuery);
            GameOnlineManager.MainConnection.UnregisterMsg(MSG.CMD_RELATIONSHIP_ONLINESC, OnOnline);
            GameOnlineManager.MainConnection.UnregisterMsg(MSG.CMD_RELATIONSHIP_MOODSC, OnMood);
            GameOnlineManager.MainConnection.UnregisterMsg(MSG.CMD_RELATIONSHIP_PLAYERINFOSC, OnPlayerInfos);
        }
    }
}
