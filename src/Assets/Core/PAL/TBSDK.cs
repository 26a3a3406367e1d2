using UnityEngine;

namespace Assets.Core.PAL
{
    /// <summary>The Tongbu channel: its sign-in answers a code (none when it failed), the session of the user signed in on the phone.</summary>
    public class TBSDK : ChannelSDK
    {
        public TBSDK() : base("tb", CProto.CONSTANT.ACC_TYPE_TB)
        {
        }

        public new void OnLoginRsp(string code)
        {
            SignedIn(code);
        }

        public void OnSDKInit(string result)
        {
            Debug.Log("TBSDK init " + result);
        }

        public void OnSDKCheckUpdate(string result)
        {
            Debug.Log("TBSDK update " + result);
        }

        public void OnLeavePlatform(string result)
        {
            Debug.Log("TBSDK left the platform " + result);
        }
    }
}
