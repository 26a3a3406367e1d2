namespace Assets.Core.ResMgr
{
    /// <summary>The addresses and switches that the game reads from its settings.</summary>
    public class UrlMgr
    {
        static UrlMgr _instance;

        /// <summary>Whether the activity bulletin opens by itself once a scene is loaded.</summary>
        public bool CanShowActivityBulletin = true;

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
