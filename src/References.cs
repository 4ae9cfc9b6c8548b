/*
 * Makes scene objects, sounds, effects and managers reachable from any script by copying
 * Inspector-assigned instance fields into matching static fields during Awake. Awake also reads
 * stored stats and flags through PlayerPrefs and EncryptionTelsavan, hashes animator state names,
 * may load the intro tutorial prefab, and sets lighting, camera clearing and fog by the stored
 * Mode. Other scripts can use the statics only after this Awake has run, and Start then sets a
 * shared movement speed. AssignNewPhysicsLayer hands out numbered ragdoll names from a static
 * counter that Awake does not reset.
 */
using UnityEngine;

public class References : MonoBehaviour 
{
	/// <summary>
	/// Static mirrors of the Inspector fields below. They stay null until Awake copies them, so a
	/// script that reads them before this Awake runs gets null.
	/// </summary>
	public static GameObject leftSpawn;
	public static GameObject rightSpawn;
	public static GameObject goat;
	public static GameObject UI;
	
	public static GameObject mandemsLeftSpawn;
	public static GameObject mandemsRightSpawn;
	public static GameObject mandemsRightMobSpawn;
	public static GameObject mandemsLeftMobSpawn;
	public static GameObject mandemsLeftCheckpoint;
	public static GameObject mandemsRightCheckpoint;
	
	public static GameObject van;
	public static GameObject uiPoints;
	
	public static GameObject gameLogic;
	
	public GameObject _leftSpawn;
	public GameObject _rightSpawn;
	public GameObject _goat;
	public GameObject _uiCoin3D;
	public GameObject _UI;
	
	public GameObject _mandemsLeftSpawn;
	public GameObject _mandemsRightSpawn;
	public GameObject _mandemsRightMobSpawn;
	public GameObject _mandemsLeftMobSpawn;
	public GameObject _mandemsLeftCheckpoint;
	public GameObject _mandemsRightCheckpoint;
	
	public GameObject _van;
	public GameObject _uiPoints;
	
	public Camera _cam;
	public static Camera cam;
	
	public static AudioClip coinCollect;
	public AudioClip _coinCollect;
	
	public static GameObject uiCoin3D;
	
	public ParticleSystem[] _gotBruckedFX;
	public ParticleSystem[] _bruckMansUpFX;
	
	public static ParticleSystem[] gotBruckedFX;
	public static ParticleSystem[] bruckMansUpFX;
	
	public GameObject directionalLightSun;
	public GameObject goatLight;
	
	/// <summary>
	/// Counter behind AssignNewPhysicsLayer. Because it is static and Awake never resets it, it
	/// keeps counting up when the scene reloads.
	/// </summary>
	public static int physicsLayers;
	
	public static Rigidbody goatRigidbody;
	
	public UICurryGoat _ScoreTrackerUI;
	public static UICurryGoat ScoreTrackerUI;
	
	public static SoundHandler soundHandler;
	
	public SoundHandler _soundhandler;
	public MagnetSpawner _magnetSpawner;
	public static MagnetSpawner magnetSpawner;
	public MansSpawner _thisMansSpawner;
	public static MansSpawner thisMansSpawner;
	public ApplySettingsToMainGame _soundFXSource;
	public static ApplySettingsToMainGame soundFXSource;
	
	// Can Customers Animations
	public static int animationRunAway;
	public static int animationRunWithOneArmRaised;
	public static int animationRunningWithBothHandsRaised;
	public static int animationWalking;
	public static int animationStandingTalking;
	public static int animationStandingKarateKickGoat;
	public static int animationStandingHandsOnBellySwaying;
	public static int animationStandingTurnNoticeGoatJump;
	public static int animationRunningAwayTurnAroundAndLook;
	
	public GameObject goatNightLight;
	public GameObject techWatch;
	
	/// <summary>
	/// Set in Awake, and true only when the saved ViewTut value is exactly 1.
	/// </summary>
	public static bool tutorialPlay;
	
	public Material stadiumCharacterSprites;
	
