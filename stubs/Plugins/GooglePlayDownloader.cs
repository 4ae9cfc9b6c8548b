// Stand-in for the Google Play expansion-file downloader plug-in: this machine is not Android.
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader
{
    public static bool RunningOnAndroid() => false;

    // No Android external storage here.
    public static string GetExpansionFilePath() => null;

    public static string GetMainOBBPath(string expansionFilePath) => FindObb(expansionFilePath, "main.*.obb");

    public static string GetPatchOBBPath(string expansionFilePath) => FindObb(expansionFilePath, "patch.*.obb");

    static string FindObb(string dir, string pattern)
    {
        if (dir == null || !Directory.Exists(dir)) return null;
        string[] files = Directory.GetFiles(dir, pattern);
        return files.Length > 0 ? files[0] : null;
    }

    public static void FetchOBB() => Debug.Log("GooglePlayDownloader: no expansion-file download service here");
}
