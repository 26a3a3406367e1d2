namespace Assets.Core.ResMgr
{
    /// <summary>The addresses and switches that the game reads from its settings.</summary>
    public class UrlMgr
    {
        static UrlMgr _instance;

        /// <summary>Whether the activity bulletin opens by itself once a scene is loaded.</summary>
        public bool CanShowActivityBulletin = true;

        /// <summary>"1": the battle screen stays in the screen stack (Resources/Settings/Url, key fightUISwitch).</summary>
        public string fightUISwitch;

        UrlMgr()
        {
            UnityEngine.TextAsset asset = ResourceMgr.Load("Settings/Url") as UnityEngine.TextAsset;
            foreach (string line in asset.text.Split('\n'))
            {
                string[] kv = line.Split('=');
                if (kv.Length == 2 && kv[0].Trim() == "fightUISwitch")
                {
                    fightUISwitch = kv[1].Trim();
                }
            }
        }

        public static UrlMgr Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new UrlMgr();
                }
                return _instance;
            }
        }
    }
}
