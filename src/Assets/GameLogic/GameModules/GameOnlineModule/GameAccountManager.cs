/*
 * Saves the accounts used on this device in PlayerPrefs under AccountCount, indexed keys
 * AccountName, AccountPassword and AccountDisplayName, and RecentAccount. The constructor reads
 * them back in order. AddAccount and BindTempAccount only reorder the list in memory, and nothing
 * reaches PlayerPrefs until Save is called.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.GameLogic.GameModules.GameOnlineModule
{
    /// <summary>The accounts used on this device (kept in PlayerPrefs), the one logging in and the last one used.</summary>
    public class GameAccountManager
    {
        List<GameAccount> _accounts = new List<GameAccount>();

        public GameAccount CurrentAccount { get; set; }
        public GameAccount RecentAccount { get; set; }

        public List<GameAccount> GameAccounts
        {
            get { return _accounts; }
        }

        public GameAccountManager()
        {
            int count = PlayerPrefs.GetInt("AccountCount");
            // Keys run from index 0 to AccountCount - 1. With no saved count, GetInt gives 0 and
            // the list stays empty.
            for (int i = 0; i < count; i++)
            {
                GameAccount account = new GameAccount();
                account.AccountName = PlayerPrefs.GetString("AccountName" + i);
                account.Password = PlayerPrefs.GetString("AccountPassword" + i);
                account.DisplayName = PlayerPrefs.GetString("AccountDisplayName" + i);
                // Every loaded account counts as remembering its password, even one saved with an
                // empty password.
                account.RememberPW = true;
                _accounts.Add(account);
            }
            // Find gives null when no name matches, so both properties can start as null.
            RecentAccount = GetAccountByName(PlayerPrefs.GetString("RecentAccount"));
            CurrentAccount = RecentAccount;
        }

        public GameAccount GetAccountByName(string name)
        {
            return _accounts.Find(a => a.AccountName == name);
        }

        public void AddAccount(GameAccount account)
        {
            // Drops the first account of the same name, doing nothing when there is none, and
            // inserts the new one at index 0, so the newest account comes first.
            _accounts.Remove(GetAccountByName(account.AccountName));
            _accounts.Insert(0, account);
        }

        /// <summary>The temporary account played so far becomes the registered one.</summary>
        public void BindTempAccount(GameAccount account)
        {
            // The guest account is removed first, so the bound account takes its place at the
            // front.
            _accounts.Remove(RecentAccount);
            AddAccount(account);
        }

        public void Save()
        {
            // Keys at higher indexes left from a longer list are never read back, because the
            // constructor stops at this count.
            PlayerPrefs.SetInt("AccountCount", _accounts.Count);
            for (int i = 0; i < _accounts.Count; i++)
            {
                PlayerPrefs.SetString("AccountName" + i, _accounts[i].AccountName);
                // An account that does not remember its password is saved with an empty one.
                PlayerPrefs.SetString("AccountPassword" + i, _accounts[i].RememberPW ? _accounts[i].Password : string.Empty);
                PlayerPrefs.SetString("AccountDisplayName" + i, _accounts[i].DisplayName);
            }
            PlayerPrefs.SetString("RecentAccount", RecentAccount != null ? RecentAccount.AccountName : string.Empty);
            PlayerPrefs.Save();
        }
    }
}
