// The run ("Main"): practice start, run start, story and tutorial, steering, running, coins, power-ups, crates and game
// over, and the run's extras.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives a booted game through practice and hard-mode runs, frame by frame, and checks what each
/// run shows on screen and leaves in shared game state. Practice or Harness.Boot starts every test.
/// Until then advances Engine.Step until a condition holds or a wall-clock budget runs out. Meet,
/// SteerInto and CrateHit move the goat sideways into line with a pooled object coming down the
/// road, so hits happen without simulated input. NoCrates stops crate spawning and despawns live
/// crates for tests that need the goat alive. The helpers read static singletons such as References
/// and UICurryGoat, so they only work after a run's scene is loaded.
/// </summary>
public class RunTests
{
    /// A practice run from the menu (tutorial setting off unless asked), with an outfit/horn chosen before it as the shop
    /// saves them.
    static void Practice(bool tutorial = false, int garm = 0, int horn = 0, SaveAndLoadItemsChosen.GARM_EFFECT effect = 0, Action saved = null)
    {
        // Boot runs first, so the settings written below go into the game it starts, before the
        // menu's practice call reads them.
        Harness.Boot();
        GameStartIntro.AnimRange_Start = 0; // as in a fresh program (a tutorial's restart raises it)
        // With tutorial false, the menu slider turns the tutorial off so BeingPractiseMode starts
        // a plain run. Otherwise the slider is left as booted.
        if (!tutorial) Harness.Do("slide Tutorial 0");
        SaveAndLoadItemsChosen.GarmChosen = garm;
        SaveAndLoadItemsChosen.HornChosen = horn;
        // The outfit effect is applied after the outfit index, the way the shop saves the pair.
        // The default effect 0 is the enum's zero value.
        SaveAndLoadItemsChosen.Garm_Effect(effect);
        // The callback runs after the outfit and horn are set but before the run starts, so the
        // run reads any save data it writes.
        saved?.Invoke();
        // The four-second wait lets the Main scene load and the start intro begin before the test
        // continues.
        Harness.Do("call Menu.BeingPractiseMode", "wait 4");
    }

    static Transform Goat { get { return References.goat.transform; } }
    /// <summary>
    /// The lookup searches the siblings under the UI root's parent. A name that is not found gives
    /// a null Transform, so reading .gameObject throws.
    /// </summary>
    static GameObject Ui(string name) { return References.UI.transform.parent.Find(name).gameObject; }

    /// Runs frames until the condition holds (for at most the given seconds of play).
    static bool Until(Func<bool> condition, float seconds)
    {
        // The deadline uses real time, so a lowered Time.timeScale does not stretch the budget.
        // The condition is checked before every step, and no step runs once it holds.
        for (float end = Time.realtimeSinceStartup + seconds; !condition() && Time.realtimeSinceStartup < end;) Engine.Step();
        // The condition is evaluated once more after the loop, so a timeout returns false even if
        // the last step made it true just in time.
        return condition();
    }

