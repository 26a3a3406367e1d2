// Stand-in for the GooglePlayDownloader plug-in (APK expansion files): this machine is not an Android device.
using UnityEngine;

public static class GooglePlayDownloader
{
    public static bool RunningOnAndroid() { return Application.platform == RuntimePlatform.Android; }
    public static string GetExpansionFilePath() { return null; }
    public static string GetMainOBBPath(string expansionFilePath) { return null; }
    public static string GetPatchOBBPath(string expansionFilePath) { return null; }
    public static void FetchOBB() { Debug.Log("GooglePlayDownloader.FetchOBB"); }
}
