using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MagnetSpawner : MonoBehaviour {

	//-------------------VARIABLES --------------------------
	public Transform magnetPrefab;
	Vector3[] possibleSpawnPositions = new Vector3[2];

	float magnetDuration;
	float magnetCurrentValue;
	float magicDuration;
	float magicCurrentValue;
	public Image magnetFill;
	public Image magicHayFill;
	public GameObject magnetUI;
	public GameObject magicHayUI;
	public GameObject magnetAIScriptCache;
	public static bool magnamSuperActive;
	public GameObject particleFX;
	public ParticleSystem pFX;
	public SoundHandler soundHandlerCache;
	public AudioReverbFilter thisReverb;

	public float MagnetCurrentValue
	{
		get { return magnetCurrentValue; }
	}

	//------------------------AWAKE ------------------------
	void Awake () 
	{
		Time.timeScale = 1.0f;
		magnamSuperActive = false;
		//wait x seconds before spawning the magnets
		StartCoroutine(SpawnMagnet(Random.Range(5,15)));
		//Figure out the duration of the magnet powerup using data from player prefs
		magnetDuration = EncryptionTelsavan._thisEncryption.FetchValueFloatLowEncryption("MagnetTimer") +  
			EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("MagnetBonus");
		//Figure out the duration of the magic hay powerup using data from player perfs
		magicDuration = EncryptionTelsavan._thisEncryption.FetchValueFloatLowEncryption("MagicTimer") + 
			EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("HerbBonus");
		magicDuration /= 2.0f;
	}

	void Start()
	{
		//Set up the positions where the magnet can spawn
		possibleSpawnPositions[0] = References.leftSpawn.transform.position;
		possibleSpawnPositions[1] = References.rightSpawn.transform.position;
	}

	public void ActivateMagicHayCo()
	{
		//Play a sound and Activate the Magic Hay Effect
		References.soundHandler.PlayMagnamPowerPickup();
		StartCoroutine(ActivateMagicHay());
	}

	public void ActivateMagnetCo()
	{
		//Play a sound and ACtivate the Magnet effect
		References.soundHandler.PlayMagnamPowerPickup();
		StartCoroutine(ActivateMagnet());
	}

	//---------------- MAGIC GRASSES FUNCTION------------------
	public IEnumerator ActivateMagicHay()
	{
		//sepcify the initial values to start with
		magicHayFill.fillAmount = 1.0f;
		float EachSecondIsWorth = 2.0f/magicDuration;
		EachSecondIsWorth *= 2.0f;
		Time.fixedDeltaTime = 0.01f;
		magicCurrentValue = 1.0f;
		//show teh magic hay effect
		magicHayUI.transform.SetAsFirstSibling();
		magicHayUI.SetActive(true);
		//turn on the slowmo effect
		thisReverb.enabled = true;
		//slow motion effection is active
		while(magicCurrentValue > 0.0f)
		{
			//so long as the powerup time is still not over yet, 
			//keep reducing the value that the UI is tracking by time elapsed
			magicCurrentValue = 
				Mathf.MoveTowards(magicCurrentValue, 0.0f, Time.deltaTime/magicDuration);
			//update the uis fill bar value to match the value it is tracking
			magicHayFill.fillAmount = magicCurrentValue;
			//move towards a slowmo effect value, we don't want to go
			//too slow where teh user can not play since they want to eat boxes
			if(Time.timeScale > 0.5f)
				Time.timeScale = Mathf.MoveTowards(Time.timeScale, 0.5f, Time.deltaTime);
			//lastly, move the field of view of the camera to change depth perception
			//so that the user is more apt to dodging things.
			if(References.cam.fieldOfView < 90.0f)
				References.cam.fieldOfView = Mathf.MoveTowards(References.cam.fieldOfView, 90.0f, Time.deltaTime * 20.0f); 
			//change the audio based on change in time
			if(References.soundHandler.mainMusicSource.pitch != 0.8f)
			{
				//move towards a pitch where things sound lower in tones
				References.soundHandler.mainMusicSource.pitch = 
					Mathf.MoveTowards(References.soundHandler.mainMusicSource.pitch, 0.8f, Time.deltaTime * 0.3f);
				References.soundHandler._thisAudio.pitch = 
					Mathf.MoveTowards(References.soundHandler._thisAudio.pitch, 0.6f, Time.deltaTime * 0.6f);
				References.soundFXSource.soundFXAudio.pitch = 
					Mathf.MoveTowards(References.soundFXSource.soundFXAudio.pitch, 0.8f, Time.deltaTime * 0.3f);
				References.soundFXSource.soundFXAudio2.pitch = 
					Mathf.MoveTowards(References.soundFXSource.soundFXAudio2.pitch, 0.8f, Time.deltaTime * 0.3f);
				References.soundFXSource.soundFXAudio3.pitch = 
					Mathf.MoveTowards(References.soundFXSource.soundFXAudio3.pitch, 0.8f, Time.deltaTime * 0.3f);
				References.soundFXSource.soundFXAudio4.pitch = 
					Mathf.MoveTowards(References.soundFXSource.soundFXAudio4.pitch, 0.8f, Time.deltaTime * 0.3f);
			}
			//brief period padding
			yield return null;
		}

		//at this point the magic hay powerup is over
		//hide the magic hay powerup UI
		magicHayUI.SetActive(false);
		//bring back the timescale to normal
		Time.fixedDeltaTime = 0.02f;
		while(Time.timeScale < 1.0f)
		{
			//slowly bring it back so that when it snaps back to normal it is not so
			//drastic of an effect
			Time.timeScale = Mathf.MoveTowards(Time.timeScale, 1.0f, Time.deltaTime * 2.0f);
			//time padding
			yield return null;
		}
		float pitchToShiftTo = 1.0f;
		//slowly bring back the field of view to normal to make
		//the players perception of depth return back to normal
		while(References.cam.fieldOfView > 70.0f)
		{
			//move towards 70 fov that is visible on the mobile display
			References.cam.fieldOfView = Mathf.MoveTowards(References.cam.fieldOfView, 70.0f, Time.deltaTime * 15.0f);
			//brief pad
			yield return null;
			//return the pitch back to normal to not have a distortion based audio impact
			if(References.soundHandler.mainMusicSource.pitch != 1.0f)
			{
				References.soundHandler.mainMusicSource.pitch = 
					Mathf.MoveTowards(References.soundHandler.mainMusicSource.pitch, 1.0f, Time.deltaTime * 0.3f);
				References.soundHandler._thisAudio.pitch = 
					Mathf.MoveTowards(References.soundHandler._thisAudio.pitch, 
					                  pitchToShiftTo, Time.deltaTime * 0.3f);
				References.soundFXSource.soundFXAudio.pitch = 
					Mathf.MoveTowards(References.soundFXSource.soundFXAudio.pitch, 1.0f, Time.deltaTime * 0.3f);
				References.soundFXSource.soundFXAudio2.pitch = 
					Mathf.MoveTowards(References.soundFXSource.soundFXAudio2.pitch, 1.0f, Time.deltaTime * 0.3f);
				References.soundFXSource.soundFXAudio3.pitch = 
					Mathf.MoveTowards(References.soundFXSource.soundFXAudio3.pitch, 1.0f, Time.deltaTime * 0.3f);
				References.soundFXSource.soundFXAudio4.pitch = 
					Mathf.MoveTowards(References.soundFXSource.soundFXAudio4.pitch, 1.0f, Time.deltaTime * 0.3f);
			}
		}
		//disable the audio reverb
		thisReverb.enabled = false;
		//manually set all the audio pitch back to final 
		//state just incase some little audio tic is off from being 1
		References.soundFXSource.soundFXAudio.pitch = 1.0f;
		References.soundFXSource.soundFXAudio2.pitch = 1.0f;
		References.soundFXSource.soundFXAudio3.pitch =1.0f;
		References.soundFXSource.soundFXAudio4.pitch = 1.0f;
		References.soundHandler.mainMusicSource.pitch = 1.0f;
		References.soundHandler._thisAudio.pitch = 1.0f;
		//set the fov back to regular
		References.cam.fieldOfView =  70.0f;
		//manually reset the time scale to normaL
		Time.timeScale = 1.0f;
	}


	//------------------------ MAGNET FUNCTION ----------------------
	public IEnumerator ActivateMagnet()
	{
		//play wah wah wah sound
		soundHandlerCache.PlayMagnetWahWah();
		//activate particle effects
		particleFX.SetActive(true);
		pFX.enableEmission = true;
		//turn on the magnet
		magnetAIScriptCache.SetActive(true);
		//show the UI
		magnetUI.transform.SetAsFirstSibling();
		magnetUI.SetActive(true);
		//initialize magnet UI fill amount to be full bar
		magnetFill.fillAmount = 1.0f;

		//for every second that passes, the ui goes down like a clock going down
		float EachSecondIsWorth = 1.0f/magnetDuration;
		//fill amount is this now
		magnetCurrentValue = magnetDuration;
		//for the duration of the magnet
		while(magnetCurrentValue > 0.0f)
		{
			//reduce the fill amount over time
			magnetCurrentValue = Mathf.MoveTowards(magnetCurrentValue, 0.0f, Time.deltaTime);
			//set the UI fill bar to represent the time remaining
			magnetFill.fillAmount = EachSecondIsWorth * magnetCurrentValue;
			//padding
			yield return null;
		}
		//case for when the magnet effect is finished its ducation
		//turn off the AI script
		magnetAIScriptCache.SetActive(false);
		//hide the UI
		magnetUI.SetActive(false);
		//stop emitting particles
		pFX.enableEmission = false;
		//disable the particle effects a few secods after
		StartCoroutine(DisableFX(2.0f));
	}

	//for a few seconds after the magnet is activated or after it is collected, 
	//keep the game object active to see the particle effect die out
	IEnumerator DisableFX(float delay)
	{
		yield return new WaitForSeconds(delay);
		//disable the obj
		particleFX.SetActive(false);
		//stop playing the magnet sound
		soundHandlerCache.StopMagnetWahWah();
	}
	
	//--------------- SPAWNING THE MAGNETS/MAGIC HAY --------------
	IEnumerator SpawnMagnet(float delay)
	{
		yield return new WaitForSeconds(delay);
		EZ_Pooling.EZ_PoolManager.Spawn(magnetPrefab, SelectRandomPosition(), Quaternion.identity);
		StartCoroutine(SpawnMagnet(Random.Range((magnetDuration + 2.0f) , magnetDuration + 10.0f)));
	}

	//Select a random spawn position between the left and right lanes.
	Vector3 SelectRandomPosition()
	{
		Vector3 toReturn = new Vector3(Random.Range(possibleSpawnPositions[0].x, possibleSpawnPositions[1].x), 
		                               0.7f, 
		                               possibleSpawnPositions[0].z);
		return toReturn;
	}

}
