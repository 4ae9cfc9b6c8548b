/*
 * Runs the player goat in an endless runner. Each frame it reads axis, key and touch input and
 * pushes the rigidbody forward and sideways, and a repeating check keeps it inside the lane
 * bounds. Hits on other characters go to their AI ragdolls and are scored once per target.
 * GameOver either spends a stored halo-horns revive (pause spawners, slow the world and music,
 * then restore them in RemoveHaloHorns) or ends the run and shows the UI. Paired flags,
 * speedUp/speedDown and audioUp/audioDown, let a newly started coroutine stop an older opposite
 * one that is still changing AreaMovement.speed or music pitch.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class CarHandler : MonoBehaviour {

	/// <summary>
	/// Fraction of the remaining gap that RunDirection closes each frame in HandleInput; 0 freezes
	/// the value and 1 copies the sideways velocity straight across.
	/// </summary>
	public float turnLerpSpeed;
	/// <summary>
	/// GotBruckUpAudio reads indices 0 to 5 here, so the array needs at least six clips.
	/// </summary>
	public AudioClip[] getBruckInYourHead;
	/// <summary>
	/// ReturnRandomAudioGoat reads indices 0 to 4, so at least five clips are needed.
	/// </summary>
	public AudioClip[] bruckMansUp;
	public GameObject goatModel;
	public Animator goatAnimator;
	/// <summary>
	/// State hashes are computed once so Animator.Play can take an int instead of a state name;
	/// GameOver plays goatDeathAnimHash.
	/// </summary>
	public int goatBuckAnimHash = Animator.StringToHash("Buck Forward");
	public int goatDeathAnimHash = Animator.StringToHash("Death");
	public int goatRunningAnimHash = Animator.StringToHash("Run");
	public int goatRiseFromAshesAnimHash = Animator.StringToHash("GetUp");
	public AudioClip goatBuckMans;
	public MansSpawner keepTrackOfMansHit;
	public Rigidbody thisRigidbodyCache;
	public AudioSource audioSourceCache;
	public UICurryGoat uiCache;
	public Coins coinsCache;
	public AudioSource audioSourceMusicCache;
	public GameObject haloRespawnPFX;

	/// <summary>
	/// Smoothed sideways velocity that is fed to the animator each frame.
	/// </summary>
	private float goatRunDirection;
	private bool alreadyTurning;
	private float verticalInput;
	/// <summary>
	/// Touch direction: -1, 0 or 1. It is assigned after the torque call in HandleInput, so each
	/// frame's torque uses the previous frame's value.
	/// </summary>
	private float turnInput;
	private GameObject cameraMain;
	public static bool pause = false;
	private float constantVelocity;
	public static int camTilt;
	private int goatSpeed = 5;
	public bool displayGameOver;
	private float tempFinalTimeStore;
	private int randomGameOverNumber;
	private int tempInput;
	private Vector2 screenResolution;
	/// <summary>
	/// Static, so a value set elsewhere outlives scene reloads and is printed in Awake.
	/// </summary>
	public static CrashReport crashReports;
	/// <summary>
	/// Cancellation flags. Each world-speed or pitch coroutine loops only while its own flag stays
	/// true, and starting the opposite one clears it.
	/// </summary>
	bool speedDown;
	bool speedUp;
	bool audioDown;
	bool audioUp;
	
	private void Awake()
	{
		// All flags start true so the first coroutine of either kind can run.
		speedUp = true;
		speedDown = true;
		audioUp = true;
		audioDown = true;

		if(crashReports != null)
		{
			print("Crash report");   
			print(crashReports.text);
		}
	}
	
	private void Start () {
		// Resets the shared static speed, because SlowGameworldDown may have left it near 0 before
		// the scene was reloaded.
		AreaMovement.speed = AreaMovement.OriginalSpeed;
		constantVelocity = 0.0f;
		cameraMain = GameObject.FindGameObjectWithTag("MainCamera");
		displayGameOver = false;
		// Stored once here; TouchLocation splits the screen at half of this width.
		screenResolution = new Vector2(Screen.currentResolution.width, Screen.currentResolution.height);
		// The bounds check runs once a second, starting three seconds in, rather than every frame.
		InvokeRepeating("PositionChecker", 3f, 1f);
	}

	private void FixedUpdate()
	{
	}
		
	private void Update () {
		// Input stops once GameOver sets displayGameOver, and the revive path clears it again.
		if(!displayGameOver)
		{
			HandleInput();
		}
	}

	private IEnumerator SlowGameworldDown()
	{
		// Stops any running SpeedGameworldUp so the two coroutines don't fight over the speed.
		speedUp = false;
		AreaMovement.speed = AreaMovement.OriginalSpeed;
		while(AreaMovement.speed != 0 && speedDown)
		{
			// SmoothStep clamps t to 0..1 and eases along it. At deltaTime 0.02, t is 0.14, which
			// gives a step of about 0.053, so speed loses roughly 5% of its value per frame. It
			// only nears 0, so the loop usually ends when speedDown is cleared.
			AreaMovement.speed = Mathf.SmoothStep(AreaMovement.speed, 0, Time.deltaTime * 7f);
			yield return null;
		}
	}

	private IEnumerator SpeedGameworldUp()
	{
		// Stops a running SlowGameworldDown before ramping up from a standstill.
		speedDown = false;
		AreaMovement.speed = 0;
		// The loop ends when speed is exactly 1, or when SlowGameworldDown clears speedUp.
		while(AreaMovement.speed != 1 && speedUp)
		{
			AreaMovement.speed = Mathf.SmoothStep(AreaMovement.speed, AreaMovement.OriginalSpeed, Time.deltaTime * 7f);
			yield return null;
		}
		// Turns back on the second effect's emission, which GameOver switched off.
		References.gotBruckedFX[1].enableEmission = true;
	}

	void OnCollisionEnter(Collision other)
	{
		// Rewinds the first effect's particle system to time 0 on every collision.
		References.gotBruckedFX[0].GetComponent<ParticleSystem>().time = 0;
	}

	public void MansBruckMans(GameObject _gO, bool iIsAChackinBWAAAAAK, Vector3 enemySpeed)
	{
		// The flag picks which AI component to read from the hit object's root. That component
		// must exist there, or the calls below throw.
		if(iIsAChackinBWAAAAAK == true)
		{
			ChackinAI _currentChackinScript = _gO.transform.root.gameObject.GetComponent<ChackinAI>();
			_currentChackinScript.animatorCache.StopPlayback();
			// Freeing all constraints and disabling the capsule hands physics to the ragdoll,
			// which is launched with enemySpeed.
			_currentChackinScript._thisRigidbody.constraints = RigidbodyConstraints.None;
			_currentChackinScript._thisCapsuleCollider.enabled = false;
			_currentChackinScript.EnabledRagdollMansHitMans(enemySpeed);
		}
		else
		{
			MandemsAI _currentMandemsScript = _gO.transform.root.gameObject.GetComponent<MandemsAI>();
			_currentMandemsScript.animatorCache.StopPlayback();
			_currentMandemsScript._thisRigidbody.constraints = RigidbodyConstraints.None;
			_currentMandemsScript._thisCapsuleCollider.enabled = false;
			_currentMandemsScript.EnabledRagdollMansHitMans(enemySpeed);
		}
		TypeOfMans _currentMansDataScript = _gO.transform.root.GetComponent<TypeOfMans>();
		// This flag on the target makes sound, points, tally and combo apply only on the first
		// hit, even if the ragdoll touches again.
		if(_currentMansDataScript.MansBruckedMansAlready == false)
		{
			References.soundHandler.PlayHitSound();
			_currentMansDataScript.MansBruckedMansAlready = true;
			// Points use the combo before IncrementCombo runs. For example, worth 10 at combo 3
			// gives 10*2*3 = 60, and combo 0 gives nothing.
			References.ScoreTrackerUI.BuckPointsEarned(_currentMansDataScript.MansWorthPoints * 2 * UICurryGoat.currentComboCount);
			keepTrackOfMansHit.AddNewMandemsHit(_currentMansDataScript.MansTypeGetter());
			// Hits after game over still score but no longer grow the combo.
			if(!displayGameOver) uiCache.IncrementCombo();
		}
	}	

	private void PositionChecker()
	{
		// Past ±11 the goat snaps back to ±10.5, and local y and z are also reset to 0.
		if(transform.localPosition.x > 11f)
		{
			transform.localPosition = new Vector3(10.5f, 0f, 0f);
		}
		if(transform.localPosition.x < -11f)
		{
			transform.localPosition = new Vector3(-10.5f, 0f, 0f);
		}
	}

	public void GotBruckUpAudio()
	{
		// Index 0 always plays, layered with one extra clip chosen at random.
		audioSourceCache.PlayOneShot(getBruckInYourHead[0]);

		// Integer Range excludes its upper bound, so it returns 0 to 4. Roll 0 plays index 5, and
		// rolls 1 to 4 play the clip with the same index.
		switch(UnityEngine.Random.Range(0, 5))
		{
		case 0: 
			audioSourceCache.PlayOneShot(getBruckInYourHead[5]);
			break;
		case 1: 
			audioSourceCache.PlayOneShot(getBruckInYourHead[1]);
			break;
		case 2:	
			audioSourceCache.PlayOneShot(getBruckInYourHead[2]);
			break;
		case 3: 
			audioSourceCache.PlayOneShot(getBruckInYourHead[3]);
			break;
		case 4: 
			audioSourceCache.PlayOneShot(getBruckInYourHead[4]);
			break;
		case 5: 
			audioSourceCache.PlayOneShot(getBruckInYourHead[4]);
			break;
		}
	}
	
	private IEnumerator ResetMansTag(GameObject _gO)
	{
		// The object keeps whatever tag it has for half a second before it is marked "Mandems"
		// again.
		yield return new WaitForSeconds(0.5f);
		_gO.tag = "Mandems";
	}

	public AudioClip ReturnRandomAudioGoat()
	{
		AudioClip RandomGoat = new AudioClip();
		// Integer Range returns 0 to 4, and each value maps to the same index in bruckMansUp; the
		// placeholder clip is always replaced.
		switch (UnityEngine.Random.Range(0, 5))
		{
		case 0: 
			RandomGoat = bruckMansUp[0];
			break;
		case 1: 
			RandomGoat = bruckMansUp[1];
			break;
		case 2: 
			RandomGoat = bruckMansUp[2];
			break;
		case 3: 
			RandomGoat = bruckMansUp[3];
			break;
		case 4: 
			RandomGoat = bruckMansUp[4];
			break;
		}
		return RandomGoat;
	}


	private void DisplayEndMessage()
	{
		// The message is chosen by randomGameOverNumber, which covers cases 1 to 90. Any other
		// value leaves the crash text unchanged.
		if(displayGameOver)
		{
			switch(randomGameOverNumber)
			{
			case 86:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Ouch  ");
				break;
			case 1:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Game Over  ");
				break;
			case 2:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Crashed  ");
				break;
			case 3:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Crash 'n Burn  ");
				break;
			case 4:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Banged Up  ");
				break;
			case 5:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Ye'ouch  ");
				break;
			case 6:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("D'oh  ");
				break;
			case 7:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Woops  ");
				break;
			case 8:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Better Luck Next Time  ");
				break;
			case 9:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Try Again  ");
				break;
			case 10:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("That Hurt!  ");
				break;
			case 11:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("#%*&!  ");
				break;
			case 12:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Darn It!  ");
				break;
			case 13:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Grrrrr!  ");
				break;
			case 14:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Oh Man  ");
				break;
			case 15:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Gotta Beat That High Score  ");
				break;
			case 16:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Billy become curry  ");
				break;
			case 17:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Go Again  ");
				break;
			case 18:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Oh Come On!  ");
				break;
			case 19:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Not Fair :(  ");
				break;
			case 20:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("LAGGG!  ");
				break;
			case 21:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("No Way!  ");
				break;
			case 22:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("No Problem  ");
				break;
			case 23:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Go Again  ");
				break;
			case 24:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Not Fair!  ");
				break;
			case 25:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("I Blame Bad Collision Detection  ");
				break;
			case 26:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("I Like Turtles  ");
				break;
			case 27:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Where Billy at?!  ");
				break;
			case 28:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("BOOM!  ");
				break;
			case 29:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("All This In Only 94KB?  ");
				break;
			case 30:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("This Is Message No. 30  ");
				break;
			case 31:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("You Hit A Crate  ");
				break;
			case 32:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Pro Tip: Don't Hit The Crates!  ");
				break;
			case 33:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Crates, My Only Weakness  ");
				break;
			case 34:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("My Archemesis, The Crate  ");
				break;
			case 35:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("There Are 90 Messages In Total  ");
				break;
			case 36:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("GG  ");
				break;
			case 37:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("L0L  ");
				break;
			case 38:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Remember The R0FLC0PTER?  ");
				break;
			case 39:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Twitch Gaming FTW  ");
				break;
			case 40:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Do You Like Turtles?  ");
				break;
			case 41:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("This Is Starting To Get Ridiculous  ");
				break;
			case 42:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Wanna Go Again?  ");
				break;
			case 43:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText(":)  ");
				break;
			case 44:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Super Secret Message No. 44  ");
				break;
			case 45:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Don't Tell Anyone I Said This  ");
				break;
			case 46:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Drink More Dihydrogen Monoxide  ");
				break;
			case 47:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("'J' Does Nothing  ");
				break;
			case 48:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Ignore The Previous Message  ");
				break;
			case 49:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("...but there really WAS a cake  ");
				break;
			case 50:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("I Have 2 Cats  ");
				break;
			case 51:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Best Part? Writing These  ");
				break;
			case 52:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("'Insert Funny Quip'  ");
				break;
			case 53:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("I Have 2 Cats  ");
				break;
			case 54:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("It Hurts :(  ");
				break;
			case 55:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("I Got Nothing!  ");
				break;
			case 56:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Urgh, Writer's Block  ");
				break;
			case 57:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("You Hungry Too?  ");
				break;
			case 58:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("*Message Deleted*  ");
				break;
			case 59:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("*Memory Error* E25b7#$t  ");
				break;
			case 60:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("That Was Awesome!  ");
				break;
			case 61:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Would You Kindly Keep Playing  ");
				break;
			case 62:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Welcome To City 17  ");
				break;
			case 63:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("I Like Camera Angle 2. You?  ");
				break;
			case 64:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("*Insert More Credits*  ");
				break;
			case 65:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("1011001101000101  ");
				break;
			case 66:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Bite My Shiny Metal...  ");
				break;
			case 67:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("These Are Not The Crates You Are Looking For ");
				break;
			case 68:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Jimi Says Hi  ");
				break;
			case 69:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("You Got The Time?  ");
				break;
			case 70:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("OUTATIME " );
				break;
			case 71:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Have You Read All 90 Yet?  ");
				break;
			case 72:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Keep Playing Buddy  ");	
				break;
			case 73:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Me + Crate = Ouch  ");		
				break;
			case 74:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("You Make Something Up!  ");
				break;
			case 75:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Don't Read This " );
				break;
			case 76:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("I Like You, Do You Like Me?  ");
				break;
			case 77:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("E A D G B E  ");			
				break;
			case 78:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Hoist By Your Own Petard  ");
				break;
			case 79:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Electrons, Neutrons, Protons, Quarks, Gluons  ");
				break;
			case 80:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Osmosis Through A Semi-Permeable Membrane  ");
				break;
			case 81:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Dodos Tasted Bad. Too Much Fat  ");
				break;
			case 82:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("What More Can I Say?  ");
				break;
			case 83:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("This Is The End, Beautiful Friend  ");
				break;
			case 84:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Achilles' Last Stand  ");
				break;
			case 85:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Me bucked up by dem crates  ");
				break;
			case 87:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("You Lose  ");
				break;
			case 88:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Continue?  ");
				break;
			case 89:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Why So Serial?  ");
				break;
			case 90:
				UICurryGoat.timerGO.GetComponent<UICurryGoat>().CrashedDisplayText("Play Me Off, Keyboard Cat!  ");
				break;
			}
		}
	}

	private IEnumerator GameOverAudioPitchShiftDown()
	{
		// MoveTowards lowers pitch by 0.3 per second, so a pitch of 1 reaches 0 in about 3.3
		// seconds unless RemoveHaloHorns clears audioDown first.
		while(audioSourceMusicCache.pitch != 0 && audioDown)
		{
			audioSourceMusicCache.pitch = Mathf.MoveTowards(audioSourceMusicCache.pitch, 0, Time.deltaTime * 0.3f);
			yield return null;
		}
	}
	
	private IEnumerator RestartAudioPitchShiftUp()
	{
		// Mirrors the slowdown: the pitch climbs 0.3 per second back to 1, and the loop stops
		// early if a new GameOver clears audioUp.
		while(audioSourceMusicCache.pitch != 1 && audioUp)
		{
			audioSourceMusicCache.pitch = Mathf.MoveTowards(audioSourceMusicCache.pitch, 1,  Time.deltaTime * 0.3f);
			yield return null;
		}
	}
	
	private IEnumerator RemoveHaloHorns()
	{
		// Revive timeline: a sound at once, the rise animation and restored music after 1 second,
		// then spawners and world speed after a further 1.5 seconds.
		References.soundHandler.PlayGoatRisingFromAshes();
		yield return new WaitForSeconds(1f);
		// The animator bool starts the rise and is cleared again 1.5 seconds later.
		goatAnimator.SetBool("RiseFromTheAshes", true);
		// turn pfx on
		haloRespawnPFX.SetActive(true);
		// Clearing this lets Update read input again.
		displayGameOver = false;
		
		// Stops GameOverAudioPitchShiftDown before the pitch ramps back up.
		audioDown = false;
		audioUp = true;
		GetComponent<AudioSource>().Play();
		StartCoroutine(RestartAudioPitchShiftUp());
		
		Animation vanCache = References.van.GetComponent<Animation>();
		vanCache.Blend("VanDriving");
		// Starting VanDrivingOff at its end with speed -1 plays it backwards, which undoes the
		// drive-off blended in GameOver.
		vanCache["VanDrivingOff"].time = vanCache["VanDrivingOff"].length;
		vanCache["VanDrivingOff"].speed = -1f;
		vanCache.Play("VanDrivingOff");
		vanCache.Blend("VanDriving");
		// Stops SlowGameworldDown now; SpeedGameworldUp clears speedDown again when it starts.
		speedDown = false;
		speedUp = true;
		
		yield return new WaitForSeconds(1.5f);
		
		// Spawning resumes only after the delay, and then world speed ramps up from 0.
		References.gameLogic.GetComponent<ObstacleSpawner>().RestartSpawningCrates();
		References.gameLogic.GetComponent<MansSpawner>().RestartSpawning();
		coinsCache.RestartSpawningCrates();
		StartCoroutine(SpeedGameworldUp());
		
		goatAnimator.SetBool("RiseFromTheAshes", false);
		
		// Storing 0 under HaloHorns means the next GameOver takes the final branch, so each stored
		// revive is used once.
		EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("HaloHorns", 0);
		haloRespawnPFX.SetActive(false);
	}
	
	void ResetVanAnimation()
	{
		Animation vanCache = References.van.GetComponent<Animation>();
		// Restores forward playback from the start, which RemoveHaloHorns may have left reversed.
		vanCache["VanDrivingOff"].time = 0f;
		vanCache["VanDrivingOff"].speed = 1f;
	}

	public IEnumerator GameOver()
	{
		// Turns off the second effect's emission; SpeedGameworldUp turns it back on after a
		// revive.
		References.gotBruckedFX[1].enableEmission = false;
		// A stored value of 1 means a revive is available.
		if(EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("HaloHorns") == 1)
		{
			SaveAndLoadItemsChosen._thisSaveAndLoadItemsChosen.HaloHornGO.enabled = true;
			
			References.gameLogic.GetComponent<ObstacleSpawner>().GameOverStopSpawningCrates();
			References.gameLogic.GetComponent<MansSpawner>().GameOverStopSpawning();
			coinsCache.GameOverStopSpawningCrates();

			displayGameOver = true;
			
			goatAnimator.Play(goatDeathAnimHash);
			
			audioDown = true;
			audioUp = false;
			StartCoroutine(GameOverAudioPitchShiftDown());
			
			References.van.GetComponent<Animation>().Blend("VanDrivingOff");
			GetComponent<AudioSource>().Stop();

			// Timeline: stop everything at once, slow the world after 0.5 seconds, then begin the
			// revive 1 second after that.
			yield return new WaitForSeconds(0.5f);
			
			StartCoroutine(SlowGameworldDown());

			yield return new WaitForSeconds(1f);
			
			StartCoroutine(RemoveHaloHorns());
		}
		else
		{
			audioDown = true;
			audioUp = false;
			speedDown = true;
			// Sets the shared static gameOver flag before the play time is saved.
			UICurryGoat.gameOver = true;
			uiCache.SaveTimePlayed();
			References.gameLogic.GetComponent<ObstacleSpawner>().GameOverStopSpawningCrates();
			References.gameLogic.GetComponent<MansSpawner>().GameOverStopSpawning();
			coinsCache.GameOverStopSpawningCrates();

			goatAnimator.Play(goatDeathAnimHash);

			// The hat audio is stopped only when that stored option equals 1.
			if(EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("PoliceSelectedStandStill") == 1)
			{
				SaveAndLoadItemsChosen._thisSaveAndLoadItemsChosen.PohLeaseHatAudioSource.Stop();
			}

			displayGameOver = true;
			
			// Captures the points counter at the moment of death.
			tempFinalTimeStore = UICurryGoat.pointsCounter;
			StartCoroutine(GameOverAudioPitchShiftDown());
			
			// Reset first so that a van left reversed by an earlier revive drives off forwards.
			ResetVanAnimation();
			References.van.GetComponent<Animation>().Blend("VanDrivingOff");
			GetComponent<AudioSource>().Stop();
			
			yield return new WaitForSeconds(0.5f);
			
			StartCoroutine(SlowGameworldDown());
			
			yield return new WaitForSeconds(1f);
			
			// The end UI appears 1.5 seconds after death, once the world has begun to slow.
			References.UI.SetActive(true);
		}
	}

	private int TouchLocation()
	{
		// Each touch overwrites tempInput, so the last touch decides the result: left of half the
		// stored width gives -1, otherwise 1. No touches gives 0.
		if(Input.touchCount > 0)
		{
			for (var i = 0; i < Input.touchCount; i++) {
				if (Input.touches[i].position.x < screenResolution.x / 2)
				{
					tempInput = -1;
				}
				else
				{
					tempInput = 1;
				}
			}
		}
		else
		{
			tempInput = 0;
		}
		return tempInput;
	}

	void HandleInput() {
		Rigidbody _thisRigidbody = GetComponent<Rigidbody>();
		
		alreadyTurning = false;
		verticalInput = Input.GetAxis("Vertical");
		
		// Forward force along z is scaled by goatSpeed, and with Fire1 held it is applied twice.
		// For example, input 1 gives 5 normally and 10 with Fire1.
		if(verticalInput != 0)
		{
			if(Input.GetAxis("Fire1") != 0)
			{
				_thisRigidbody.AddForce(0, 0, verticalInput * (goatSpeed), ForceMode.Force);   
			}
			_thisRigidbody.AddForce(0, 0, verticalInput * (goatSpeed), ForceMode.Force);   
		}
		// Uses turnInput from the previous frame, since it is refreshed just below.
		_thisRigidbody.AddRelativeTorque(0, turnInput, 0);
		
		turnInput = TouchLocation();
		
		// Touch and keys add together. Holding A while touching the right half applies both ±6000
		// forces, and they cancel.
		if(turnInput > 0 || Input.GetKey(KeyCode.D))
		{
			_thisRigidbody.AddForce(6000, 0, 0);
		}
		if(turnInput < 0 || Input.GetKey(KeyCode.A))
		{
			_thisRigidbody.AddForce(-6000, 0, 0);
		}
			// Camera roll follows sideways speed at a fixed 25.84 degree pitch; velocity.x 20
			// gives a 1 degree roll.
			if(camTilt == 1)
			{
				cameraMain.transform.localRotation = Quaternion.Euler(new Vector3(25.84f, 0, _thisRigidbody.velocity.x * 0.05f));
			}
			
			// Any Jump input reloads the Main scene. Static fields such as AreaMovement.speed keep
			// their values, which Start then resets.
			if(Input.GetAxis("Jump") != 0)
			{
				Application.LoadLevel("Main");
			}
			
			// Closes turnLerpSpeed of the gap each frame. At 0.1, moving from 0 toward velocity 10
			// gives 1 after one frame.
			goatRunDirection = Mathf.Lerp(goatRunDirection, _thisRigidbody.velocity.x, turnLerpSpeed);
			goatAnimator.SetFloat("RunDirection", goatRunDirection);
		}
}