    /// Puts the goat in the path of the first thing ahead of it of that kind (its x), as steering there would.
    static T Meet<T>(float seconds, float offset = 0) where T : Component
    {
        T ahead = null;
        // Only objects more than 40 units ahead count, which leaves time to steer. FirstOrDefault
        // takes the first one FindObjectsOfType returns, not the nearest. The lambda stores the
        // match in ahead for use after Until.
        Assert.True(Until(() => (ahead = UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.transform.position.z > 40)) != null, seconds));
        // The offset shifts the goat from the object's x. For example, Meet<MagnamAI>(15, -3) sets
        // the goat 3 units to its left.
        SteerInto(ahead.transform, offset);
        return ahead;
    }

    /// Sets the goat, at rest, in the path of that object (its x).
    static void SteerInto(Transform ahead, float offset = 0)
    {
        // Zeroing the velocity stops the rigidbody from drifting away from the chosen x on the
        // next step.
        References.goatRigidbody.velocity = Vector3.zero;
        // Only x changes. Objects move toward the goat along z, so matching x puts the goat in
        // their path.
        Goat.position = new Vector3(ahead.position.x + offset, Goat.position.y, Goat.position.z);
    }

    /// A run the crates leave alone (they stop as at game over), for jobs that need the goat alive a while.
    static void NoCrates()
    {
        var crates = References.gameLogic.GetComponent<ObstacleSpawner>();
        // Stopping waits until the spawner has been enabled after the intro. The extra step lets
        // it run one frame before GameOverStopSpawningCrates is called.
        Assert.True(Until(() => crates.enabled, 4));
        Engine.Step();
        crates.GameOverStopSpawningCrates();
        // Crates already on the road are returned to the pool, so none can still reach the goat.
        foreach (var c in UnityEngine.Object.FindObjectsOfType<ObstacleAI>()) EZ_Pooling.EZ_PoolManager.Despawn(c.transform);
    }

    /// <summary>
    /// Any logged line containing "Exception" fails the test. This catches errors the game logged
    /// without throwing into the test.
    /// </summary>
    static void NoExceptions() { Assert.DoesNotContain("Exception", Harness.Log.ToString()); }

    [Fact]
    public void J4_PracticeGame_MainInNormalMode_RunScores()
    {
        Practice();
        Assert.Equal("Main", Engine.LoadedScenes[0]);
        Assert.Equal(ENUMS.GAME_MODE.NORMAL, Menu.gameMode);
        Assert.Equal(2, SaveLoadedLevel.GetCurrentScene());
        Harness.Do("wait 2");
        // The screen dump repeats the "Score: " label. The first digit must be 1 to 9, so the
        // score has risen above zero after two seconds of running.
        Assert.Matches(@"Score: Score: [1-9]", Harness.Screen());
        NoExceptions();
    }

    [Fact]
    public void J26_RunStart_IntroThenSpawnersChallengeAreasAndOutfitMusic()
    {
        Practice(garm: 7);
        var logic = References.gameLogic;
        Assert.Equal("SOUPA", Harness.Live<SoundHandler>().musicAudioSource.clip.name);
        // The crate spawner is still off during the start intro. The next assertions check that it
        // and the other spawners are on 2.1 seconds later.
        Assert.False(logic.GetComponent<ObstacleSpawner>().enabled);
        Harness.Do("wait 2.1");
        Assert.Contains("ChallengeText: Score 5,000 Points", Harness.Screen());
        Assert.True(logic.GetComponent<ObstacleSpawner>().enabled && logic.GetComponent<Coins>().enabled && logic.GetComponent<MansSpawner>().enabled && logic.GetComponent<MagnetSpawner>().enabled);
        var unlocked = GalleryUnlockedItems._thisGalleryUnlockedItems.FetchListOfUnlockedAreas();
        var areas = AreaSpawner.instance.pooledAreas;
        // Each pooled area name ends in a one-based index, checked against the unlocked list at
        // index minus one. For example, "Optimised Area 3" needs unlocked[2] to be true.
        Assert.True(areas.All(a => a != null && unlocked[int.Parse(a.name.Substring("Optimised Area ".Length)) - 1]));
        Assert.Equal(2, areas.Count(a => a.activeSelf));
        Harness.Do("wait 1");
        Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<ObstacleAI>());
        NoExceptions();
    }

    [Fact]
    public void J28_Steering_TouchHalvesAndKeysMoveTheGoatSideways()
    {
        Practice();
        // Each input is paired with the sign of the x change it should cause. Multiplying by that
        // sign lets one comparison cover both directions.
        foreach (var (move, dir) in new[] { ("touch right", 1), ("touch left", -1), ("key D", 1), ("key A", -1) })
        {
            Harness.Do("wait 0.5");
            float x = Goat.position.x;
            Harness.Do(move + " 0.4");
            // The goat must move more than one unit the expected way during the 0.4-second input.
            // The move text is the failure message.
            Assert.True((Goat.position.x - x) * dir > 1, move);
        }
    }

    [Fact]
    public void J29_Running_ScoreAndDistanceGrow_AreasScrollRecycleAndSetSpawnRates()
    {
        Practice();
        // The area the goat starts in is the only active one behind z 0. Single fails if there is
        // none or more than one.
        var first = AreaSpawner.instance.pooledAreas.Single(a => a.activeSelf && a.transform.position.z < 0);
        float z = first.transform.position.z, distance = float.Parse(UICurryGoat.FinalDistance());
        Harness.Do("wait 1");
        Assert.True(first.transform.position.z < z - 20, "the area scrolls towards the goat");
        Assert.True(float.Parse(UICurryGoat.FinalDistance()) > distance + 5);
        // Crates are removed so the goat survives until the first area has passed behind it.
        NoCrates();
        Assert.True(Until(() => !first.activeSelf, 6), "the area run through is recycled");
        var active = AreaSpawner.instance.pooledAreas.Where(a => a.activeSelf).OrderBy(a => a.transform.position.z).ToArray();
        Assert.Equal(2, active.Length);
        // The two active areas sit 200 units apart along z, with one unit of tolerance either way.
        Assert.InRange(active[1].transform.position.z - active[0].transform.position.z, 199, 201);
        int area = int.Parse(active[1].name.Substring("Optimised Area ".Length));
        // The coin timer is a private field, so it is read from the Coins singleton by reflection.
        var coinTimer = (Vector2)typeof(Coins).GetField("timerCoin", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Coins._thisCoins);
        // An odd-numbered area expects a coin timer of (1.25, 2.5), and an even one expects (1,
        // 2). For example, "Optimised Area 4" gives 4 % 2 == 0, so (1, 2).
        Assert.Equal(area % 2 == 1 ? new Vector2(1.25f, 2.5f) : new Vector2(1f, 2f), coinTimer);
        Assert.Matches(@"Score: Score: \d\d", Harness.Screen());
        NoExceptions();
    }

    [Fact]
    public void J31_Coins_SpawnTouchCountsMagnetPulls()
    {
        Practice();
        NoCrates();
        var coin = Meet<CoinAI>(4);
        // A coin is collected when it goes inactive after the goat is steered into line with it.
        Assert.True(Until(() => !coin.gameObject.activeSelf, 4), "the coin touched is collected");
        Assert.Equal("1", UICurryGoat.FinalCoins());

        // The 15-second search allows for power-ups appearing less often than coins. The goat is
        // set 3 units left of the power-up's x.
        var power = Meet<MagnamAI>(15, -3);
        Assert.True(Until(() => !power.gameObject.activeSelf, 4));
        Assert.True(Ui("MagnetUI").activeSelf && References.goat.transform.Find("GoatMagnet").gameObject.activeSelf);
        int before = UICurryGoat.coinsCollected;
        // A coin counts as pulled once its thisAreaMovement component is disabled.
        Assert.True(Until(() => UnityEngine.Object.FindObjectsOfType<CoinAI>().Any(c => !c.thisAreaMovement.enabled), 4), "a coin in the field is pulled");
        Assert.True(Until(() => UICurryGoat.coinsCollected > before, 2));

        // The run's coins go to the bank and its score to experience once the run ends and the post-game screen opens.
        int bank = GameStatsOverall._thisGameStats.SpoolReturnType;
        // NoCrates stopped the spawner earlier, so spawning restarts to give CrateHit a crate to
        // run into.
        References.gameLogic.GetComponent<ObstacleSpawner>().RestartSpawningCrates();
        CrateHit();
        Harness.Do("wait 5");
        // The bank after game over equals the bank before plus this run's coins. For example, 100
        // banked and 3 collected gives 103.
        Assert.Equal(bank + UICurryGoat.coinsCollected, GameStatsOverall._thisGameStats.SpoolReturnType);
        Assert.Contains("Coins: " + UICurryGoat.coinsCollected, Harness.Screen());
        Assert.Equal(int.Parse(UICurryGoat.FinalScore()), XP._thisXP._XP);
        NoExceptions();
    }

    [Fact]
    public void J32_PowerUps_MagnetMagicHayAndSuperDrinkLastTheirUpgradedDurations()
    {
        // Shop levels 5, 2 and 1 as the shop saves them; the herb outfit adds two seconds to the hay, magnet and drink
        // outfit bonuses one and two.
        Practice(effect: SaveAndLoadItemsChosen.GARM_EFFECT.HERB_2, saved: () =>
        {
            var save = EncryptionTelsavan._thisEncryption;
            save.EncryptTheValueFloatLOWENCRYPTION("MagnetTimer", 9f);
            save.EncryptTheValueFloatLOWENCRYPTION("MagicTimer", 6f);
            save.EncryptTheValueFloatLOWENCRYPTION("MagnamTimer", 5f);
            save.EncryptThisDataIntLOWENCRYPTION("MagnamBonus", 2);
            save.EncryptThisDataIntLOWENCRYPTION("MagnetBonus", 1);
        });
        // All three power-ups start in the same frame, so each one's end can be timed from the
        // single start time below.
        Harness.Do("call MagnetSpawner.ActivateMagnetCo", "call MagnetSpawner.ActivateMagicHayCo", "call UICurryGoat.MagnamSuperEngage");
        // Time.time is scaled game time, so the windows below are measured in game time even while
        // the magic hay has lowered Time.timeScale.
        float start = Time.time;
        // The player keeps clear of further power-ups coming down the road.
        bool Until(Func<bool> done, float seconds) => RunTests.Until(() =>
        {
            // Any power-up within 20 units moves the goat to 6 units from it, on the side nearer x
            // 0. Its y and z are reset to zero.
            foreach (var p in UnityEngine.Object.FindObjectsOfType<MagnamAI>().Where(p => p.transform.position.z < 20))
                Goat.position = new Vector3(p.transform.position.x > 0 ? p.transform.position.x - 6 : p.transform.position.x + 6, 0, 0);
            return done();
        }, seconds);
        Assert.True(Ui("MagnetUI").activeSelf && Ui("MagicHayUI").activeSelf && Ui("RampageUI").activeSelf && MagnetSpawner.magnamSuperActive);
        // During the rampage the road speed is exactly 1.3 times OriginalSpeed, compared as
        // floats.
        Assert.Equal(AreaMovement.OriginalSpeed * 1.3f, AreaMovement.speed);
        Assert.True(Until(() => Time.timeScale < 0.6f, 2), "magic hay slows time");
        Assert.True(Until(() => !Ui("MagicHayUI").activeSelf, 8));
        Assert.InRange(Time.time - start, 3.8f, 4.2f);
        Assert.True(Until(() => !MagnetSpawner.magnamSuperActive, 8), "the drink's rampage ends (then its glow fades a second)");
        Assert.InRange(Time.time - start, 7.8f, 8.2f);
        // Once the rampage ends, the time scale is back to 1, so the hay's slowdown has ended too.
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Until(() => !Ui("MagnetUI").activeSelf, 4));
        Assert.InRange(Time.time - start, 9.8f, 10.2f);
        NoExceptions();
    }

    [Fact]
    public void J32_TheSuperMeterFillsToFullAndFromEmptyAgainOnceTheRampageIsUsed()
    {
        Practice();
        // No power-up is dropped in the goat's way while the meter is watched.
        References.gameLogic.GetComponent<MagnetSpawner>().StopAllCoroutines();
        foreach (var p in UnityEngine.Object.FindObjectsOfType<MagnamAI>()) EZ_Pooling.EZ_PoolManager.Despawn(p.transform);
        var bar = References.gameLogic.GetComponent<UICurryGoat>().powerFG;
        Harness.Do("call UICurryGoat.MagnamSuperEngage");
        Assert.True(Until(() => !MagnetSpawner.magnamSuperActive, 8), "a first drink's rampage empties the meter");
        // Six fill calls followed by two seconds of waiting are enough to bring the meter to full.
        for (int i = 0; i < 6; i++) Harness.Do("call UICurryGoat.StartCoroutineRampFillBottle");
        Harness.Do("wait 2");
        Assert.Equal(1f, bar.fillAmount);
        Harness.Do("call UICurryGoat.StartCoroutineRampFillBottle", "call UICurryGoat.MagnamSuperEngage");
        Assert.True(Until(() => !MagnetSpawner.magnamSuperActive, 8));
        Harness.Do("call UICurryGoat.StartCoroutineRampFillBottle", "wait 1");
        // One fill after the full meter was spent reads 0.25 to two decimals, so the meter fills
        // from empty again.
        Assert.Equal(0.25f, bar.fillAmount, 2);
        NoExceptions();
    }

    /// Steers into the nearest crate ahead, once no other is about to pass the goat, and waits for the hit.
    static void CrateHit()
    {
        ObstacleAI crate = null;
        Assert.True(Until(() =>
        {
            // The crates not yet behind the goat (z above -3) are sorted nearest first.
            var ahead = UnityEngine.Object.FindObjectsOfType<ObstacleAI>().Where(c => c.transform.position.z > -3).OrderBy(c => c.transform.position.z).ToArray();
            // The target is the first crate more than 20 units out, which leaves time to steer.
            crate = ahead.FirstOrDefault(c => c.transform.position.z > 20);
            // The search waits until that target is also the nearest crate, so no closer crate can
            // hit first. ahead[0] is only read when crate is non-null, which means ahead is not
            // empty.
            return crate != null && crate == ahead[0];
        }, 4));
        SteerInto(crate.transform);
        // Once the crate is behind z -3 it has met the goat, whether or not it hit.
        Assert.True(Until(() => crate.transform.position.z < -3, 3));
    }

    [Fact]
    public void J33_Crates_RateByMode_AHitSpendsAProtectionOrEndsTheRun()
    {
        // Battery saver off: the run at 60 frames a second, the pace the search below was made for.
        Practice(horn: 4, saved: () => { SaveAndLoadItemsChosen.Horn_Effect(SaveAndLoadItemsChosen.HORN_EFFECT.IMPALE); PlayerPrefs.SetInt("BatterySaveMode", 0); });
        var items = SaveAndLoadItemsChosen._thisSaveAndLoadItemsChosen;
        // Up to ten people are met, one at a time, until one is stuck on the horn.
        for (int i = 0; i < 10 && items.UniqueHornStuckCatRagdoll == null; i++)
        {
            var man = Meet<MandemsAI>(4);
            // Each wait ends when the person has passed the goat or a body has been impaled.
            Until(() => man.transform.position.z < 0 || items.UniqueHornStuckCatRagdoll != null, 3);
        }
        Assert.Same(References.goat.transform, items.UniqueHornStuckCatRagdoll.transform.parent);
        CrateHit();
        // The impaled body absorbs the crate hit: the run goes on, and the body is detached from
        // the goat.
        Assert.False(UICurryGoat.gameOver, "the impaled body");
        Assert.Null(items.UniqueHornStuckCatRagdoll.transform.parent);
        Harness.Do("wait 3");
        NoExceptions();

        // Each outfit gives one extra hit. Its gear object is read through the property named in
        // the tuple, by reflection.
        foreach (var (garm, kit, effect) in new[] { (13, "FootballGear", SaveAndLoadItemsChosen.GARM_EFFECT.EXTRA_HIT_FOOTBALL), (11, "IronGoatGear", SaveAndLoadItemsChosen.GARM_EFFECT.EXTRA_HIT_IRON) })
        {
            Practice(garm: garm, effect: effect);
            var gear = (GameObject)typeof(SaveAndLoadItemsChosen).GetProperty(kit).GetValue(SaveAndLoadItemsChosen._thisSaveAndLoadItemsChosen);
            // The gear's root is the goat, so it is being worn when the crate hits.
            Assert.Same(References.goat.transform, gear.transform.root);
            CrateHit();
            Assert.False(UICurryGoat.gameOver, kit);
            // The hit spends the protection by detaching the gear from the goat.
            Assert.Null(gear.transform.parent);
        }
        // This hit lands in the last outfit's run, whose protection the loop already spent, so it
        // ends the run.
        CrateHit();
        Assert.True(UICurryGoat.gameOver);
        // The post-game screen opens after a delay, hence the 1.6-second wait before checking it.
        Harness.Do("wait 1.6");
        Assert.True(References.UI.activeSelf, "the post-game screen opens");
        Assert.Contains("PostGameStatsScreen", Harness.Screen());

        Harness.Boot();
        Harness.Do("slide Tutorial 0");
        Harness.PlayHard();
        Assert.Equal(ENUMS.GAME_MODE.HARD, Menu.gameMode);
        var crates = References.gameLogic.GetComponent<ObstacleSpawner>();
        Assert.True(Until(() => crates.enabled, 4));
        Harness.Do("wait 0.1");
        // Hard mode spawns crates about every half second. The normal practice run below waits
        // about one second.
        Assert.InRange(crates.timeToWaitForNextSpawn, 0.49f, 0.5f);
        Practice();
        crates = References.gameLogic.GetComponent<ObstacleSpawner>();
        Assert.True(Until(() => crates.enabled, 4));
        Harness.Do("wait 0.1");
        Assert.InRange(crates.timeToWaitForNextSpawn, 0.95f, 1f);
        NoExceptions();
    }

    [Fact]
    public void J40_RunExtras_PoliceSirenWatchDistanceHaloRevive()
    {
        Practice(garm: 6, effect: SaveAndLoadItemsChosen.GARM_EFFECT.POLICE_DONT_RUN);
        Assert.True(Ui("TouchGoat").activeSelf);
        var lights = SaveAndLoadItemsChosen._thisSaveAndLoadItemsChosen.PohLeaseHatAudioSource.transform.Find("PoliceLight/A").gameObject;
        // The first toggle turns the police lights off and the second turns them back on.
        Harness.Do("call PoliceGoatSirenAI.TurnOnOffPoliceSirens");
        Assert.False(lights.activeSelf);
        Harness.Do("call PoliceGoatSirenAI.TurnOnOffPoliceSirens");
        Assert.True(lights.activeSelf);

        Practice(effect: SaveAndLoadItemsChosen.GARM_EFFECT.INTELLIGENT_WATCH);
        Harness.Do("wait 0.5");
        Assert.Matches(@"Distance: \d+m", Harness.Screen());
        // The watch's distance text can lag the run's distance by up to two metres, but never
        // exceeds it.
        Assert.InRange(float.Parse(Harness.Live<IntellyWoch>().disRan.text.TrimEnd('m')), float.Parse(UICurryGoat.FinalDistance()) - 2, float.Parse(UICurryGoat.FinalDistance()));

        Practice(horn: 5);
        var halo = References.goat.GetComponentsInChildren<HaloRingMoveUp>(true).Single();
        CrateHit();
        // With the halo horn, a hit shows the game-over state on the goat without ending the run.
        Assert.True(References.goat.GetComponent<CarHandler>().displayGameOver);
        Assert.False(UICurryGoat.gameOver);
        Assert.True(halo.enabled);
        // The people crossing the road are cleared while the spawning stops, to see them come back after the revive.
        foreach (var m in UnityEngine.Object.FindObjectsOfType<MandemsAI>().Where(m => m.mandemsState == MandemsAI.MandemsState.CROSSING)) EZ_Pooling.EZ_PoolManager.Despawn(m.transform);
        // After 4.2 seconds the goat is revived and the saved halo is spent.
        Harness.Do("wait 4.2");
        Assert.False(References.goat.GetComponent<CarHandler>().displayGameOver, "revived");
        Assert.Equal(0, EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("HaloHorns"));
        // The spent halo is detached and rises above the goat.
        Assert.Null(halo.transform.parent);
        Assert.True(halo.transform.position.y > 0.5f, "the halo rises");
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<MandemsAI>(), m => m.mandemsState == MandemsAI.MandemsState.CROSSING);
        // With the halo gone, the next hit ends the run.
        CrateHit();
        Assert.True(UICurryGoat.gameOver, "no second life");
        NoExceptions();
    }

    [Fact]
    public void J27_StoryAndTutorial_ThroughToStartTurnsItOffAndRestartsTheRun()
    {
        Harness.Boot();
        // No tutorial slide is changed here, so this hard run opens the story and tutorial.
        Harness.PlayHard();
        var tutorial = Harness.Live<IntroStoryAndTutorial>();
        Assert.Same(References.UI.transform.parent, tutorial.transform.parent);
        // The "Time" object is absent while the tutorial runs. After the restart at the end, it is
        // checked to exist.
        Assert.Null(GameObject.Find("Time"));
        GameObject next = tutorial.transform.Find("ContinueText").gameObject;
        // Each tap waits up to 15 seconds for the continue prompt, checks the expected text when
        // given, then skips to the next line.
        void Tap(string expect = null)
        {
            Assert.True(Until(() => next.activeSelf, 15), "the goat has finished talking");
            if (expect != null) Assert.Contains(expect, Harness.Screen());
            Harness.Do("call IntroStoryAndTutorial.SkipToNextText");
        }
        Tap("GoatTalkingText: My best friend Billy is missing");
        Tap(); Tap(); Tap("GoatTalkingText: So remember: dodge the boxes");
        // The touch part of the tutorial is completed by calling its done method twice.
        Harness.Do("wait 2", "call IntroStoryAndTutorial.TouchTutDone", "call IntroStoryAndTutorial.TouchTutDone");
        Tap("let's buck a few people");
        Assert.True(References.gameLogic.GetComponent<MansSpawner>().enabled);
        Assert.False(References.gameLogic.GetComponent<ObstacleSpawner>().enabled);
        Tap("Now let's try dodging a few boxes");
        Assert.True(References.gameLogic.GetComponent<ObstacleSpawner>().enabled);
        // The goat's collider is off while the boxes are practised.
        Assert.False(References.goat.GetComponent<CapsuleCollider>().enabled);
        Tap("ContinueText: OK");
        Tap();
        Tap("ContinueText: Start!");
        Harness.Do("wait 3");
        // Reaching Start! saves ViewTut as 0, removes the tutorial object and restarts the run
        // with the collider back on.
        Assert.Equal(0, PlayerPrefs.GetInt("ViewTut"));
        Assert.Null(Harness.Live<IntroStoryAndTutorial>());
        Assert.True(References.goat.GetComponent<CapsuleCollider>().enabled);
        Assert.True(Until(() => References.gameLogic.GetComponent<ObstacleSpawner>().enabled, 4), "the restarted run spawns");
        Assert.NotNull(GameObject.Find("Time"));
        NoExceptions();
    }

    [Fact]
    public void Rules_RampageShrugsOffCrates_AndTheGoatStaysOnTheRoad()
    {
        Practice();
        Harness.Do("wait 2", "call UICurryGoat.MagnamSuperEngage");
        CrateHit();
        Assert.False(UICurryGoat.gameOver, "no crate branch while the drink's rampage lasts");
        // During the rampage the goat's capsule collider radius is 1.5.
        Assert.Equal(1.5f, References.goat.GetComponent<CapsuleCollider>().radius);
        // A goat set at x 14 is brought back within 1.1 seconds to x 10.5, the edge of the road.
        Goat.position = new Vector3(14, 0, 0);
        Harness.Do("wait 1.1");
        Assert.Equal(10.5f, Goat.position.x);
        NoExceptions();
    }
}
