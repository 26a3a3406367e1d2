/*
 * The iOS form of MelveRoFunction, which only writes a log line naming each call. IsLogin always
 * returns false. The getters return memberId, userName and token from the info stored by
 * SetMemberInfo.
 */
using UnityEngine;
using Assets.Core.PAL;

namespace Assets.Core.PAL
{
    class MelveRoFuniOS : MelveRoFunction
    {
        MelveRoMemberInfo _memberInfo;
        public MelveRoFuniOS()
        {

        }

        public void InitSDK(bool bDebug)
        {
            Debug.Log("MelveRoFuniOS InitSDK");
        }
        public void Login()
        {
            Debug.Log("MelveRoFuniOS Login");
        }
        public void Logout()
        {
            Debug.Log("MelveRoFuniOS Logout");
        }


        /// <summary>
        /// Returns false whatever has been stored, so callers that check it see no login here.
        /// </summary>
        public bool IsLogin()
        {
            Debug.Log("MelveRoFuniOS IsLogin");
            return false;
        }
        public void ReadMemberInfo()
        {
            Debug.Log("MelveRoFuniOS ReadMemberInfo");
        }
        public void SetMemberInfo(MelveRoMemberInfo memberInfo)
        {
            Debug.Log("MelveRoFuniOS SetMemberInfo");
            _memberInfo = memberInfo;
        }
        /// <summary>
        /// Reads the stored info, so this getter and the two below it throw unless SetMemberInfo
        /// has stored a non-null one.
        /// </summary>
        public string GetUin()
        {
            Debug.Log("MelveRoFuniOS GetUin");
            return _memberInfo.memberId;
        }


        public string GetUserName()
        {
            Debug.Log("MelveRoFuniOS GetUserName");
            return _memberInfo.userName;
        }


        public string GetSession()
        {
            Debug.Log("MelveRoFuniOS GetSession");
            return _memberInfo.token;
        }
    }
 }
