/*
 * Owns one Player game object per buddy. SetBuddys destroys all current ones and creates one per
 * RoleInfo. RemoveBuddy destroys a single one. Both raise BuddyTeamChangeEvent afterwards through
 * FireChange. GetBuddys returns the live list, so callers holding it see these changes.
 */
using System.Collections.Generic;
using Assets.GameLogic.GameModules.CharacterModule;
using CProto;
using UnityEngine;

namespace Assets.GameLogic.GameModules.BuddyModule
{
    /// <summary>The buddies (heroes) in the master's team; BuddyTeamChangeEvent tells when one joins or leaves.</summary>
    public class BuddyTeam
    {
        public delegate void BuddyTeamChangeEventHandler();

        public event BuddyTeamChangeEventHandler BuddyTeamChangeEvent;

        private List<Player> _buddys = new List<Player>();

        public List<Player> GetBuddys()
        {
            return _buddys;
        }

        public int GetBuddyCount()
        {
            return _buddys.Count;
        }

        public Player GetBuddyByRoleID(uint roleID)
        {
            return _buddys.Find(buddy => buddy.GetRoleID() == roleID);
        }

        /// <summary>The team becomes the roles the server lists.</summary>
        public void SetBuddys(RoleInfo[] roles)
        {
            foreach (Player buddy in _buddys)
            {
                // Object.Destroy takes effect at the end of the frame, so the old objects still
                // exist briefly after the list is cleared.
                Object.Destroy(buddy.gameObject);
            }
            _buddys.Clear();
            foreach (RoleInfo info in roles)
            {
                // Each object is named Buddy plus the role id, for example Buddy1234 for role
                // 1234.
                Player buddy = new GameObject("Buddy" + info.m_base.m_dwRoleID).AddComponent<Player>();
                buddy.SetRoleInfo(info);
                _buddys.Add(buddy);
            }
            FireChange();
        }

        public void RemoveBuddy(uint roleID)
        {
            Player buddy = GetBuddyByRoleID(roleID);
            // An unknown role id does nothing and raises no event.
            if (buddy != null)
            {
                _buddys.Remove(buddy);
                Object.Destroy(buddy.gameObject);
                FireChange();
            }
        }

        private void FireChange()
        {
            if (BuddyTeamChangeEvent != null)
            {
                BuddyTeamChangeEvent();
            }
        }
    }
}
