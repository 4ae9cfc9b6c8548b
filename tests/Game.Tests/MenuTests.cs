// The menu's backbone: opening the game, switching screens, play, night mode, settings, deleting the save, stats, 3D buttons.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks the menu from boot through screen switching, settings, night mode, deleting the save,
/// stats, the 3D buttons and the way into a run. Helpers find menu objects by name and call their
/// handlers through Engine.Invoke, feed raw touches into Input.HostTouches with one engine step per
/// touch phase, and read which screen is centred from the ButtonEnums at position 5. Saving is
/// checked by booting twice on the same folder, and most tests end by asserting that the log holds
/// no exception. Shared statics and the scene set are reset by each Harness.Boot, so tests do not
/// depend on each other.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// FindObjectsOfType only sees active objects; First throws if none has the name.
    /// </summary>
    static T Named<T>(string name) where T : Component { return Object.FindObjectsOfType<T>().First(c => c.name == name); }
    /// A tap on one named button of the menu (the object's own handler, as its button is wired).
    static void Press<T>(string name, string method) where T : Component { Engine.Invoke(Named<T>(name), method); Harness.Do("wait 0.05"); }
    static Transform Cam { get { return Harness.Live<MenuSwipe>()._thisCam.transform; } }
    /// <summary>
    /// The button at position 5 is the centred screen; Single requires exactly one there.
    /// </summary>
    static string Centre { get { return Object.FindObjectsOfType<ButtonEnums>().Single(b => b.currentPosition == 5).name; } }
    static void Finger(Vector2 from, float dx)
    {
        // Each phase gets its own frame: Began at the start, Moved by dx, and Ended at the moved
        // point.
        foreach (var (pos, phase) in new[] { (from, TouchPhase.Began), (from + new Vector2(dx, 0), TouchPhase.Moved), (from + new Vector2(dx, 0), TouchPhase.Ended) })
        {
            Input.HostTouches.Clear();
            Input.HostTouches.Add(new Touch { position = pos, phase = phase });
            Engine.Step();
        }
        // A final step with no touches, so the next gesture starts with no finger down.
        Input.HostTouches.Clear();
        Engine.Step();
    }
    static Animation Anim(string panel) { return GameObject.Find(panel).GetComponent<Animation>(); }
    static float Slider(string name) { return Named<Slider>(name).value; }

    [Fact]
    public void J1_OpenGame_FirstRunCreatesSaveData_LaterRunLoadsAndAppliesSettings()
    {
        var dir = Harness.Boot();
        Assert.Contains("[MenuCanvas] HomePanel", Harness.Screen());
        Assert.DoesNotContain("Exception", Harness.Log.ToString());
        // A first run writes defaults, among them the tutorial switched on and master volume at 1.
        Assert.Equal(1, PlayerPrefs.GetInt("ViewTut"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("MasterVolume"));
        Assert.True(PlayerPrefs.HasKey("OlZaggai") && PlayerPrefs.HasKey("Mode"));
        Assert.Equal((72, 0), (EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("CharUnlocked0"), EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("CharUnlocked4")));
        Harness.Do("slide MasterVolume 0.4", "slide BatterySaver 0", "call UiButtons3D.ButtonPressed");

        Harness.Boot(dir);
        // On the second boot the slider, the listener volume and the frame rate all come from
        // saved values.
        Assert.Equal(0.4f, Slider("MasterVolume"), 3);
        Assert.Equal(0.4f, AudioListener.volume, 3);
        Assert.Equal(60, Application.targetFrameRate);
    }

    [Fact]
    public void J2_MenuScreens_SwipeAndButtonsSwitchScreens()
    {
        Harness.Boot();
        Harness.Do("wait 0.3");
        Assert.Equal("Home", Centre);
        // One left swipe moves the centre from Home to Shop.
        Harness.Do("swipe left", "wait 2");
        Assert.Equal("Shop", Centre);
        Assert.Equal("SHOP", Harness.Front);
        // The camera must end within 0.5 of the shop's camera position.
        Assert.True(Vector3.Distance(Cam.position, Harness.Live<MenuSwipe>()._camPositionsSHOP.position) < 0.5f);
        Assert.Equal(1, Anim("ShopPanel")["MENU_Shop"].speed);
        Press<ButtonEnums>("Gallery", "MenuButtonPressed");
        Harness.Do("wait 0.6");
        Assert.Equal("Gallery", Centre);
        Assert.True(Anim("GalleryPanel").IsPlaying("MENU_Gallery"));
        // Leaving the shop plays its panel clip backward at speed -1.
        Assert.Equal(-1, Anim("ShopPanel")["MENU_Shop"].speed);
        Harness.Do("wait 1");
        Assert.Equal("GALLERY", Harness.Front);
        Press<ButtonEnums>("Social", "MenuButtonPressed");
        Harness.Do("wait 2");
        Assert.Equal("Social", Centre);
        Assert.Equal("SOCIAL", Harness.Front);
        Assert.True(Vector3.Distance(Cam.position, Harness.Live<MenuSwipe>()._camPositionsSOCIAL.position) < 0.5f);
        // A right swipe from Social goes back to Shop, the reverse of the left-swipe order.
        Harness.Do("swipe right", "wait 1");
        Assert.Equal("Shop", Centre);
        Assert.Equal("SHOP", Harness.Front);
        Assert.DoesNotContain("Exception", Harness.Log.ToString());
    }

    [Fact]
    public void J3_Play_LoadsMainInHardMode_MenuGoesPersistentStay()
    {
        Harness.Boot();
        Harness.Do("slide MusicVolume 0.3");
        // The 3D button starts play; the 3-second wait covers the transition and the load.
        Harness.Do("call UiButtons3D.ButtonPressed", "wait 3");
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("MusicVolume"), 3);
        // Scene 2 is Main; the menu objects are gone, while the loading canvas, the ad handler and
        // one encryption instance stay.
        Assert.Equal(2, SaveLoadedLevel.GetCurrentScene());
        Assert.Equal(ENUMS.GAME_MODE.HARD, Menu.gameMode);
        Assert.Null(Harness.Live<Menu>());
        Assert.Null(Harness.Live<ButtonEnums>());
        Assert.NotNull(GameObject.Find("LoadingCanvas"));
        Assert.NotNull(Harness.Live<AdHandler>());
        Assert.Single(Object.FindObjectsOfType<EncryptionTelsavan>());
    }

    [Fact]
    public void J5_NightMode_LockedOffersBuyBox_UnlockedToggles()
    {
        Harness.Boot();
        // Night mode starts locked: the switch opens the buy box, and with no coins the buy does
        // not unlock it.
        Harness.Do("call Menu.NightDaySwitch", "wait 1");
        Assert.Contains("Unlock Nightmode", Harness.Screen());
        Harness.Do("call GalleryUnlockedItems.BuyLockedCharacter", "wait 1");
        Assert.Equal(0, EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("NightModeUnlocked"));
        GameStatsOverall._thisGameStats.SpoolReturnType = 12000;
        // With 12000 coins the buy succeeds and 2000 remain, so night mode costs 10000.
        Harness.Do("call Menu.NightDaySwitch", "wait 1", "call GalleryUnlockedItems.BuyLockedCharacter", "wait 1");
        Assert.Equal(1, EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("NightModeUnlocked"));
        Assert.Equal(2000, GameStatsOverall._thisGameStats.SpoolReturnType);

        // Once bought, each switch toggles: Mode 0 with the sun at 0, then Mode 1 with the sun at
        // 1.6.
        Harness.Do("call Menu.NightDaySwitch", "wait 2");
        Assert.Equal(0, EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("Mode"));
        Assert.Equal(0f, Harness.Live<Menu>()._sun.intensity);
        Harness.Do("call Menu.NightDaySwitch", "wait 2");
        Assert.Equal(1, EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("Mode"));
        Assert.Equal(1.6f, Harness.Live<Menu>()._sun.intensity);
        // Switching back to Mode 0 before play makes the run light the goat's night light and turn
        // the sun off.
        Harness.Do("call Menu.NightDaySwitch");
        Harness.PlayHard();
        var run = Harness.Live<References>();
        Assert.True(run.goatNightLight.activeSelf && !run.directionalLightSun.activeSelf);
    }

    [Fact]
    public void J6_Settings_SlidersSaveAndApply()
    {
        Harness.Boot();
        Harness.Do("slide MasterVolume 0.5", "slide MusicVolume 0.25", "slide SoundFXVolume 0.75", "slide BatterySaver 0", "slide Tutorial 0", "slide ArcadeButtons 0");
        // Each slider takes effect at once, before anything is saved.
        Assert.Equal(0.5f, AudioListener.volume);
        Assert.Equal(0.25f, Harness.Live<SettingsMenu>().musicVolume.volume);
        Assert.Equal(0.75f, Harness.Live<SettingsMenu>().soundFXVolume.volume);
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal(0, PlayerPrefs.GetInt("ViewTut"));
        Assert.Equal(0, PlayerPrefs.GetInt("ArcadeButtons"));
        Harness.Do("slide BatterySaver 1");
        // BatterySaver 1 drops the frame rate to 30, and 0 gives 60.
        Assert.Equal(30, Application.targetFrameRate);
        Harness.Do("call UiButtons3D.ButtonPressed", "wait 3");
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("MusicVolume"));
        var run = Harness.Live<ApplySettingsToMainGame>();
        // The run applies the same three volumes and keeps the 30 frame rate.
        Assert.Equal((0.5f, 0.25f, 0.75f), (AudioListener.volume, run.musicAudio.volume, run.soundFXAudio.volume));
        Assert.Equal(30, Application.targetFrameRate);
    }

    [Fact]
    public void J7_DeleteSaveData_WipesAndReloadsAsFirstRun()
    {
        Harness.Boot();
        Harness.Do("slide Tutorial 0");
        // A high score is saved first, so the wipe has something to clear.
        EncryptionTelsavan._thisEncryption.EncryptThisDataInt("HighScoreHard", 500);
        Harness.Do("call UiButtons3D.DELETEALLDATA", "wait 0.5");
        // After the wipe the tutorial is back on, as on a first run.
        Assert.Equal(1, PlayerPrefs.GetInt("ViewTut"));
        Assert.Equal(0, EncryptionTelsavan._thisEncryption.FetchTheValue("HighScoreHard", false));
        // Scene 1 is the menu, reloaded with exactly one Menu.
        Assert.Equal(1, SaveLoadedLevel.GetCurrentScene());
        Assert.Single(Object.FindObjectsOfType<Menu>());
        Assert.Contains("[MenuCanvas] HomePanel", Harness.Screen());
        Assert.DoesNotContain("Exception", Harness.Log.ToString());
    }

    [Fact]
    public void J15_Stats_ShowSavedLifetimeStatsAndHighScore()
    {
        var dir = Harness.Boot();
        EncryptionTelsavan._thisEncryption.EncryptThisDataInt("HighScoreHard", 12345);
        var stats = GameStatsOverall._thisGameStats;
        stats.TotalNumberOfPlays = 2;
        stats.TotalMetresRun = 3000 - stats.TotalMetresRun;   // these setters add to the total
        stats.TotalPeopleBucked = 40 - stats.TotalPeopleBucked;
        stats.SaveGameStats();

        Harness.Boot(dir);
        Harness.Do("wait 0.1");
        Assert.Equal("12345", Harness.Live<MenuStatsScreen>().highscoreText.text);
        var s = Harness.Live<StatsScreen>();
        // Averages divide totals by plays, so 3000 / 2 = 1500 metres and 40 / 2 = 20 people, and
        // larger numbers get thousands separators.
        Assert.Equal(("12,345", "3,000", "1,500", "20", "2"), (s.highscoreText.text, s.distanceRun.text, s.averageMetresRun.text, s.averagePeopleBucked.text, s.totalNumberOfPlays.text));
    }

    [Fact]
    public void J16_Buttons3D_DriveTheGallery()
    {
        Harness.Boot();
        Harness.Do("wait 1.5");
        var gallery = Harness.Live<GalleryMenu>();
        Press<UiButtons3D>("AREAS", "ButtonPressed");
        // Each 3D button switches the gallery view shown by GalleryCurrentlyViewing.
        Assert.Equal(GalleryMenu.GalleryTypeView.AREAS, gallery.GalleryCurrentlyViewing);
        Press<UiButtons3D>("AREA1", "ButtonPressed");
        Press<UiButtons3D>("CLOSEAREASBTN", "ButtonPressed");
        Press<UiButtons3D>("STATS", "ButtonPressed");
        Assert.Equal(GalleryMenu.GalleryTypeView.STATS, gallery.GalleryCurrentlyViewing);
        Press<UiButtons3D>("CHARACTERS", "ButtonPressed");
        Press<UiButtons3D>("NEXT_PG", "ButtonPressed");
        Press<UiButtons3D>("PREVIOUS_PG", "ButtonPressed");
        Press<UiButtons3D>("CHAR2", "ButtonPressed");
        Assert.Equal(GalleryMenu.GalleryTypeView.CHARACTERS, gallery.GalleryCurrentlyViewing);
        Assert.DoesNotContain("Exception", Harness.Log.ToString());
    }

    [Fact]
    public void Swipes_CountOnlyAlongTheBottom_AndWrapAround()
    {
        Harness.Boot();
        Harness.Do("wait 0.3");
        // A long swipe high on the screen and a short one along the bottom both leave Home in the
        // centre.
        Finger(new Vector2(400, 600), -300);   // a long swipe in the middle of the screen
        Finger(new Vector2(400, 50), -50);     // a short one along the bottom
        Assert.Equal("Home", Centre);
        // Five left swipes go through every screen and wrap back to Home.
        foreach (var expected in new[] { "Shop", "Social", "Settings", "Gallery", "Home" })
        {
            Harness.Do("swipe left", "wait 0.8");
            Assert.Equal(expected, Centre);
        }
    }

    [Fact]
    public void MenuLoad_AlwaysStartsInDaylight()
    {
        var dir = Harness.Boot();
        EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("NightModeUnlocked", 1);
        Harness.Do("call Menu.NightDaySwitch", "wait 0.1");
        // Switching gives Mode 0, which is saved before the reboot.
        Assert.Equal(0, EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("Mode"));
        PlayerPrefs.Save();
        Harness.Boot(dir);
        // The reboot still reads Mode 1, so the menu loads in daylight.
        Assert.Equal(1, EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("Mode"));
    }

    [Fact]
    public void BackToMenuAndPlayAgain_ReusesTheOneLoadingCanvas()
    {
        Harness.Boot();
        Harness.PlayHard();
        // Loading Title returns from the run to the menu.
        Application.LoadLevel("Title");
        Harness.Do("wait 0.5");
        Assert.Equal(ENUMS.GAME_MODE.MENU, Menu.gameMode);
        // One LoadTransition after the return, and still one after playing again, along with a
        // single AdHandler.
        Assert.Single(Object.FindObjectsOfType<LoadTransition>());
        Harness.PlayHard();
        Assert.Null(Harness.Live<Menu>());
        Assert.Equal(ENUMS.GAME_MODE.HARD, Menu.gameMode);
        Assert.Single(Object.FindObjectsOfType<LoadTransition>());
        Assert.Single(Object.FindObjectsOfType<AdHandler>());
    }
}
