// Stand-in for the Heyzap ads SDK: fetched ads become available, shows are reported to the listener.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class HeyzapAds
{
    public const int FLAG_NO_OPTIONS = 0;

    public static void start(string publisherId, int options) => Debug.Log("Heyzap: started for " + publisherId);
}

public static class HZIncentivizedAd
{
    public delegate void AdDisplayListener(string state, string tag);

    static AdDisplayListener listener;
    static readonly HashSet<string> available = new HashSet<string>();

    public static void setDisplayListener(AdDisplayListener l) => listener = l;

    public static void fetch(string tag)
    {
        // Unlike the real SDK's network fetch, which reports later, the tag turns available and is
        // reported within this call.
        available.Add(tag);
        Report("available", tag);
    }

    public static bool isAvailable(string tag) => available.Contains(tag);

    public static void show(string tag)
    {
        if (!available.Contains(tag)) { Report("failed", tag); return; }  // a shown ad is replaced by the SDK's own next fetch
        Report("show", tag);
        // The ad plays on after show returns: it is hidden and its result reported on a later frame.
        var player = new GameObject("HeyzapAdPlayer").AddComponent<HeyzapAdPlayer>();
        Object.DontDestroyOnLoad(player.gameObject);
        player.StartCoroutine(Played(player.gameObject, tag));
    }

    static IEnumerator Played(GameObject player, string tag)
    {
        yield return null;
        Report("hide", tag);
        Report("incentivized_result_complete", tag);
        Object.Destroy(player);
    }

    static void Report(string state, string tag)
    {
        Debug.Log("Heyzap incentivized ad: " + state + " (" + tag + ")");
        listener?.Invoke(state, tag);
    }
}

/// Runs an incentivized ad's playing frames.
public class HeyzapAdPlayer : MonoBehaviour { }

public static class HZInterstitialAd
{
    static readonly HashSet<string> available = new HashSet<string>();

    public static void fetch(string tag) => available.Add(tag);

    public static bool isAvailable(string tag) => available.Contains(tag);

    public static void show(string tag)
    {
        if (!available.Contains(tag)) { Debug.Log("Heyzap interstitial ad: failed (" + tag + ")"); return; }
        // The ad is shown and hidden within this call and no listener is told, whereas the real
        // SDK keeps a full-screen ad up until it is closed.
        Debug.Log("Heyzap interstitial ad: show (" + tag + ")");
        Debug.Log("Heyzap interstitial ad: hide (" + tag + ")");
    }
}

public static class HZBannerAd
{
    public const string POSITION_BOTTOM = "bottom";

    public static bool IsShown { get; private set; }
    public static string Position { get; private set; }

    public static void show(string position)
    {
        IsShown = true;
        Position = position;
        Debug.Log("Heyzap banner: shown at " + position);
    }

    public static void hide()
    {
        IsShown = false;
        Debug.Log("Heyzap banner: hidden");
    }
}
