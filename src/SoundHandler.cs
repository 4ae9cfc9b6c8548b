/*
 * Plays the game's music and sound effects through several AudioSources, mostly picking clips at
 * random from arrays assigned in the inspector. Awake starts character-specific or random music
 * based on the choices stored in SaveAndLoadItemsChosen, and Start loads extra clips for certain
 * horn and character choices. Gameplay code calls the public Play methods; many of them pass
 * through HitSound, whose short cooldown stops ouch sounds stacking. They then either wait for
 * _thisAudio to be free or cut it off. PlaySUPER swaps the main music for a power-up track and
 * remembers where the old one stopped, so that ResumeMusic can return to it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundHandler : MonoBehaviour {

	public AudioClip[] woodBreaking;
	public AudioSource _thisAudio;
	public string[] soundTrackStrings;
	public AudioSource musicAudioSource;
	public AudioSource magnetSFXSource;
	public AudioClip[] rampageTime;
	public AudioClip[] goatPositive;
	public AudioClip[] goatNegative;
	public AudioClip[] goatMixed;
	public AudioClip goatPolice;
	public AudioClip magicHayPickupSound;
	public AudioClip clickSoundFX;
	public AudioClip magnamSUPER;
	public AudioClip ouch;
	public AudioClip goatRisingFromDead;
	/// <summary>
	/// Filled only in LoadAppropriateSFX when HornChosen is 7. PlayBikeHorn indexes this array, so
	/// it relies on that load having happened.
	/// </summary>
	AudioClip[] bikeHornHonks;
	public AudioSource mainMusicSource;
	public AudioSource goatAndPeopleSayingsAudioCache;
	/// <summary>
	/// Clip and playback position saved by PlaySuperMusic and restored by ResumeMusic.
	/// </summary>
	AudioClip tempAudioClip;
	float audioClipPauseTime;
	/// <summary>
	/// Cooldown flag for the ouch clip; it stays false for 0.1 seconds after each ouch.
	/// </summary>
	bool canHitOuch = true;
	public AudioClip[] biggaD;
	public AudioClip[] clintonBlack;
	public AudioClip[] dexterArmstrong;
	public AudioClip[] garfieldDavis;
	public AudioClip[] marionTaylor;
	public AudioClip[] mistyAnnePalmer;
	public AudioClip[] patriciaPenfold;
	public AudioClip[] audioMen;
	public AudioClip[] audioWomen;
	public AudioClip barrelExplosion;

	void Awake () {

		// GetFloat returns 0 for a key that was never saved, so music starts only once a positive
		// volume has been stored.
		if (PlayerPrefs.GetFloat ("MusicVolume") > 0) {
			CheckLoadedCharacterMusic ();
		}

		if (SaveAndLoadItemsChosen.GarmChosen == 15) {
			_thisAudio.pitch = 0.8f;
		}

		canHitOuch = true;
	}

	void Start () {

		LoadAppropriateSFX ();
	}

	void LoadAppropriateSFX () {
        
		if (SaveAndLoadItemsChosen.HornChosen == 7) {
			// Loads SFX/Honk1 to SFX/Honk6; i+1 makes the file names start at 1 while the array
			// index starts at 0.
			bikeHornHonks = new AudioClip[6];
			for (int i = 0; i < 6 ; i++) {
				bikeHornHonks[i] = Resources.Load<AudioClip>("SFX/Honk" + (i+1).ToString () );
			}
		} 
        
		if (SaveAndLoadItemsChosen.GarmChosen == 6) {
			References.UI.transform.parent.transform.FindChild ("TouchGoat").gameObject.SetActive (true);
			// Replaces any clip assigned to goatPolice in the inspector, so PlayPolice plays this
			// siren from then on.
			goatPolice = Resources.Load<AudioClip>("SFX/PohLeaseSiren");
			SaveAndLoadItemsChosen._thisSaveAndLoadItemsChosen.PohLeaseHatAudioSource.clip = goatPolice;
			SaveAndLoadItemsChosen._thisSaveAndLoadItemsChosen.PohLeaseHatAudioSource.Play();
		}
	}

	public void PlayClickSound () {
		_thisAudio.PlayOneShot (clickSoundFX);
	}

	void CheckLoadedCharacterMusic () {

		switch (SaveAndLoadItemsChosen.GarmChosen) {
		case 9:
			musicAudioSource.clip = Resources.Load<AudioClip> ("Music/SPYDURMENS");
			break;
		case 5:
			musicAudioSource.clip = Resources.Load<AudioClip> ("Music/BATMENS");
			break;
		case 7:
			musicAudioSource.clip = Resources.Load<AudioClip> ("Music/SOUPA");
			break;
		default:
			// With int arguments Random.Range excludes the upper bound, so any index from 0 to
			// Length-1 can be picked; soundTrackStrings needs at least one entry.
			string tempChoseSound = soundTrackStrings [Random.Range (0, soundTrackStrings.Length)];
			musicAudioSource.clip = Resources.Load<AudioClip> (tempChoseSound);
			break;
		}
		musicAudioSource.Play ();
	}

	public void PlayGoatRisingFromAshes () {
		_thisAudio.PlayOneShot (goatRisingFromDead);
	}

	public void PlayBarrellHexplojun () {
		_thisAudio.PlayOneShot (barrelExplosion);
	}

	/// <summary>
	/// Random.Range(0, 5) returns 0 to 4, so the extra honk plays on about one call in five. The
	/// goat line after it waits if _thisAudio is already busy.
	/// </summary>
	public void PlayBikeHorn () {

		//Occasionally the bell (honk)
		if (Random.Range (0, 5) == 3) {
			// Change the honk to a honk bell form the selection
			_thisAudio.PlayOneShot (bikeHornHonks [Random.Range (0, bikeHornHonks.Length)]);
		}
		DontOverrideAudio (goatPositive [Random.Range (0, goatPositive.Length)]);
	}

	public void PlayWoodBreak () {
		_thisAudio.PlayOneShot (woodBreaking [Random.Range (0, woodBreaking.Length)]);
	}

	public void PlayMagnetWahWah () {
		_thisAudio.PlayOneShot (magicHayPickupSound);
		magnetSFXSource.Play ();
	}

	public void StopMagnetWahWah () {
		magnetSFXSource.Stop ();
	}

	public void PlayRampage () {
		_thisAudio.PlayOneShot (rampageTime[Random.Range (0, rampageTime.Length)]);
	}

	public void PlayPositive (TypeOfMans.TypesOfMans _mansType) {


		// This ouch starts the cooldown, so the HitSound inside DontOverrideAudio a moment later
		// is skipped and only one ouch sounds.
		PlayHitSound ();// General Hit Sound

		// Random.Range(0, 10) returns 0 to 9 and only 0 triggers a reply, so the person answers on
		// about one hit in ten.
		if (Random.Range (0, 10) == 0) {
			DecideIfBuckedPersonRespondsVerbally (_mansType);
		}

		//General Person-I-Just-Hit Sound
		DontOverrideAudio( goatPositive[Random.Range (0, goatPositive.Length)]);
	}

	public void PlayPositiveGender (MandemsAI.GENDER _gender, AudioSource _mansAudioSource) {
		PlayHitSound (); // General Hit Sound

		// One call in three puts a new voice clip on the source; otherwise Play below replays
		// whatever clip the source already holds.
		if (Random.Range (0, 3) == 1) {
			if (_gender == MandemsAI.GENDER.MALE) {
				_mansAudioSource.clip = audioMen [Random.Range (0, audioMen.Length)];
			} else {
				_mansAudioSource.clip = audioWomen [Random.Range (0, audioWomen.Length)];
			}
		} 
		_mansAudioSource.Play ();

		// On about half the calls the goat also reacts, but only if _thisAudio is idle.
		if (Random.Range (0, 2) == 1) {
			DontOverrideAudio (goatPositive [Random.Range (0, goatPositive.Length)]);
		}
	}

	public void PlayNegative () {
		OverrideAudio( goatNegative [Random.Range (0, goatNegative.Length)] );
	}
	
	public void PlayMixed () {
		DontOverrideAudio( goatMixed [Random.Range (0, goatMixed.Length)] );
	}

	public void PlayPolice () {
		OverrideAudio (goatPolice);
	}

	public void PlaySUPER () {
		mainMusicSource.Pause ();
		PlaySuperMusic ();
	}

	public void PlayMagnamPowerPickup () {
		_thisAudio.PlayOneShot (magicHayPickupSound);
	}

	public void PlayHitSound () {
		HitSound ();
	}

	void HitSound () {

		if (canHitOuch) {
			_thisAudio.PlayOneShot (ouch);
			canHitOuch = false;
			// Sets the flag back after 0.1 seconds; ouch calls made in between play nothing.
			StartCoroutine (ResetCanHit (0.1f));
		}
	}

	IEnumerator ResetCanHit (float delay) {
		yield return new WaitForSeconds (delay);
		canHitOuch = true;
	}

	void DontOverrideAudio (AudioClip _thisClip) {

		HitSound ();// General Hit Sound

		// While _thisAudio is busy the clip is dropped, not queued.
		if (!_thisAudio.isPlaying) { 
			_thisAudio.clip = _thisClip;
			_thisAudio.Play ();
		}
	}

	void OverrideAudio (AudioClip _thisClip) {

		HitSound ();// General Hit Sound

		_thisAudio.clip = _thisClip;
		_thisAudio.Play ();
	}

	void PlaySuperMusic () {

		// Calling this again before ResumeMusic would save magnamSUPER itself as the track to
		// return to, and the original clip and position would be lost.
		tempAudioClip = mainMusicSource.clip;
		audioClipPauseTime = mainMusicSource.time;
		mainMusicSource.clip = magnamSUPER;
		mainMusicSource.time = 0.0f;
		mainMusicSource.Play ();
	}

	public void ResumeMusic () {
		
		mainMusicSource.clip = tempAudioClip;
		mainMusicSource.time = audioClipPauseTime;
		mainMusicSource.Play ();
	}

	

	public void DecideIfBuckedPersonRespondsVerbally (TypeOfMans.TypesOfMans _buckedPerson) {

		switch (_buckedPerson) {
		case TypeOfMans.TypesOfMans.BIGGA_D:
			GoatNPeeps ( biggaD [ Random.Range (0, biggaD.Length) ] );
			break;
		case TypeOfMans.TypesOfMans.CLINTON_BLACK:
			GoatNPeeps ( clintonBlack [ Random.Range (0, clintonBlack.Length) ] );
			break;
		case TypeOfMans.TypesOfMans.DEXTER_ARMSTRONG:
			GoatNPeeps ( dexterArmstrong [ Random.Range (0, dexterArmstrong.Length) ] );
			break;
		case TypeOfMans.TypesOfMans.GARFIELD_DAVIS:
			GoatNPeeps ( garfieldDavis [ Random.Range (0, garfieldDavis.Length) ] );
			break;
		case TypeOfMans.TypesOfMans.MARION_TAYLOR:
			GoatNPeeps ( marionTaylor [ Random.Range (0, marionTaylor.Length) ] );
			break;
		case TypeOfMans.TypesOfMans.MISTY_ANNE_PALMER:
			GoatNPeeps ( mistyAnnePalmer [ Random.Range (0, mistyAnnePalmer.Length) ] );
			break;
		case TypeOfMans.TypesOfMans.PATRICIA:
			GoatNPeeps ( patriciaPenfold [ Random.Range (0, patriciaPenfold.Length) ] );
			break;
		// Person types with no clip array of their own make no verbal reply.
		default:
			break;
		}
	}

	void GoatNPeeps (AudioClip _audioToPley) {
		// PlayOneShot lets several sayings overlap on the same source.
		goatAndPeopleSayingsAudioCache.PlayOneShot (_audioToPley);
	}

	void OnDestroy () {
		// Releases the music clip that CheckLoadedCharacterMusic loaded through Resources.
		Resources.UnloadAsset (musicAudioSource.clip);
	}
}
