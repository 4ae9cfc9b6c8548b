// The end of a run, composed in code: the unlock windows the game over opens (References.UI), the post-game stats
// screen beside them under the run's canvas (the code finds it by name), and the post-game use of the challenge box.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Kept so that other parts can find the unlock windows; it starts inactive, and the game over
    /// is what activates it.
    /// </summary>
    internal static GameObject PostGameUnlocks;          // the object the game over activates (References._UI)
    /// <summary>
    /// MainOnline reads this to parent its social buttons and to reach the remove-ads button, so
    /// PostGame must run first.
    /// </summary>
    internal static PostGameStatsScreen PostGameScreen;  // on MainRun's "PostGameStatsScreen", a sibling of PostGameUnlocks

    static partial void PostGame()
    {
        var canvas = RunCanvas;

        // The run's challenge box is played again as the post-game challenge window, whose button pays the prize.
        var box = canvas.transform.Find("Challenge").gameObject;
        var challenges = box.GetComponent<ChallengesInitialiseAndRun>();
        var boxAnim = challenges.animateChallengeBox;
        // A 1 second "PostGameComprete" clip is added to the challenge box's animation, and the
        // checker is given it to play.
        Build.Clip(boxAnim, "PostGameComprete", 1f);

        // The unlock windows (areas and characters) and the bonus coins they pay.
        var unlocks = Build.Obj("PostGameUnlocks", canvas, typeof(PostGameUnlockChecker));
        var u = unlocks.GetComponent<PostGameUnlockChecker>();
        // The challenge box and the checker hold each other: the box gets the checker here, and
        // the checker gets the box's animation and its COLLECT button.
        challenges._postGameUnlockCache = u;
        u.challengeCompretedAnimation = boxAnim;
        u.challengeCloseGO = PostGameButton(box, "ClaimChallengePrize", "COLLECT", u.CloseUnlockedChallengeWindow);
        // The COLLECT button sits on the challenge box but starts hidden.
        u.challengeCloseGO.SetActive(false);
        u.whiteAlphaImage = Build.Child<Image>(unlocks, "Fade");
        var window = u.unlockedNewCharWindowAnimationGO = Build.Obj("UnlockWindow", unlocks, typeof(Image), typeof(Animation));
        u.thisAnimation = window.GetComponent<Animation>();
        // Adds the 1 second "UnlockWindowOpen" clip to the window's own Animation.
        Build.Clip(u.thisAnimation, "UnlockWindowOpen", 1f);
        u.charName = Build.Text(window, "UnlockedName");
        u.charDescription = Build.Text(window, "UnlockedDescription");
        u.unlockNumber = Build.Text(window, "UnlockedCount");
        u.unlockTaskCompletedDescription = Build.Text(window, "UnlockedFor");
        u.unlockTaskCompletedSquigglyLine = Build.Child<RawImage>(window, "Underline");
        u.renderView3DCharactersImage = Build.Obj("CharacterView", window, typeof(RawImage));
        u.loadModelHere = Build.Obj("CharacterModel", window);
        u.particleEffectsGO = Build.Obj("Confetti", window);
        // Two particle systems, Confetti0 and Confetti1, under one parent that the checker can
        // toggle as a whole.
        u.confetti = Build.Many(2, i => Build.Child<ParticleSystem>(u.particleEffectsGO, "Confetti" + i));
        u.areaUnlockedImage = Build.Child<Image>(window, "AreaImage");
        u.areaUnlockedGOsGroup = Build.Obj("AreaRates", window);
        u.areaCoinAmount = Build.Text(u.areaUnlockedGOsGroup, "AreaCoins");
        u.areaPeopleAmount = Build.Text(u.areaUnlockedGOsGroup, "AreaPeople");
        PostGameButton(window, "CloseUnlockedCharacterWindow", "OK", u.CloseUnlockedCharacterWindow);
        // The window and its render camera start inactive, and the checker opens them.
        window.SetActive(false);
        u.renderToTextureCamera = Build.Obj("UnlockCamera", unlocks, typeof(Camera));
        u.renderToTextureCamera.SetActive(false);
        // The bonus coins text sits under the canvas, not under PostGameUnlocks, so it does not go
        // inactive with the windows.
        var bonus = u.bonusCoinsGO = Build.Obj("BonusCoins", canvas, typeof(Text), typeof(CharacterUnlockBonusCoinAI));
        var bonusAI = u.characterUnlockBonusCoinAICache = bonus.GetComponent<CharacterUnlockBonusCoinAI>();
        bonusAI.thisTransform = bonus.transform;
        bonusAI.thisText = bonus.GetComponent<Text>();
        bonus.SetActive(false);
        var coin = u.coinPFX = Build.Prefab("CoinBurst", typeof(Image), typeof(Rigidbody2D), typeof(UIParticleEffectCUSTOM));
        var coinFX = coin.GetComponent<UIParticleEffectCUSTOM>();
        coinFX.imageToAnimate = coin.GetComponent<Image>();
        coinFX._thisRigidbody2D = coin.GetComponent<Rigidbody2D>();
        // An empty sprite array rather than null, so the effect has no frames to step through.
        coinFX.animatedSprites = new Sprite[0];

        // The post-game stats screen.
        var screen = RunPostGameScreen;
        // Kept in the static field so that MainOnline can reach this screen later.
        var s = PostGameScreen = screen.AddComponent<PostGameStatsScreen>();
        u.postGameGO = screen;
        s.distanceRun = Build.Text(screen, "Distance");
        s.coinsEarned = Build.Text(screen, "Coins");
        s.mansBuckedCountText = Build.Text(screen, "Bucked");
        s.maxCombo = Build.Text(screen, "Combo");
        var score = Build.Obj("Score", screen);
        Build.Text(score, "YOURSCORE", "YOUR SCORE");
        s.largeUserScore = Build.Text(score, "ScoreLarge");
        s.totalScoreCurrent = Build.Text(screen, "ScoreCounter");
        s.highscoreSmall = Build.Text(screen, "HighScoreLabel", "HIGH SCORE");
        s.totalScoreHigh = Build.Text(screen, "HighScore");
        s.highscoreText = Build.Text(screen, "NewHighScoreValue");
        s.currentLevelText = Build.Text(screen, "Level");
        s.xpText = Build.Text(screen, "XP");
        s.blackBarShopText = Build.Text(screen, "Bank");
        s.globalPosition = Build.Text(screen, "GlobalPosition");
        // Each "new best" flag is a Text that starts hidden.
        s.newHighScore = PostGameFlag(screen, "NewHighScore", "NEW HIGH SCORE");
        s.comboHigh = PostGameFlag(screen, "NewBestCombo", "NEW BEST");
        s.buckedHigh = PostGameFlag(screen, "NewBestBucked", "NEW BEST");
        s.travelledHigh = PostGameFlag(screen, "NewBestDistance", "NEW BEST");
        s.coinsHigh = PostGameFlag(screen, "NewBestCoins", "NEW BEST");
        s.scoreGraphic = Build.Child<Image>(screen, "Rating");
        s.spriteParent = Build.Obj("BuckedPeople", screen);
        // One bucked-person prefab for each TypesOfMans name, named "Bucked " plus that name, with
        // its Image starting disabled.
        s.sprites = Enum.GetNames(typeof(TypeOfMans.TypesOfMans)).Select(n => Build.Prefab("Bucked " + n, typeof(Canvas), typeof(Image))).ToArray();
        foreach (var p in s.sprites) p.GetComponent<Image>().enabled = false;
        s.doubleCoinsButton = PostGameButton(screen, "DoubleCoins", "DOUBLE COINS", s.DoubleCoinsForAdWatched).GetComponent<Button>();
        // No handler is added here because the click is null; MainOnline adds RemoveAds to this
        // button.
        s.removeAdsButton = PostGameButton(screen, "RemoveAds", "REMOVE ADS", null);
        PostGameButton(screen, "Retry", "RETRY", s.Retry);
        PostGameButton(screen, "Home", "HOME", s.Home);
        PostGameButton(screen, "Shop", "SHOP", s.Shop);
        PostGameButton(screen, "Leaderboard", "LEADERBOARD", s.Leaderboard);

        // The game over activates References.UI: the unlock windows come first, then they open the stats screen
        // (postGameGO), which the code finds by name beside References.UI.
        PostGameUnlocks = unlocks;
        // Stays inactive until the game over activates the References component's _UI, which is
        // this object.
        unlocks.SetActive(false);
        RunLogic.GetComponent<References>()._UI = unlocks;
        // The characters' unlock rules the checker reads, and the models its window shows.
        Build.Obj("InitialiseAllCharacters", (Transform)null, typeof(InitialiseAllCharacters));
        // Every GalleryUnlockedItems object, inactive ones included, but not assets, that has no
        // gallery characters gets 42 empty prefabs, GalleryCharacter0 to GalleryCharacter41;
        // objects that already have them are left as they are.
        foreach (var g in Resources.FindObjectsOfTypeAll<GalleryUnlockedItems>().Where(g => !g.gameObject.IsAsset && (g.galleryCharacters == null || g.galleryCharacters.Length == 0)))
            g.galleryCharacters = Build.Many(42, i => Build.Prefab("GalleryCharacter" + i));
    }

    /// <summary>
    /// Unlike SocialButton, this adds no Image, and a null click leaves the button with no
    /// listener.
    /// </summary>
    static GameObject PostGameButton(GameObject parent, string name, string label, Action click)
    {
        var b = Build.Obj(name, parent, typeof(Button));
        Build.Text(b, "Label", label);
        if (click != null) b.GetComponent<Button>().onClick.AddListener(() => click());
        return b;
    }

    /// <summary>
    /// A labelled Text that starts inactive, returned as its GameObject so that the stats screen
    /// can switch it on.
    /// </summary>
    static GameObject PostGameFlag(GameObject parent, string name, string label)
    {
        var f = Build.Text(parent, name, label).gameObject;
        f.SetActive(false);
        return f;
    }
}
