/*
 * The Android form of MelveRoFunction. The lifecycle methods do nothing and IsLogin always returns
 * true. The getters return memberId, userName and token from the info passed to SetMemberInfo.
 */
using UnityEngine;
using Assets.Core.PAL;

namespace Assets.Core.PAL
{
    class MelveRoFunAndroid : MelveRoFunction
    {
        MelveRoMemberInfo _memberInfo;

        public MelveRoFunAndroid()
        {

        }

        public  void InitSDK(bool bDebug)
        {

        }
        public  void Login()
        {

        }
        public  void Logout()
        {

        }


        public  bool IsLogin()
        {
            return true;
        }
        public  void ReadMemberInfo()
        {

        }
        public  void SetMemberInfo(MelveRoMemberInfo memberInfo)
        {
            _memberInfo = memberInfo;
        }
        /// <summary>
        /// Needs SetMemberInfo to have stored a non-null info first, as do GetUserName and
        /// GetSession.
        /// </summary>
        public  string GetUin()
        {
            return _memberInfo.memberId;
        }


        public  string GetUserName()
        {
            return _memberInfo.userName;
        }


        public  string GetSession()
        {
            return _memberInfo.token;
        }
    }
}
