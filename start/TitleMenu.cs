// The menu scene's own objects: camera, menu scripts, the five screen buttons, the screen panels with their clips,
// settings sliders, the 3D buttons, stats screens, and the persistent LoadingCanvas whose clip loads "Main".
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// The menu's canvas and its screen panels (other parts of the menu put their UI under them).
    internal static GameObject MenuCanvas, HomePanel, ShopPanel, GalleryPanel, SettingsPanel, SocialPanel;

    static readonly string[] MenuButtonNames = { "Home", "Gallery", "Settings", "Shop", "Social" };
    // Slot 5 is the shown screen; a swipe left brings slot 4 in, a swipe right slot 1.
    static readonly int[] MenuButtonSlots = { 5, 1, 2, 4, 3 };
    static readonly ButtonEnums.MENU[] MenuButtonTypes = { ButtonEnums.MENU.HOME, ButtonEnums.MENU.GALLERY, ButtonEnums.MENU.SETTINGS, ButtonEnums.MENU.SHOP, ButtonEnums.MENU.SOCIAL };

    static partial void TitleMenu()
    {
        var rig = Build.Obj("CameraRig", (Transform)null);
        var cam = Build.Obj("Main Camera", rig, typeof(Camera), typeof(AudioListener));
        cam.tag = "MainCamera";
        var camSpots = Build.Obj("CameraPositions", (Transform)null);
        Transform Spot(string n, float x, float yaw) { var t = Build.Obj(n, camSpots).transform; t.position = new Vector3(x, 2, -10); t.rotation = Quaternion.Euler(0, yaw, 0); return t; }
        cam.transform.position = new Vector3(0, 2, -10);
        var sun = Build.Obj("Sun", (Transform)null, typeof(Light)).GetComponent<Light>();
        sun.intensity = 1.6f;

        var menuGo = Build.Obj("Menu", (Transform)null, typeof(Menu), typeof(MenuSwipe), typeof(UIAnimationHandler), typeof(ButtonSoundFX));
        var menu = menuGo.GetComponent<Menu>();
        var swipe = menuGo.GetComponent<MenuSwipe>();
        var ui = menuGo.GetComponent<UIAnimationHandler>();
        swipe._thisCam = cam.GetComponent<Camera>();
        swipe._camPositionsHOME = Spot("HOME", 0, 0);
        swipe._camPositionsGALLERY = Spot("GALLERY", -10, -60);
        swipe._camPositionsSETTINGS = Spot("SETTINGS", -5, -30);
        swipe._camPositionsSHOP = Spot("SHOP", 5, 30);
        swipe._camPositionsSOCIAL = Spot("SOCIAL", 10, 60);
        menu._sun = sun;

        MenuCanvas = Build.Obj("MenuCanvas", (Transform)null, typeof(Canvas));
        HomePanel = Build.Obj("HomePanel", MenuCanvas, typeof(MenuStatsScreen));
        menu.nightDayButton = Build.Child<Image>(HomePanel, "NightDayButton");
        (GameObject, AnimationClip) Panel(string name, string clip)
        {
            var p = Build.Obj(name, MenuCanvas, typeof(Animation));
            return (p, Build.Clip(p.GetComponent<Animation>(), clip, 0.5f));
        }
        (ShopPanel, ui.shopClip) = Panel("ShopPanel", "MENU_Shop");
        (GalleryPanel, ui.galleryClip) = Panel("GalleryPanel", "MENU_Gallery");
        (SettingsPanel, ui.settingsClip) = Panel("SettingsPanel", "MENU_Settings");
        (SocialPanel, ui.socialClip) = Panel("SocialPanel", "MENU_Social");
        ui.shopAnim = ShopPanel.GetComponent<Animation>();
        ui.galleryAnim = GalleryPanel.GetComponent<Animation>();
        ui.settingsAnim = SettingsPanel.GetComponent<Animation>();
        ui.socialAnim = SocialPanel.GetComponent<Animation>();
        Build.Obj("StatsScreen", GalleryPanel, typeof(StatsScreen));

        // Settings: the sliders (as the scene sets them) call their handlers when moved.
        var settings = SettingsPanel.AddComponent<SettingsMenu>();
        Slider S(string name, Action handler, bool whole)
        {
            var s = Build.Child<Slider>(SettingsPanel, name);
            s.wholeNumbers = whole;
            s.value = 1;
            if (handler != null) s.onValueChanged.AddListener(v => handler());
            return s;
        }
        settings.masterVolumeSlider = S("MasterVolume", settings.MasterVolume, false);
        settings.musicVolumeSlider = S("MusicVolume", settings.MusicVolume, false);
        settings.soundFXVolumeSlider = S("SoundFXVolume", settings.SoundFXVolume, false);
        settings.graphicsSlider = S("Graphics", null, true);
        settings.batterySaverSlider = S("BatterySaver", settings.BatterySaverMode, true);
        settings.tutorial = S("Tutorial", settings.ViewTutorial, true);
        settings.arcadeButtons = S("ArcadeButtons", settings.ArcadeButtons, true);

        // The five screen buttons along the bottom and the seven slots they move between.
        var bar = Build.Obj("MenuButtons", MenuCanvas);
        swipe._menuButtonPositions = Build.Many(7, i => { var t = Build.Obj("Slot" + i, bar).transform; t.position = new Vector3(i * 100, 50, 0); return t; });
        swipe.menuButtonScripts = Build.Many(5, i =>
        {
            var b = Build.Obj(MenuButtonNames[i], bar, typeof(Image), typeof(Button), typeof(ButtonEnums)).GetComponent<ButtonEnums>();
            b.menuTypeThis = MenuButtonTypes[i];
            b.currentPosition = MenuButtonSlots[i];
            b._thisRectTransform = (RectTransform)b.transform;
            b.thisImage = b.GetComponent<Image>();
            b.thisFillImage = Build.Child<Image>(b.gameObject, "Fill");
            b.thisFillImage.fillAmount = 0.5f;
            b.GetComponent<Button>().onClick.AddListener(b.MenuButtonPressed);
            return b;
        });
        swipe.menuButtons = swipe.menuButtonScripts.Select(b => b.gameObject).ToArray();

        // The 3D buttons of the menu world, each named after its type.
        var buttons3D = Build.Obj("Buttons3D", (Transform)null);
        foreach (UiButtons3D.MenuButtonType t in Enum.GetValues(typeof(UiButtons3D.MenuButtonType)))
            if (t <= UiButtons3D.MenuButtonType.CHAR12 || t > UiButtons3D.MenuButtonType.CHAR48)
                Build.Obj(t.ToString(), buttons3D, typeof(BoxCollider), typeof(UiButtons3D)).GetComponent<UiButtons3D>().menuBtnType = t;

        // The loading canvas comes once and stays (its clip's event loads "Main"); each menu load points it at its objects.
        var loading = GameObject.Find("LoadingCanvas");
        if (loading == null)
        {
            loading = Build.Obj("LoadingCanvas", (Transform)null, typeof(Canvas));
            var anim = Build.Obj("GameObject", loading, typeof(LoadTransition), typeof(Animation)).GetComponent<Animation>();
            Build.Clip(anim, "LoadingUI - Play Game", 1f, (1f, "LoadMain"));
            Build.Clip(anim, "LoadingUI - Play Game Reverse", 1f);
            Build.Clip(anim, "LoadingUI - Retry Game", 1f);
            anim.GetComponent<LoadTransition>().fadeOutAnimation = anim;
        }
        menu.transitionToMain = loading.transform.Find("GameObject").GetComponent<Animation>();
        if (AdHandler._thisAdHandler == null) Build.Obj("AdHandler", (Transform)null, typeof(AdHandler));
    }

    /// The menu's own root objects, which LoadTransition destroys before "Main" loads additively; the persistent ones stay.
    internal static void TitleLoadList()
    {
        var keep = new[] { typeof(OnlineStatic), typeof(OnlineAuthenticator), typeof(MessageBoxPlayer), typeof(AdHandler), typeof(LoadTransition), typeof(ServiceManager), typeof(CrossSceneData) };
        var loading = GameObject.Find("LoadingCanvas").transform.Find("GameObject").GetComponent<LoadTransition>();
        loading.destroyBeforeLoadObjects = Resources.FindObjectsOfTypeAll<GameObject>()
            .Where(g => !g.IsAsset && g.transform.parent == null && !keep.Any(k => g.GetComponentsInChildren<Component>(true).Any(k.IsInstanceOfType)))
            .ToArray();
    }
}
