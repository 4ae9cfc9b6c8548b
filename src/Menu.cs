/*
 * Drives the main menu. It starts the hard or practice game, and it toggles day and night lighting
 * once that feature is unlocked. A static instance and a static game mode let other scripts reach
 * the menu and learn which mode to run. The day/night toggle flips a flag and stores it under
 * "Mode". It then restarts two coroutines that ease the sun intensity and the skybox tint toward
 * the new target.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Menu : MonoBehaviour
{
    public static Menu _thisMenu = null;
    public static ENUMS.GAME_MODE gameMode;
    public Sprite _day;
    public Sprite _night;
    public Image nightDayButton;
    public Light _sun;
    float newLightLevel;
    float temp;
    /// <summary>
    /// True means daylight, which matches the "Mode" value of 1 written in Awake. Each toggle flips
    /// it before the fade coroutines read it.
    /// </summary>
    private bool nightDaySwitch = true;
    Rect windowRect;
    public GameObject loadingGO;
    public RectTransform loadingGOBar;

    public Animation transitionToMain;

    public Material skyboxMaterial;
    Color skyboxGoToColor;
    Color skyboxOriginalColor;

    void Awake()
    {
        ApplySettingsToMainGame.ViewTutorial = true;
        _thisMenu = this;
        // The assignments inside the arguments set the field's components first, and the new Color
        // is built from them. The result is (0.33, 0.415, 0.537, 1), the daytime tint.
        skyboxOriginalColor = new Color(skyboxOriginalColor.r = 0.33f, skyboxOriginalColor.g = 0.415f, skyboxOriginalColor.b = 0.537f, skyboxOriginalColor.a = 1f);
        // Resets the material tint to the day colour every time the menu loads, so a darkened tint
        // left by an earlier toggle does not carry over.
        skyboxMaterial.SetColor("_Tint", skyboxOriginalColor);
        gameMode = ENUMS.GAME_MODE.MENU;

        // Only a first run writes the default. An existing value is left untouched here.
        if (!PlayerPrefs.HasKey("Mode"))
        {
            PlayerPrefs.SetInt("Mode", 1);
            PlayerPrefs.Save();
        }

        // Always stores day mode on menu load, which agrees with nightDaySwitch starting as true.
        EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("Mode", 1);
    }

    /// <summary>
    /// Sets HARD mode and scene 2, then plays the transition animation. This method does not load a
    /// scene itself.
    /// </summary>
    public void BeginGame()
    {
        PlayerPrefs.Save();
        gameMode = ENUMS.GAME_MODE.HARD;
        SaveLoadedLevel.UpdateCurrentScene(2);
        transitionToMain.Play();
    }

    /// <summary>
    /// Loads "Main" in the background but holds activation until progress reaches 0.9. Unity
    /// reports 0.9 once loading is done and only activation remains. The label then shows at most
    /// "Loading 90%" before activation is allowed.
    /// </summary>
    IEnumerator LoadMainLevel(Text _loadingText)
    {
        AsyncOperation async = Application.LoadLevelAsync("Main");
        async.allowSceneActivation = false;
        async.priority = 10;
        _loadingText.text = "Loading " + (async.progress * 100).ToString("f0") + "%";
        print(async.isDone + " " + async.priority);

        while (async.progress < 0.9f)
        {
            yield return null;
            _loadingText.text = "Loading " + (async.progress * 100).ToString("f0") + "%";
        }

        async.allowSceneActivation = true;
        yield return new WaitForEndOfFrame();
        yield return null;

        if (!async.isDone)
            yield return async;
    }

    /// <summary>
    /// Sets NORMAL mode and scene 2, then plays the same loading transition as BeginGame.
    /// </summary>
    public void BeingPractiseMode()
    {
        gameMode = ENUMS.GAME_MODE.NORMAL;
        SaveLoadedLevel.UpdateCurrentScene(2);
        transitionToMain.Play();
    }

    /// <summary>
    /// Targets an intensity of 1.6 for day and 0 for night.
    /// </summary>
    IEnumerator DayCycle()
    {
        if (nightDaySwitch)
        {
            newLightLevel = 1.6f;
        }
        else
        {
            newLightLevel = 0;
        }


        while (_sun.intensity != newLightLevel)
        {
            // MoveTowards steps a fixed amount per frame and lands exactly on the target, so the
            // inequality loop ends. If fixedDeltaTime were 0.02, going from 1.6 to 0 would take 80
            // frames.
            _sun.intensity = Mathf.MoveTowards(_sun.intensity, newLightLevel, Time.fixedDeltaTime);
            yield return null;
        }
    }

    IEnumerator DayCycleSkybox()
    {
        if (nightDaySwitch)// if we are turning sunlight on
        {
            skyboxGoToColor = skyboxOriginalColor;
        }
        else
        {
            skyboxGoToColor = Color.black;
        }

        while (skyboxMaterial.GetColor("_Tint") != skyboxGoToColor)
        {
            // Each frame covers a deltaTime fraction of the remaining gap, so the tint eases out
            // and slows as it nears the target.
            skyboxMaterial.SetColor("_Tint", Color.Lerp(skyboxMaterial.GetColor("_Tint"), skyboxGoToColor, Time.deltaTime));
            yield return null;
        }
    }

    public void NightDaySwitch()
    {
        if (EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("NightModeUnlocked") == 1)
        {
            // The fades are started by name below, and only name-started coroutines can be stopped
            // by name. This halts a fade still running before the opposite one begins.
            StopCoroutine("DayCycle");
            StopCoroutine("DayCycleSkybox");

            // Going from day to night shows the day sprite and stores Mode 0. Going from night to
            // day shows the night sprite and stores Mode 1. In both cases the button shows the
            // state the next press would switch to.
            if (nightDaySwitch)
            {
                nightDaySwitch = !nightDaySwitch;
                nightDayButton.sprite = _day;
                EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("Mode", 0);
            }
            else
            {
                nightDaySwitch = !nightDaySwitch;
                nightDayButton.sprite = _night;
                EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("Mode", 1);
            }


            StartCoroutine("DayCycleSkybox");
            StartCoroutine("DayCycle");
        }
        else
        {
            // While the unlock value is not 1, a press only shows the purchase box and plays a
            // sound. The lighting stays unchanged.
            GalleryUnlockedItems._thisGalleryUnlockedItems.DisplayAnimatedBuyBoxNightMode();
            ButtonSoundFX._thisSoundFX.PlayShort();
        }
    }

    public void Daymode()
    {
    }

}
