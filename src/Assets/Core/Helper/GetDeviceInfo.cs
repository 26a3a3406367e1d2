using UnityEngine;

namespace Assets.Core.Helper
{
    /// <summary>Facts about the device the game runs on.</summary>
    public static class GetDeviceInfo
    {
        /// <summary>Whether the device runs iOS 7.0 or later; false on any other platform.</summary>
        public static bool IsOsVersion70()
        {
            if (Application.platform != RuntimePlatform.IPhonePlayer)
            {
                return false;
            }
            string os = SystemInfo.operatingSystem;
            int at = os.IndexOf("OS ");
            int major;
            return at >= 0 && int.TryParse(os.Substring(at + 3).Split('.')[0], out major) && major >= 7;
        }
    }
}
