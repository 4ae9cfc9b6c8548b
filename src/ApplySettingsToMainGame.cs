/*
 * Copies saved PlayerPrefs settings into the scene on Awake. It sets the listener, music and
 * sound-effect volumes, gives the one effect volume to all four effect sources, and applies a
 * frame-rate cap.
 */
using UnityEngine;

public class ApplySettingsToMainGame : MonoBehaviour {

	public AudioSource musicAudio;
	public AudioSource soundFXAudio;
	public AudioSource soundFXAudio2;
	public AudioSource soundFXAudio3;
	public AudioSource soundFXAudio4;

	public static bool ViewTutorial
	{
		get
		{
			return PlayerPrefs.GetInt("ViewTutorial") == 1 ? true : false;
		}
		set
		{
			PlayerPrefs.SetInt("ViewTutorial", value ? 1 : 0);
		}
	}

	void Awake()
	{
		AudioListener.volume = PlayerPrefs.GetFloat("MasterVolume");
		musicAudio.volume = PlayerPrefs.GetFloat("MusicVolume");
		soundFXAudio.volume = PlayerPrefs.GetFloat("SoundFXVolume");
		soundFXAudio2.volume = soundFXAudio.volume;
		soundFXAudio3.volume = soundFXAudio2.volume;
		soundFXAudio4.volume = soundFXAudio3.volume;

		// A missing key reads as 0, which gives 60 fps; any other stored value caps the game at
		// 30.
		Application.targetFrameRate = PlayerPrefs.GetInt("BatterySaveMode") == 0 ? 60 : 30;
	}
}
