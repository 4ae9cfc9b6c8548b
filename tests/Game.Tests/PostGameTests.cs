// The end of a run: challenges, unlocks, the post-game stats screen, its buttons, and the ads.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class PostGameTests
{
    /// <summary>
    /// Shorthand for the game's single EncryptionTelsavan instance, through which every encrypted
    /// save value here is read or written.
    /// </summary>
    static EncryptionTelsavan Save { get { return EncryptionTelsavan._thisEncryption; } }
    /// <summary>
    /// Coins banked across all runs, read from the split store.
    /// </summary>
    static int Bank { get { return Save.FetchTheValue("totalCoinsEarned", false); } }
    /// <summary>
    /// The name of the one ButtonEnums at currentPosition 5, the centre of the menu. Single throws
    /// if none or several sit there, which fails the test.
    /// </summary>
    static string Centre { get { return UnityEngine.Object.FindObjectsOfType<ButtonEnums>().Single(b => b.currentPosition == 5).name; } }
    /// <summary>
    /// XP that fills a level is (level + 20)³. For example, Need(0) = 20³ = 8,000 and Need(7) = 27³
    /// = 19,683.
    /// </summary>
    static int Need(int level) { return (level + 20) * (level + 20) * (level + 20); }

    /// A run from the menu (tutorial off; practice, or PLAY), with what earlier play left in the save set before it.
    static void Run(Action saved = null, bool play = false)
    {
        Harness.Boot();
        Harness.Do("slide Tutorial 0");
        // saved runs after the boot and the tutorial slider but before the run starts, so its
        // values are in the save when the run reads them.
        saved?.Invoke();
        // Practice mode gets 4 s to be under way; PlayHard starts the normal run from the menu
        // instead.
        if (play) Harness.PlayHard(); else Harness.Do("call Menu.BeingPractiseMode", "wait 4");
    }

    /// The next forced video is still a few runs away.
    static void NoForcedVideo() { Save.EncryptThisDataIntLOWENCRYPTION(AdHandler.nextVideoAdPlayerPref, 3); }

    /// The run ends as a crate hitting the unprotected goat ends it.
    static void GameOver(float wait) { Harness.Do("call CarHandler.GameOver", "wait " + wait); }

    /// Runs on until the condition holds, keeping to the roadside where no crate flies; or, with the crates stopped,
    /// steering onto the next coin or person ahead.
    static void Play(Func<bool> until, float seconds, bool coins = false)
    {
        // goat and crates are looked up once; the loop then moves the same goat every frame.
        var goat = References.goat.transform;
        var crates = References.gameLogic.GetComponent<ObstacleSpawner>();
        // until is checked before every frame, and the loop also ends once the given seconds of
        // real time pass. Engine.Step advances one frame, so the goat is repositioned each frame.
        for (float end = Time.realtimeSinceStartup + seconds; !until() && Time.realtimeSinceStartup < end; Engine.Step())
        {
            // 10 is the x used when not steering for coins.
            float x = 10f;
            if (coins)
            {
                // Spawning is stopped once. Crates already out are despawned to the pool every
                // frame, so none can end the run.
                if (crates.enabled) crates.GameOverStopSpawningCrates();
                foreach (var c in UnityEngine.Object.FindObjectsOfType<ObstacleAI>()) EZ_Pooling.EZ_PoolManager.Despawn(c.transform);
                // The target is the nearest coin or living person whose z is ahead of the goat or
                // less than 1 behind it, so one being passed is still aimed at; people in the DEAD
                // state are skipped.
                var next = UnityEngine.Object.FindObjectsOfType<CoinAI>().Select(c => c.transform)
                    .Concat(UnityEngine.Object.FindObjectsOfType<MandemsAI>().Where(m => m.mandemsState != MandemsAI.MandemsState.DEAD).Select(m => m.transform))
                    .Where(t => t.position.z > goat.position.z - 1).OrderBy(t => t.position.z).FirstOrDefault();
                // With nothing ahead, the goat goes to x = 0.
                x = next != null ? next.position.x : 0f;
            }
            goat.position = new Vector3(x, goat.position.y, goat.position.z);
            // Zeroing the velocity each frame stops physics from carrying the goat off the set x.
            References.goatRigidbody.velocity = Vector3.zero;
        }
    }

    /// <summary>
    /// Fails on "Exception" anywhere in the log, including exceptions that were logged and then
    /// caught.
    /// </summary>
    static void NoExceptions() { Assert.DoesNotContain("Exception", Harness.Log.ToString()); }

    [Fact]
    public void J35_Challenges_MetChallengeCompletes_WindowPaysPrize_NextComesUp()
    {
        // Challenges 1 and 2 done: the third is "Run 300m" for 75 coins.
        Run(() => { NoForcedVideo(); PlayerPrefs.SetInt("ChallengeLevel", 1); Save.EncryptThisDataIntLOWENCRYPTION("ChallengeLevel", 2); }, play: true);
        Harness.Do("wait 2");
        Assert.Contains("ChallengeText: Run 300m", Harness.Screen());
        // Runs up to 55 s until the challenge distance reaches 300 m.
        Play(() => References.ScoreTrackerUI.ChallengesDistance() >= 300, 55);
        Harness.Do("wait 1");
        // Meeting the goal during the run moves ChallengeLevel from 2 to 3.
        Assert.Equal(3, Save.FetchValueLowEncryption("ChallengeLevel"));
        int bank = Bank;
        GameOver(2);
        int coins = UICurryGoat.coinsCollected;
        // While the unlocked-challenge window is up, the post-game button reads COLLECT instead of
        // RETRY.
        Assert.Contains("Label: COLLECT", Harness.Screen());
        Assert.DoesNotContain("Label: RETRY", Harness.Screen());
        Harness.Do("call PostGameUnlockChecker.CloseUnlockedChallengeWindow", "wait 0.2");
        Assert.Contains("BonusCoins: +75 coins", Harness.Screen());
        Harness.Do("wait 6");
        // With, say, 40 run coins the screen ends at 115, and the bank grows by the same 115.
        Assert.Contains("Coins: " + (coins + 75), Harness.Screen());
        Assert.Equal(bank + coins + 75, Bank);

        // Retry starts a new run that shows the next challenge.
        Harness.Do("call PostGameStatsScreen.Retry", "wait 5");
        Assert.Contains("ChallengeText: Buck 30 People", Harness.Screen());
        Assert.Contains("ChallengeNumber: 4", Harness.Screen());

        // The thirtieth done: the table goes on with the thirty-first.
        Save.EncryptThisDataIntLOWENCRYPTION("ChallengeLevel", 30);
        // Ending the current run lets Retry start one that reads the new level.
        GameOver(3);
        Harness.Do("call PostGameStatsScreen.Retry", "wait 5");
        Assert.Contains("ChallengeText: Run 1150m", Harness.Screen());
        Assert.Contains("ChallengeNumber: 31", Harness.Screen());
        NoExceptions();
    }

    [Fact]
    public void J36_Unlocks_CharacterByLevelAreaByDistance_OneWindowEach_BonusCoinsPaid()
    {
        // Five points short of level 8 (W Yardie unlocks there), five metres short of 1,000 in all (Wilderness).
        Run(() => { NoForcedVideo(); Save.EncryptThisDataIntLOWENCRYPTION("CurrentLevel", 7); Save.EncryptThisDataIntLOWENCRYPTION("XP", Need(7) - 5); PlayerPrefs.SetInt("totalMetresRun", 995); });
        // Need(7) - 5 = 19,678 XP, so a run scoring at least 5 reaches level 8, and 995 plus at
        // least 5 metres passes 1,000.
        Harness.Do("wait 1");
        int bank = Bank;
        GameOver(2);
        int coins = UICurryGoat.coinsCollected;
        var screen = Harness.Screen();
        // CharNames(7) gives the name expected for the character unlocked at level 8.
        Assert.Contains("UnlockedName: " + new MansCharacterDetails().CharNames(7), screen);
        Assert.Contains("UnlockedFor: Reach level 8", screen);
        // Each window pays its bonus when closed. The character pays 25, and the area's window
        // follows within 0.5 s.
        Harness.Do("call PostGameUnlockChecker.CloseUnlockedCharacterWindow", "wait 0.2");
        Assert.Contains("BonusCoins: +25 coins", Harness.Screen());
        Harness.Do("wait 0.5");
        screen = Harness.Screen();
        Assert.Contains("UnlockedName: Wilderness", screen);
        Assert.Contains("UnlockedFor: Run a total distance of 1000 metres", screen);
        Assert.Contains("UnlockedCount: 5 of 18", screen);
        Harness.Do("call PostGameUnlockChecker.CloseUnlockedCharacterWindow", "wait 0.2");
        Assert.Contains("BonusCoins: +100 coins", Harness.Screen());
        Harness.Do("wait 6");
        // 25 + 100 = 125 coins come on top of the run's coins, both on screen and in the bank.
        Assert.Contains("Coins: " + (coins + 125), Harness.Screen());
        Assert.Contains("Level: Level 8", Harness.Screen());
        Assert.Equal(bank + coins + 125, Bank);
        // Both unlocks are stored as 72 in the low-encryption store.
        Assert.Equal(72, Save.FetchValueLowEncryption("CharUnlocked7"));
        Assert.Equal(72, Save.FetchValueLowEncryption("AreaUnlocked4"));
        NoExceptions();
    }

    [Fact]
    public void J37_PostGameStats_ShowsTheRun_SavesHighScoreLifetimeStatsAndTip_MenuShowsHighScore()
    {
        // The ninth run since the last tip: the shop tip is due.
        Run(() => { NoForcedVideo(); PlayerPrefs.SetInt("TutorialTipCounter", 8); });
        // Coin mode runs until at least one coin and a combo above 1, up to 20 s.
        Play(() => UICurryGoat.coinsCollected > 0 && UICurryGoat.highestComboCount > 1, 20, true);
        GameOver(6);
        string distance = UICurryGoat.FinalDistance(), score = UICurryGoat.FinalScore();
        int coins = UICurryGoat.coinsCollected, bucked = MansSpawner._thisMansSpawner.TotalPeopleHit();
        var screen = Harness.Screen();
        Assert.Contains("Distance: " + distance + "m", screen);
        Assert.Contains("Coins: " + coins, screen);
        // On a fresh save the bank holds only this run's coins.
        Assert.Contains("Bank: $" + coins, screen);
        Assert.Contains("Bucked: " + bucked, screen);
        Assert.Contains("Combo: x" + UICurryGoat.highestComboCount, screen);
        // "###,###" groups thousands, e.g. 12345 gives "12,345".
        Assert.Contains("ScoreLarge: " + int.Parse(score).ToString("###,###"), screen);
        // The 8,000 target equals Need(0).
        Assert.Contains("XP: " + int.Parse(score).ToString("###,###") + "  /  8,000", screen);
        Assert.Contains("HighScoreLabel: OLD HIGH SCORE", screen);
        Assert.Contains("NewBestDistance: NEW BEST", screen);
        Assert.Contains("100", Harness.Live<PostGameStatsScreen>().scoreGraphic.sprite.name);
        Assert.Contains("[MessageBox] ShopTip", screen);

        // On a fresh save the run's score becomes both the high score and the whole XP, and the
        // lifetime metres equal this run's distance.
        Assert.Equal(int.Parse(score), Save.FetchTheValue("HighScoreHard", false));
        Assert.Equal(int.Parse(score), Save.FetchValueLowEncryption("XP"));
        Assert.Equal(coins, Bank);
        Assert.Equal(int.Parse(distance), PlayerPrefs.GetInt("totalMetresRun"));
        Assert.Equal(bucked, PlayerPrefs.GetInt("bestSingleTotalPeopleBucked"));
        // Showing the tip resets the counter to 0.
        Assert.Equal(0, PlayerPrefs.GetInt("TutorialTipCounter"));

        Harness.Do("call PostGameStatsScreen.Home", "wait 1");
        // Back on the menu, the new high score is shown in the same grouping.
        Assert.Contains("highscoreText: " + int.Parse(score).ToString("###,###"), Harness.Screen());
        NoExceptions();
    }

    [Fact]
    public void J38_PostGameButtons_RetryHomeShopLeaderboardRemoveAds_EachReachesItsPlace()
    {
        Run();
        GameOver(3);
        Harness.Do("call PostGameStatsScreen.Retry", "wait 3");
        Assert.Equal("Main", Application.loadedLevelName);
        Assert.DoesNotContain("Label: RETRY", Harness.Screen());
        // Retry restarts in normal mode, not practice.
        Assert.False(UICurryGoat.gameOver);
        Assert.Equal(ENUMS.GAME_MODE.NORMAL, Menu.gameMode);

        GameOver(3);
        Harness.Do("call PostGameStatsScreen.Home", "wait 1");
        Assert.Equal("Title", Application.loadedLevelName);
        Assert.Equal("Home", Centre);
        Assert.Equal("HOME", Harness.Front);

        // Each button is tried after a fresh run started from Title. place is the expected name of
        // the centre button, and Harness.Front is expected to be that name in upper case.
        foreach (var (button, place) in new[] { ("PostGameStatsScreen.Shop", "Shop"), ("PostGameStatsScreen.Leaderboard", "Social"), ("SocialMenuButtons_Ingame.RemoveAds", "Shop") })
        {
            Harness.PlayHard();
            GameOver(3);
            Harness.Do("call " + button, "wait 2.5");
            Assert.Equal("Title", Application.loadedLevelName);
            Assert.Equal(place, Centre);
            Assert.Equal(place.ToUpperInvariant(), Harness.Front);
        }
        // The last button, RemoveAds, ends on the shop, where "Remove Ads" is shown.
        Assert.Contains("Remove Ads", Harness.Screen());
        NoExceptions();
    }

    [Fact]
    public void J39_Ads_BannerInTheRun_ForcedVideoEveryFewRuns_DoubleCoinsVideo_RemoveAdsStopsTheForcedOnes()
    {
        // The first run: the banner shows in the run, and the forced video is due at its end; it doubles the run's coins.
        Run(play: true);
        Assert.True(HZBannerAd.IsShown);
        Play(() => UICurryGoat.coinsCollected > 0, 15, true);
        int coins = UICurryGoat.coinsCollected;
        GameOver(6);
        Assert.Contains("Heyzap incentivized ad: show", Harness.Log.ToString());
        Assert.False(HZBannerAd.IsShown);
        // The forced video doubles the run's coins on screen and in the bank.
        Assert.Contains("Coins: " + 2 * coins, Harness.Screen());
        Assert.Equal(2 * coins, Bank);
        // After a forced video, the next one is set 3 or 4 runs ahead.
        Assert.InRange(Save.FetchValueLowEncryption(AdHandler.nextVideoAdPlayerPref), 3, 4);

        // The next run forces none; the double-coins button plays one and doubles the coins.
        Harness.Do("call PostGameStatsScreen.Retry", "wait 3");
        // Clearing the log limits the ad checks below to this run.
        Harness.Log.Clear();
        Play(() => UICurryGoat.coinsCollected > 0, 15, true);
        int bank = Bank;
        GameOver(6);
        coins = UICurryGoat.coinsCollected;
        Assert.DoesNotContain("incentivized ad: show", Harness.Log.ToString());
        // The button plays the video at once and doubles the run's coins.
        Harness.Do("call PostGameStatsScreen.DoubleCoinsForAdWatched");
        Assert.Contains("incentivized ad: show", Harness.Log.ToString());
        Assert.Contains("Coins: " + 2 * coins, Harness.Screen());
        Assert.Equal(bank + 2 * coins, Bank);
        Harness.Do("wait 6");
        // After 6 s the button is disabled and the bank is unchanged, so the doubling is paid only
        // once.
        Assert.False(Harness.Live<PostGameStatsScreen>().doubleCoinsButton.interactable);
        Assert.Equal(bank + 2 * coins, Bank);

        // Ads removed (the flag a remove-ads purchase sets) with a video due: none is forced, the remove-ads button goes.
        GameStatsOverall.DebugReklar(true);
        // 0 makes a video due at once, so only the ads flag can hold it back.
        Save.EncryptThisDataIntLOWENCRYPTION(AdHandler.nextVideoAdPlayerPref, 0);
        Harness.Do("call PostGameStatsScreen.Retry", "wait 3");
        Harness.Log.Clear();
        GameOver(3);
        Assert.DoesNotContain("incentivized ad: show", Harness.Log.ToString());
        // With no forced video, the post-game screen shows RETRY directly and drops the remove-ads
        // button.
        Assert.Contains("Label: RETRY", Harness.Screen());
        Assert.DoesNotContain("Label: REMOVE ADS", Harness.Screen());
        NoExceptions();
    }

    [Fact]
    public void Level_ARunFillingTheLevelExactly_LevelsUp_UnlocksThatLevelsCharacter_AndTheScreenShowsIt()
    {
        Run(() => { NoForcedVideo(); Save.EncryptThisDataIntLOWENCRYPTION("CurrentLevel", 7); });
        // GameOver comes first so FinalScore is fixed. XP is set during the wait below, before the
        // screen adds the run.
        Harness.Do("wait 1", "call CarHandler.GameOver");
        // Example: a final score of 1,200 sets XP to 19,683 - 1,200 = 18,483, so adding the score
        // fills level 7 exactly.
        Save.EncryptThisDataIntLOWENCRYPTION("XP", Need(7) - int.Parse(UICurryGoat.FinalScore()));
        Harness.Do("wait 2");
        Assert.Contains("UnlockedFor: Reach level 8", Harness.Screen());
        Harness.Do("call PostGameUnlockChecker.CloseUnlockedCharacterWindow", "wait 6");
        Assert.Contains("Level: Level 8", Harness.Screen());
        Assert.Equal(8, Save.FetchValueLowEncryption("CurrentLevel"));
        // Reaching the need exactly leaves 0 XP carried into level 8.
        Assert.Equal(0, Save.FetchValueLowEncryption("XP"));
    }
}
