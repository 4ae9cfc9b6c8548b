/*
 * Registers itself on the shared OnlineStatic instance when it wakes, then passes button presses
 * from the in-game screen to other singletons. Those presses cover posting a score, capturing a
 * screenshot and opening the shop's ad-removal page.
 */
using UnityEngine;
using UnityEngine.UI;

public class SocialMenuButtons_Ingame : MonoBehaviour
{
	public GameObject UploadScoreButtonToDisable;
	public GameObject ScreenshotButtonToDisable;

	public bool postedScore;

	public UnityEngine.UI.Image otherObjectsToDisable;

	public void Awake()
	{
		OnlineStatic.instance.SocialMenuButtons_PostScore_instance = this;
        OnlineStatic.instance.InGame_SetSocialButtonsActiveState();
	}
	
	public void PostScore()
	{
		Debug.Log("Posting Score");
        OnlineStatic.instance.InGame_PostScore();
	}

    public void PostScreenshot()
    {
        References.soundHandler.PlayClickSound();
        // StartCoroutine on this component owns the GrabScreen coroutine, so disabling or
        // destroying this object stops the capture partway through.
        StartCoroutine(OnlineStatic.instance.GrabScreen());
    }

    public void RemoveAds()
    {
        print("Yup");
        // The flag is written before ShopRemoveAds runs, so whatever reads GoToShopAds sees 1.
        PlayerPrefs.SetInt("GoToShopAds", 1);
        References.soundHandler.PlayClickSound();
        PostGameStatsScreen._thisPostGameStasScreen.ShopRemoveAds();
    }
}
