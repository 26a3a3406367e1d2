namespace Assets.Core.PAL
{
    /// <summary>The PP channel: its sign-in answers a token, the session of the user signed in on the phone; pays with its own order (IAP "pp").</summary>
    public class PPSDK : ChannelSDK
    {
        public PPSDK() : base("pp", 0)
        {
        }

        public new void OnLoginRsp(string token)
        {
            SignedIn(token);
        }

        public void OnUpdatePass()
        {
            UnityEngine.Debug.Log("PPSDK password verified");
        }

        public void OnLogOff()
        {
            OnLogout();
        }
    }
}