	void Awake()
	{
		// Fetch player's performance stats TO display
		meshVertexData = EncryptionTelsavan._thisEncryption.FetchTheValue("HighScoreHard", false);
		bsRun = PlayerPrefs.GetInt("BestSingleRun"); // 0
		hCombo = EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("HighestCombo");
		tdRun = PlayerPrefs.GetInt("TotalDistanceRun"); // 0
		rkgitti = EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("ReklarGtti");
		watch = EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("Watch");
		
		// Animations Required
		animationRunAway = Animator.StringToHash( "RunAway" );
		// Animator calls can compare these integer hashes instead of strings. Each string must
		// match a state name in the controllers exactly, or calls made with its hash find no
		// state.
		animationRunWithOneArmRaised = Animator.StringToHash( "RunWithOneArmRaised" );
		animationStandingTalking = Animator.StringToHash( "StandingTalking" );
		animationStandingKarateKickGoat = Animator.StringToHash( "StandingKarateKickGoat" );
		animationStandingHandsOnBellySwaying = Animator.StringToHash( "StandingHandsOnBellySwaying" );
		animationStandingTurnNoticeGoatJump = Animator.StringToHash( "StandingTurnNoticeGoatJump" );
		animationRunningAwayTurnAroundAndLook = Animator.StringToHash( "RunningAwayTurnAroundAndLook" );
		animationRunningWithBothHandsRaised = Animator.StringToHash( "RunningWithBothHandsRaised" );
		animationWalking = Animator.StringToHash( "Walking" );
		
		// A missing ViewTut key reads as 0, so the tutorial prefab loads only when the key was
		// saved as 1.
		tutorialPlay = PlayerPrefs.GetInt("ViewTut") == 1 ? true : false;
		if(tutorialPlay)
		{
			// The prefab must sit in a Resources folder under this exact name, and a GameObject
			// named UI must exist in the scene, or the following lines throw.
			GameObject replay = Resources.Load<GameObject>("IntroStoryAndTutorial");
			replay = (GameObject)Instantiate(replay, Vector3.zero, Quaternion.identity);
			// Passing false keeps the prefab's local layout values instead of its world position,
			// which suits UI parented under the scene's UI object.
			replay.transform.SetParent(GameObject.Find("UI").transform, false);
		}
		
		// This is a global setting, so the cap of 30 frames per second stays in force for later
		// scenes too.
		Application.targetFrameRate = 30;
		
		magnetSpawner = _magnetSpawner;
		
		// Set Game Mode - if Low encryption return 0 for Story mode, 1 for Infinite mode
		if(EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("Mode") == 0)
		{
			// Set FX for his state of glow first time game load
			if(EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("Splintered") == 1)
			{
				// In mode 0 with Splintered set to 1, the sun stays on but turns green at half
				// intensity. Any other Splintered value swaps the sun for the goat night light.
				directionalLightSun.GetComponent<Light>().color = Color.green;
				directionalLightSun.GetComponent<Light>().intensity = 0.5f;
			}
			else
			{
				directionalLightSun.SetActive(false);
				goatNightLight.SetActive(true);
			}
			
			// Both mode-0 lighting branches end with a solid-colour camera clear and black fog.
			_cam.clearFlags = CameraClearFlags.SolidColor;
			RenderSettings.fogColor = Color.black;
			
			modeish = 0;
		}
		else
		{
			// Any stored Mode other than 0 lands here, so modeish is always either 0 or 1.
			modeish = 1;
		}
		
		// Only a stored value of exactly 1 shows the watch object.
		if(EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("Watch") == 1)
		{
			techWatch.SetActive(true);
		}
		
		soundHandler = _soundhandler;

		gameLogic = this.gameObject;

		ScoreTrackerUI = _ScoreTrackerUI;
		leftSpawn = _leftSpawn;
		rightSpawn = _rightSpawn;
		goat = _goat;

		// Requires _goat to be assigned in the Inspector. Calling GetComponent on a missing goat
		// throws, and the rest of Awake is then skipped.
		goatRigidbody = goat.GetComponent<Rigidbody>();

		coinCollect = _coinCollect;
		van = _van;

		uiCoin3D = _uiCoin3D;

		UI = _UI;
		uiPoints = _uiPoints;
		cam = _cam;
		
		soundFXSource = _soundFXSource;
		
		mandemsLeftSpawn = _mandemsLeftSpawn;
		mandemsRightSpawn = _mandemsRightSpawn;
		mandemsRightMobSpawn = _mandemsRightMobSpawn;
		mandemsLeftMobSpawn = _mandemsLeftMobSpawn;
		mandemsLeftCheckpoint = _mandemsLeftCheckpoint;
		mandemsRightCheckpoint = _mandemsRightCheckpoint;
		thisMansSpawner = _thisMansSpawner;
		
		// Copies each element reference into a new static array of the same length. The Inspector
		// arrays must not be null, or reading Length throws.
		gotBruckedFX = new ParticleSystem[_gotBruckedFX.Length];
		for(int fx =0; fx < _gotBruckedFX.Length; fx++)
		{
			gotBruckedFX[fx] = _gotBruckedFX[fx];
		}
		
		bruckMansUpFX = new ParticleSystem[_bruckMansUpFX.Length];
		for(int fx =0; fx < _bruckMansUpFX.Length; fx++)
		{
			bruckMansUpFX[fx] = _bruckMansUpFX[fx];
		}
	}
	
	void Start()
	{
		// Resets the static AreaMovement.speed to 25 each time this component starts, so a value
		// left over from an earlier scene does not carry on.
		AreaMovement.speed = 25f;
	}
	
	void Update()
	{
		
	}
	
	/// <summary>
	/// Builds the name before incrementing, so the suffix is the counter's old value. The first
	/// call returns MansRagdoll0, the next returns MansRagdoll1, and so on.
	/// </summary>
	public static string AssignNewPhysicsLayer()
	{
		string name = "MansRagdoll" + physicsLayers.ToString();
		physicsLayers++;
		return name;
	}
	
	// Stats
	public static int meshVertexData, tdRun, modeish, rkgitti, watch, hCombo, bsRun;
}
