/*
 * Keeps the settings sliders in sync with PlayerPrefs. On Awake, if no settings have ever been
 * saved, it first writes the sliders' editor values as defaults, then loads the stored values back
 * into the sliders. The slider handlers apply volume and frame rate at once and mark
 * SettingsChanged, and SaveSettingsChanges writes those values only when something was marked. The
 * tutorial and arcade toggles are written immediately instead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SettingsMenu : MonoBehaviour {

    public Slider masterVolumeSlider;
    public Slider musicVolumeSlider;
    public Slider soundFXVolumeSlider;
    public Slider graphicsSlider;
    public Slider batterySaverSlider;
    public Slider tutorial;
    public Slider arcadeButtons;

    public AudioSource musicVolume, soundFXVolume;

    public static SettingsMenu _thisSettingsMenu;

    // Use this for initialization
    void Awake() {
        InitialiseSaveData();
        _thisSettingsMenu = this;
        InitialiseSettings();
	}

    /// <summary>
    /// Whether or not ChangeSettings is 1, the sliders end up holding the stored values. The flag
    /// is reset to 0 once it has been seen.
    /// </summary>
    void InitialiseSettings()
    {
        if (PlayerPrefs.GetInt("ChangeSettings") == 1)
        {
            masterVolumeSlider.value = PlayerPrefs.GetFloat("MasterVolume");
            musicVolumeSlider.value = PlayerPrefs.GetFloat("MusicVolume");
            soundFXVolumeSlider.value = PlayerPrefs.GetFloat("SoundFXVolume");
            batterySaverSlider.value = PlayerPrefs.GetInt("BatterySaveMode");
            tutorial.value = PlayerPrefs.GetInt("ViewTut");
            arcadeButtons.value = PlayerPrefs.GetInt("ArcadeButtons");
            
            PlayerPrefs.SetInt("ChangeSettings", 0);
        }

        masterVolumeSlider.value = PlayerPrefs.GetFloat("MasterVolume");
        musicVolumeSlider.value = PlayerPrefs.GetFloat("MusicVolume");
        soundFXVolumeSlider.value = PlayerPrefs.GetFloat("SoundFXVolume");
        batterySaverSlider.value = PlayerPrefs.GetInt("BatterySaveMode");
        tutorial.value = PlayerPrefs.GetInt("ViewTut");
        arcadeButtons.value = PlayerPrefs.GetInt("ArcadeButtons");
    }

    void InitialiseSaveData()
    {
        // A missing ChangeSettings key marks a first run. In that case the tutorial and arcade
        // buttons default to on (1).
        if (PlayerPrefs.HasKey("ChangeSettings") == false)
        {
            PlayerPrefs.SetFloat("MasterVolume", masterVolumeSlider.value);
            PlayerPrefs.SetFloat("MusicVolume", musicVolumeSlider.value);
            PlayerPrefs.SetFloat("SoundFXVolume", soundFXVolumeSlider.value);
            PlayerPrefs.SetInt("BatterySaveMode", (int)batterySaverSlider.value);
            PlayerPrefs.SetInt("ChangeSettings", 0);
            PlayerPrefs.SetInt("ArcadeButtons", 1);
            PlayerPrefs.SetInt("ViewTut", 1);
            PlayerPrefs.Save();
        }
    }

    public void MasterVolume()
    {   
        AudioListener.volume = masterVolumeSlider.value;
        SettingsChanged = true;
    }

    public void MusicVolume()
    {
        musicVolume.volume = musicVolumeSlider.value;
        SettingsChanged = true;
    }

    public void ViewTutorial()
    {
        // Any nonzero slider value is stored as 1.
        PlayerPrefs.SetInt("ViewTut", tutorial.value == 0 ? 0 : 1);
    }

    public void ArcadeButtons()
    {
        PlayerPrefs.SetInt("ArcadeButtons", arcadeButtons.value == 0 ? 0 : 1);
        print("Arcade is: " + PlayerPrefs.GetInt("ArcadeButtons"));
    }

    public void SoundFXVolume()
    {
        soundFXVolume.volume = soundFXVolumeSlider.value;
        SettingsChanged = true;
    }

    public void BatterySaverMode()
    {
        // A slider value of 0 gives 60 frames per second, and any other value gives 30. The choice
        // is applied now but is stored only by SaveSettingsChanges.
        Application.targetFrameRate = batterySaverSlider.value == 0 ? 60 : 30;
        SettingsChanged = true;
    }

     bool SettingsChanged { get; set; }

    /// <summary>
    /// ViewTut and ArcadeButtons are not written here, because their handlers store them directly.
    /// The ChangeSettings value of 1 is read by InitialiseSettings on the next Awake.
    /// </summary>
    public void SaveSettingsChanges()
    {
        if (SettingsChanged == true)
        {
            PlayerPrefs.SetInt("ChangeSettings", 1);
            PlayerPrefs.SetFloat("MasterVolume", masterVolumeSlider.value);
            PlayerPrefs.SetFloat("MusicVolume", musicVolumeSlider.value);
            PlayerPrefs.SetFloat("SoundFXVolume", soundFXVolumeSlider.value);
            PlayerPrefs.SetInt("BatterySaveMode", (int)batterySaverSlider.value);
            PlayerPrefs.Save();
            print("Settings Saved");
        }
    }
	
}
