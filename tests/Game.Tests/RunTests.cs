// The run ("Main"): practice start, run start, story and tutorial, steering, running, coins, power-ups, crates and game
// over, and the run's extras.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
    /// A practice run from the menu (tutorial setting off unless asked), with an outfit/horn chosen before it as the shop
    /// saves them.
    static void Practice(bool tutorial = false, int garm = 0, int horn = 0, SaveAndLoadItemsChosen.GARM_EFFECT effect = 0, Action saved = null)
    {
        Harness.Boot();
        if (!tutorial) Harness.Do("slide Tutorial 0");
        saved?.Invoke();
        SaveAndLoadItemsChosen.GarmChosen = garm;
        SaveAndLoadItemsChosen.HornChosen = horn;
        SaveAndLoadItemsChosen.Garm_Effect(effect);
        Harness.Do("call Menu.BeingPractiseMode", "wait 3");
    }

    static Transform Goat { get { return References.goat.transform; } }
    static GameObject Ui(string name) { return References.UI.transform.parent.Find(name).gameObject; }

    /// Runs frames until the condition holds (at most the given simulated seconds).
    static bool Until(Func<bool> condition, float seconds)
    {
        for (float end = Time.realtimeSinceStartup + seconds; !condition() && Time.realtimeSinceStartup < end;) Engine.Step();
        return condition();
    }

    /// Puts the goat in the path of the first thing ahead of it of that kind (its x), as steering there would.
    static T Meet<T>(float seconds, float offset = 0) where T : Component
    {
        T ahead = null;
        Assert.True(Until(() => (ahead = UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.transform.position.z > 40)) != null, seconds));
        References.goatRigidbody.velocity = Vector3.zero;
        Goat.position = new Vector3(ahead.transform.position.x + offset, Goat.position.y, Goat.position.z);
        return ahead;
    }

    /// A run the crates leave alone (they stop as at game over), for jobs that need the goat alive a while.
    static void NoCrates()
    {
        var crates = References.gameLogic.GetComponent<ObstacleSpawner>();
        Assert.True(Until(() => crates.enabled, 4));
        Engine.Step();
        crates.GameOverStopSpawningCrates();
        foreach (var c in UnityEngine.Object.FindObjectsOfType<ObstacleAI>()) EZ_Pooling.EZ_PoolManager.Despawn(c.transform);
    }

    static void NoExceptions() { Assert.DoesNotContain("Exception", Harness.Log.ToString()); }

    [Fact]
    public void J4_PracticeGame_MainInNormalMode_RunScores()
    {
        Practice();
        Assert.Equal("Main", Application.loadedLevelName);
        Assert.Equal(ENUMS.GAME_MODE.NORMAL, Menu.gameMode);
        Assert.Equal(2, SaveLoadedLevel.GetCurrentScene());
        Harness.Do("wait 2");
        Assert.Matches(@"Score: Score: [1-9]", Harness.Screen());
        NoExceptions();
    }

    [Fact]
    public void J26_RunStart_IntroThenSpawnersChallengeAreasAndOutfitMusic()
    {
        Practice(garm: 7);
        var logic = References.gameLogic;
        Assert.Equal("SOUPA", Harness.Live<SoundHandler>().musicAudioSource.clip.name);
        Assert.False(logic.GetComponent<ObstacleSpawner>().enabled);
        Harness.Do("wait 2.1");
        Assert.Contains("ChallengeText: Score 5,000 Points", Harness.Screen());
        Assert.True(logic.GetComponent<ObstacleSpawner>().enabled && logic.GetComponent<Coins>().enabled && logic.GetComponent<MansSpawner>().enabled && logic.GetComponent<MagnetSpawner>().enabled);
        var unlocked = GalleryUnlockedItems._thisGalleryUnlockedItems.FetchListOfUnlockedAreas();
        var areas = AreaSpawner.instance.pooledAreas;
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
        foreach (var (move, dir) in new[] { ("touch right", 1), ("touch left", -1), ("key D", 1), ("key A", -1) })
        {
            Harness.Do("wait 0.5");
            float x = Goat.position.x;
            Harness.Do(move + " 0.4");
            Assert.True((Goat.position.x - x) * dir > 1, move);
        }
    }

    [Fact]
    public void J29_Running_ScoreAndDistanceGrow_AreasScrollRecycleAndSetSpawnRates()
    {
        Practice(garm: 11, effect: SaveAndLoadItemsChosen.GARM_EFFECT.EXTRA_HIT_IRON);
        var first = AreaSpawner.instance.pooledAreas.Single(a => a.activeSelf && a.transform.position.z < 0);
        float z = first.transform.position.z, distance = float.Parse(UICurryGoat.FinalDistance());
        Harness.Do("wait 1");
        Assert.True(first.transform.position.z < z - 20, "the area scrolls towards the goat");
        Assert.True(float.Parse(UICurryGoat.FinalDistance()) > distance + 5);
        Assert.True(Until(() => !first.activeSelf, 6), "the area run through is recycled");
        var active = AreaSpawner.instance.pooledAreas.Where(a => a.activeSelf).OrderBy(a => a.transform.position.z).ToArray();
        Assert.Equal(2, active.Length);
        Assert.InRange(active[1].transform.position.z - active[0].transform.position.z, 199, 201);
        int area = int.Parse(active[1].name.Substring("Optimised Area ".Length));
        var coinTimer = (Vector2)typeof(Coins).GetField("timerCoin", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Coins._thisCoins);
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
        Assert.True(Until(() => !coin.gameObject.activeSelf, 4), "the coin touched is collected");
        Assert.Equal("1", UICurryGoat.FinalCoins());

        var power = Meet<MagnamAI>(15, -3);
        Assert.True(Until(() => !power.gameObject.activeSelf, 4));
        Assert.True(Ui("MagnetUI").activeSelf && References.goat.transform.Find("GoatMagnet").gameObject.activeSelf);
        int before = UICurryGoat.coinsCollected;
        CoinAI pulled = null;
        Assert.True(Until(() => (pulled = UnityEngine.Object.FindObjectsOfType<CoinAI>().FirstOrDefault(c => !c.thisAreaMovement.enabled)) != null, 4), "a coin in the field is pulled");
        Assert.True(Until(() => UICurryGoat.coinsCollected > before, 2));
        NoExceptions();
    }

    [Fact]
    public void J32_PowerUps_MagnetMagicHayAndSuperDrinkLastTheirUpgradedDurations()
    {
        // Shop levels 3, 2 and 1 as the shop saves them; the magnet outfit adds a second, a drink bonus two.
        Practice(effect: SaveAndLoadItemsChosen.GARM_EFFECT.MAGNET_1, saved: () =>
        {
            var save = EncryptionTelsavan._thisEncryption;
            save.EncryptTheValueFloatLOWENCRYPTION("MagnetTimer", 7f);
            save.EncryptTheValueFloatLOWENCRYPTION("MagicTimer", 6f);
            save.EncryptTheValueFloatLOWENCRYPTION("MagnamTimer", 5f);
            save.EncryptThisDataIntLOWENCRYPTION("MagnamBonus", 2);
        });
        Harness.Do("call MagnetSpawner.ActivateMagnetCo", "call MagnetSpawner.ActivateMagicHayCo", "call UICurryGoat.MagnamSuperEngage");
        float start = Time.time;
        Assert.True(Ui("MagnetUI").activeSelf && Ui("MagicHayUI").activeSelf && Ui("RampageUI").activeSelf && MagnetSpawner.magnamSuperActive);
        Assert.Equal(AreaMovement.OriginalSpeed * 1.3f, AreaMovement.speed);
        Assert.True(Until(() => Time.timeScale < 0.6f, 2), "magic hay slows time");
        Assert.True(Until(() => !Ui("MagicHayUI").activeSelf, 8));
        Assert.InRange(Time.time - start, 2.8f, 3.2f);
        Assert.True(Until(() => !Ui("MagnetUI").activeSelf, 8));
        Assert.InRange(Time.time - start, 7.8f, 8.2f);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Until(() => !MagnetSpawner.magnamSuperActive, 3));
        Assert.InRange(Time.time - start, 7.8f, 8.3f);
        NoExceptions();
    }
}
