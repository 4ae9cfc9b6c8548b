/*
 * A single ad manager that survives scene loads. Awake keeps the first instance, starts the ad SDK
 * and registers a display listener; the listener pays out only when an incentivized video reports
 * completion. Start waits four seconds, then prefetches both ad types under the "default" tag. The
 * public Show methods try the incentivized ad first and fall back to an interstitial.
 * CheckIfAdShouldPlay counts plays down in a stored value and shows a video when the count runs
 * out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

public class AdHandler : MonoBehaviour
{
    /// <summary>
    /// Assigned only by the first Awake; later copies remove their component before SDK start, so
    /// start and listener registration happen only for the first instance.
    /// </summary>
    public static AdHandler _thisAdHandler;

    public static System.Action _handleFinished;
    public static System.Action _handleSkipped;
    public static System.Action _handleFailed;
    public static System.Action _onContinue;
    public static string nextVideoAdPlayerPref = "NextVideoAdIn";

    private void Awake()
    {
        if (_thisAdHandler == null)
        {
            _thisAdHandler = this;
            DontDestroyOnLoad(transform.gameObject);
        }
        else
        {
            Destroy(this);
            return;
        }

        HeyzapAds_Initialise();
    }

    void HeyzapAds_Initialise()
    {
        //Heyzap start code
                HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);

        // The listener matches adState against fixed strings; apart from the log on "available",
        // only "incentivized_result_complete" does any work.
        HZIncentivizedAd.AdDisplayListener listener = delegate (string adState, string adTag)
        {


            if (adState.Equals("show"))
            {
                //ad shown        
            }
            if (adState.Equals("hide"))
            {
                //ad hidden
            }
            if (adState.Equals("click"))
            {
                //ad clicked

            }
            if (adState.Equals("failed"))
            {
                //ad failed to load
            }
            if (adState.Equals("available"))
            {
                //ad is available to load
                Debug.Log("its ready!");
            }
            if (adState.Equals("fetch_failed"))
            {
                //ad fetch failed
            }
            if (adState.Equals("incentivized_result_complete"))
            {
                //Incentivized ad completed, reward the user.

                Debug.Log("The ad was successfully shown.");

                // The current scene index selects the reward: in scene 1 the shop adds 2, in scene
                // 2 the run's coins are doubled, and any other scene grants nothing.
                if (SaveLoadedLevel.GetCurrentScene() == 1)
                {
                    Shop._thisShop.TEMP_ADD_MONEY(2);
                }
                else if (SaveLoadedLevel.GetCurrentScene() == 2)
                {
                    //double our coin amount & UI
                    GameStatsOverall._thisGameStats.SaveDoubledCoinsFromWatchingVideoAd();
                    // Doubles in place, for example 15 becomes 30, before FinalCoins is read to
                    // refresh the post-game text.
                    UICurryGoat.coinsCollected *= 2;
                    // FindChild returns null if no child has that name, and GetComponent would
                    // then throw, so the screen must sit beside the UI object.
                    PostGameStatsScreen _thisPostStatsScreen = References.UI.transform.parent.transform.FindChild("PostGameStatsScreen").GetComponent<PostGameStatsScreen>();

                    _thisPostStatsScreen.StopDrizzableCoroutine();

                    _thisPostStatsScreen.doubleCoinsButton.interactable = false;
                    _thisPostStatsScreen.doubleCoinsButton.interactable = false;

                    _thisPostStatsScreen.coinsEarned.text = UICurryGoat.FinalCoins();
                    _thisPostStatsScreen.blackBarShopText.text = "$" + GameStatsOverall._thisGameStats.SpoolReturnType;

                }
            }
            if (adState.Equals("incentivized_result_incomplete"))
            {
                //Incentivized ad not completed, don't reward the user.
            }

        };

        HZIncentivizedAd.setDisplayListener(listener);


    }

    /// <summary>
    /// The integer Random.Range excludes its upper bound, so this returns only 4 or 5.
    /// </summary>
    private int NextAdWillBeDisplayedInThisManyPlays()
    {
        return Random.Range(4, 6);
    }

    /// <summary>
    /// The decrement always runs, even after a reset. If the reset gives 5, the stored value
    /// becomes 4; the next four calls lower it to 0, and the fifth call shows a video. Ads
    /// therefore come every 4 or 5 calls.
    /// </summary>
    public void CheckIfAdShouldPlay()
    {
        if (EncryptionTelsavan._thisEncryption.FetchValueLowEncryption(nextVideoAdPlayerPref) <= 0)
        {
            EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION(nextVideoAdPlayerPref, NextAdWillBeDisplayedInThisManyPlays());
            ShowVideo();
        }
        EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION(nextVideoAdPlayerPref, EncryptionTelsavan._thisEncryption.FetchValueLowEncryption(nextVideoAdPlayerPref) - 1);
    }

    void Start()
    {

        StartCoroutine(AdFetch());


    }

    IEnumerator AdFetch()
    {
        // Fetching is delayed four seconds after Start rather than happening in Awake.
        yield return new WaitForSeconds(4f);

        HeyzapAds_AdFetch();

    }

    /// <summary>
    /// Both types are fetched so that the show methods' interstitial fallback has something loaded.
    /// </summary>
    void HeyzapAds_AdFetch()
    {
        //Fetch our video
        HZIncentivizedAd.fetch("default");
        HZInterstitialAd.fetch("default");
    }

    void TestAd()
    {
        HeyzapAds_TestAd();
    }

    void HeyzapAds_TestAd()
    {
        //Show an interstitial if a video is not available
        if (HZIncentivizedAd.isAvailable("default"))
        {
            HZIncentivizedAd.show("default");
        }
        else if (HZInterstitialAd.isAvailable("default"))
        {
            HZInterstitialAd.show("default");
        }
    }

    public void ShowAdRewarded()
    {
        HeyzapAds_ShowAdRewarded();
    }

    /// <summary>
    /// If neither ad is available, nothing is shown and no callback fires from here.
    /// </summary>
    void HeyzapAds_ShowAdRewarded()
    {
        //Show an interstitial if a video is not available
        if (HZIncentivizedAd.isAvailable("default"))
        {
            HZIncentivizedAd.show("default");
        }
        else if (HZInterstitialAd.isAvailable("default"))
        {
            HZInterstitialAd.show("default");
        }
    }

    public void ShowBannerAd()
    {
        HeyzapAds_ShowBannerAd();
    }

    void HeyzapAds_ShowBannerAd()
    {
        // The banner is anchored to the bottom of the screen until HideBannerAd is called.
        HZBannerAd.show(HZBannerAd.POSITION_BOTTOM);
    }

    public void HideBannerAd()
    {
        HeyzapAds_HideBannerAd();
    }

    void HeyzapAds_HideBannerAd()
    {
        HZBannerAd.hide();
    }

    public void ShowVideo()
    {
        HeyzapAds_ShowVideo();
    }

    void HeyzapAds_ShowVideo()
    {
        //Show an interstitial if a video is not available
        if (HZIncentivizedAd.isAvailable("default"))
        {
            HZIncentivizedAd.show("default");
        }
        else if (HZInterstitialAd.isAvailable("default"))
        {
            HZInterstitialAd.show("default");
        }
    }
}
