/*
 * Runs the in-run HUD and scoring. Start clears the static stats, and while the timer runs
 * FixedUpdate adds time-based points and distance; other callers add bonus points through
 * BuckPointsEarned and EnvironmentalPointsEarned. Each running total is kept as two static floats
 * whose sum is the real value, split again at random on every addition. Pickups raise a power bar
 * through RampinFillRate, and MagnamSuperEngage drains it over the stored duration while speed and
 * the goat collider are boosted, then restores them. Combo counts, a ring of five points popups
 * and seconds played are tracked alongside.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UICurryGoat : MonoBehaviour {
		//------------------------------
		//Final stats needed
		//------------------------------
		public static int bonusPointsEarnedFromBucking;
		/// <summary>
		/// Starts at 1, so the first IncrementCombo only counts and the combo text first appears as
		/// x2.
		/// </summary>
		public static int currentComboCount = 1;
		public static int coinsCollected;
	
		//------------------------------
		//Behind-the-scenes stat stuff
		//------------------------------
		public static float pointsCounter;
		public static bool gameOver = false;
		bool beginTimer;
		public static GameObject timerGO;
	
		//------------------------------
		//UI Stuff
		//------------------------------
		public Text scoreText;
		public Text comboMetre;
		public Animation comboMetreAnimation;
		public GameObject pointsPrefab;
		Transform instantiatedPoints;
		public static int highestComboCount = 0;
		//------------------------
	
		//------------------------------
		//Magnam stuff
		//------------------------------
		public Image powerFG;
		public Image rampinLogo;
		bool magnamSuperMaxed;
		float magnamFillRateAdditive;
		float magnamDuration;
		float magnamCurrentValue;
        /// <summary>
        /// Each pair stores one total as remainder plus offset; DecryptScore and
        /// DecryptPointsCounter add them back together.
        /// </summary>
        static float numToMinusBy = 0;
        static float resultingMinusedNum = 0;
        static float pointsCounterNumToMinusBy = 0;
        static float pointsCounterResultingMinusedNum = 0;
        public GameObject magnamUI;
        public GameObject magnamFX;
		Color magnamOriginal;
		Color magnamCurrent;
		public Renderer magnamFXMaterial;
		public ParticleSystem magnamFirePFX;
		public CapsuleCollider goatCollider;
		//------------------------
	
		//------------------------------
		//References
		//------------------------------
		public SoundHandler soundHandlerCache;
		public Text[] gridPoints;
		//------------------------------
		//Power
		//------------------------------
		bool nightmode = false;
        float pointsEarnedSpeed = 6;
        int gridPointsNextOne = 0;
        int resultingMinusedNumHAX = 1;
        int numToMinusByHAX;
    //------------------------------
    static float tempMETRES = 0;

		void Start(){
			// Statics keep their values across scene loads, so every run clears them here.
			numToMinusBy = 0;
			resultingMinusedNum = 0;
			pointsCounterNumToMinusBy = 0;
			pointsCounterResultingMinusedNum = 0;
			tempMETRES = 0;
			magnamSuperMaxed = false;
			highestComboCount = 0;
			currentComboCount = 1;
			bonusPointsEarnedFromBucking = 0;
			coinsCollected = 0;
			timerGO = gameObject;
			pointsCounter = 0;
			// Only when GetCurrentScene reports 2 do the timer, the once-per-second play clock and
			// the play count start; otherwise FixedUpdate adds nothing.
			if(SaveLoadedLevel.GetCurrentScene() == 2){
				beginTimer = true;
				InvokeRepeating("AddToTimePlayed", 0, 1);
				GameStatsOverall._thisGameStats.TotalNumberOfPlays++;
			}
			gameOver = false;
		}
	
		void Awake(){
			SaveData();
			// Duration in seconds is the stored float timer plus the stored integer bonus.
			magnamDuration = EncryptionTelsavan._thisEncryption.FetchValueFloatLowEncryption("MagnamTimer") + EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("MagnamBonus");
			// The starting tint is kept so each super restarts its effect from it.
			magnamOriginal = magnamFXMaterial.material.GetColor("_TintColor");
			magnamCurrent = magnamOriginal;
			nightmode = false;
			// Mode 0 turns on night mode, which doubles points in BuckPointsEarned and
			// EnvironmentalPointsEarned.
			if(EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("Mode") == 0){
				nightmode = true;
			}
	    }
		
		public void MagnamSuperEngage(){
			StartCoroutine("DrainMagnamSuper");
		}
		
		public IEnumerator DrainMagnamSuper(){
			soundHandlerCache.PlayRampage();
			soundHandlerCache.PlaySUPER();
			magnamFX.SetActive(true);
			magnamFirePFX.enableEmission = true;
			magnamCurrent = magnamOriginal;
			magnamFXMaterial.material.SetColor("_TintColor", magnamCurrent);
			// Fill per remaining second: with an 8-second duration, 6 seconds left gives a fill of
			// 0.75.
			float EachSecondIsWorth = 1.0f / magnamDuration;
			magnamUI.transform.SetAsFirstSibling();
			magnamUI.SetActive(true);
			magnamCurrentValue = magnamDuration;
			powerFG.fillAmount = 1;
            MagnetSpawner.magnamSuperActive = true;
            AreaMovement.speed = AreaMovement.OriginalSpeed * 1.3F;
			goatCollider.radius = 1.5F;
			goatCollider.center = new Vector3(0, 1.0F, 0.29F);
			// Counts down one unit per second; a duration of 0 or less skips the drain entirely.
			while(magnamCurrentValue > 0){
				magnamCurrentValue = Mathf.MoveTowards(magnamCurrentValue, 0, Time.deltaTime);
				powerFG.fillAmount = EachSecondIsWorth * magnamCurrentValue;
				yield return null;
			}
			
			magnamFirePFX.enableEmission = false;
			
			// The tint alpha fades at 1 per second, and MoveTowards lands exactly on 0, so the
			// inequality test ends the loop.
			while(magnamCurrent.a != 0){
				magnamCurrent.a = Mathf.MoveTowards(magnamCurrent.a, 0, Time.deltaTime);
				magnamFXMaterial.material.SetColor("_TintColor", magnamCurrent);
				yield return null;
			}
            // Restores normal speed and collider, hides the effect, and clears the maxed flag and
            // fill target so the bar can charge again.
            MagnetSpawner.magnamSuperActive = false;
            soundHandlerCache.ResumeMusic();
			AreaMovement.speed = AreaMovement.OriginalSpeed;
			goatCollider.radius = 0.5F;
			goatCollider.center = new Vector3(0, 0.3F, 0.29F);
			magnamFX.SetActive(false);
			magnamUI.SetActive(false);
			magnamSuperMaxed = false;
			magnamFillRateAdditive = 0;
		}
		
		/// <summary>
		/// Rounds up, so 12.3 points reports "13", while ChallengesScore truncates the same value
		/// to 12.
		/// </summary>
		public static string FinalScore(){
			return Mathf.Ceil(DecryptPointsCounter()).ToString();
		}
	
		public static string FinalDistance(){
            return Mathf.Ceil(tempMETRES).ToString();
		}
	
		public static string FinalCoins(){
			return coinsCollected.ToString();
		}
		
		public int ChallengesScore(){
			return (int)DecryptPointsCounter();
		}
		
		public float ChallengesDistance(){
            return Mathf.Ceil(tempMETRES);
		}
		
		public int ChallengesFetchHighestCombo(){
			return highestComboCount;
		}
	
		public static void CoinEarnedCounter(){
			coinsCollected++;
		}
	
		public void StartCoroutineRampFillPerson(){
			// Once the bar is full, further pickups are ignored until DrainMagnamSuper clears the
			// flag.
			if(powerFG.fillAmount >= 1){
				magnamSuperMaxed = true;
			}
			if(!magnamSuperMaxed){
				// Each person raises the target by 0.04, clamped to 1, so 25 fill the bar;
				// restarting the coroutine keeps a single animation running.
				magnamFillRateAdditive = Mathf.Clamp01(magnamFillRateAdditive + 0.04F);
				StopCoroutine("RampinFillRate");
				StartCoroutine("RampinFillRate");
			}
		}
	
		public void StartCoroutineRampFillBottle(){
			if(powerFG.fillAmount >= 1){
				magnamSuperMaxed = true;
			}
			if(!magnamSuperMaxed){
				// A bottle adds 0.25, so four bottles fill an empty bar.
				magnamFillRateAdditive = Mathf.Clamp01(magnamFillRateAdditive + 0.25F);
				StopCoroutine("RampinFillRate");
				StartCoroutine("RampinFillRate");
			}
		}
		
		public IEnumerator RampinFillRate(){
			// Moves the bar up toward the target at 0.6 per second and never lowers it.
			while(magnamFillRateAdditive > powerFG.fillAmount){
				powerFG.fillAmount = Mathf.MoveTowards(powerFG.fillAmount, magnamFillRateAdditive, Time.deltaTime * 0.6F);
				yield return null;
			}
		}
		
		public void IncrementCombo(){
			// The combo is shown and the best combo recorded only when the count is already above
			// 1: the first call moves 1 to 2, and the next shows x2.
			if(currentComboCount > 1){
				DrawComboUI();
				if(currentComboCount > highestComboCount){
					highestComboCount = currentComboCount;
				}
			}
			currentComboCount++;
		}
	
		void DrawComboUI(){
			comboMetreAnimation.Rewind();
			comboMetreAnimation.Play("UIComboAlpha");
			comboMetre.text = "x" + currentComboCount.ToString();
			// Each display restarts the 1.6-second timer; when it expires the count returns to 1.
			if(resetComboCoroutine != null)StopCoroutine(resetComboCoroutine);
			resetComboCoroutine = ResetComboCounter(1.6F);
			StartCoroutine(resetComboCoroutine);
		}
		
		IEnumerator resetComboCoroutine;
		IEnumerator ienumCache2;
		
		IEnumerator ResetComboCounter(float delay){
			yield return new WaitForSeconds(delay);
			currentComboCount = 1;
		}

		void SaveData(){
			// First launch only: marks save data as present and stores a hard-mode high score of
			// 0.
			if(!PlayerPrefs.HasKey("SaveData")){
				PlayerPrefs.SetInt("SaveData", 1);
				EncryptionTelsavan._thisEncryption.EncryptThisDataInt("HighScoreHard", 0);
			}
		}
	
	
	/// <summary>
	/// Integer form of the EncryptScore split, drawing the offset from 1 to below twice the sum and
	/// printing each step.
	/// </summary>
	void EncryptScoreHAX(int _pointsToAdd){
		resultingMinusedNumHAX += numToMinusByHAX;
		print (1 + ": " + resultingMinusedNumHAX + " " + numToMinusByHAX);
		resultingMinusedNumHAX += _pointsToAdd;
		print (2 + ": " + resultingMinusedNumHAX + " " + numToMinusByHAX);
		numToMinusByHAX = Random.Range(1 , resultingMinusedNumHAX * 2);
		print (3 + ": " + resultingMinusedNumHAX + " " + numToMinusByHAX);
		resultingMinusedNumHAX -= numToMinusByHAX;
		print (4 + ": " + resultingMinusedNumHAX + " " + numToMinusByHAX);
	}
	
	
	void FixedUpdate(){
		if(beginTimer && !gameOver){
			// Inside FixedUpdate, deltaTime is the fixed step, so score and distance both grow by
			// pointsEarnedSpeed, 6, per second.
			EncryptPointsCounter(Time.deltaTime * pointsEarnedSpeed);
			tempMETRES += Time.deltaTime * pointsEarnedSpeed;
			UpdateUITexts();	
		}
	}
	
	public void SaveTimePlayed(){
		CancelInvoke("AddToTimePlayed");
		// Adds the whole seconds counted this run to the stored lifetime total, then zeroes the
		// counter, so a second call adds nothing.
		EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("TotalSecondsPlayed", EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("TotalSecondsPlayed") + (int)timePlayedTemp);
		timePlayedTemp = 0;
	}
	
		
		
		
		
		
		
		
		void AddToTimePlayed(){
			timePlayedTemp++;
		}
		
		
	float timePlayedTemp;
	
	
	void EncryptScore(int _pointsToAdd)
    {
		resultingMinusedNum += numToMinusBy;
		resultingMinusedNum += _pointsToAdd;
		// Splits the total again with a random offset between half and twice it: a total of 10 and
		// an offset of 12 leave -2 stored, and -2 + 12 gives back 10.
		numToMinusBy = UnityEngine.Random.Range(resultingMinusedNum /2, resultingMinusedNum *2);
		resultingMinusedNum -= numToMinusBy;
	}

    float DecryptScore()
    {
        return resultingMinusedNum + numToMinusBy;
    }

    void EncryptPointsCounter(float _pointsToAdd)
    {
        pointsCounterResultingMinusedNum += pointsCounterNumToMinusBy;
        pointsCounterResultingMinusedNum += _pointsToAdd;
        // Same split as EncryptScore, kept in floats so fractional time-based points are not lost.
        pointsCounterNumToMinusBy = UnityEngine.Random.Range(pointsCounterResultingMinusedNum / 2, pointsCounterResultingMinusedNum * 2);
        pointsCounterResultingMinusedNum -= pointsCounterNumToMinusBy;
    }

    static float DecryptPointsCounter()
    {
        return pointsCounterResultingMinusedNum + pointsCounterNumToMinusBy;
    }

    public void BuckPointsEarned(int _pointsEarned)
    {
        // Night mode doubles the award; bucking points go into both the displayed counter and the
        // separate score pair, while environmental points go only into the counter.
        _pointsEarned = nightmode ? _pointsEarned * 2 : _pointsEarned;
        EncryptPointsCounter(_pointsEarned);
        EncryptScore(_pointsEarned);
        SpawnPointsEarned(_pointsEarned);
    }

    public void EnvironmentalPointsEarned(int _pointsEarned)
    {
        _pointsEarned = nightmode ? _pointsEarned * 2 : _pointsEarned;
        EncryptPointsCounter(_pointsEarned);
        SpawnPointsEarned(_pointsEarned);
    }

    //decrypte score and update UI afterwards
    void UpdateUITexts()
    {
        // The format groups thousands and still prints 0 for a zero score; 1234567 shows as
        // 1,234,567 where commas separate groups.
        scoreText.text = "Score: " + ((int)DecryptPointsCounter()).ToString("###,###,###,###,###,##0");
	}
		
	public void CrashedDisplayText(string _message){
	}
		
	public void DrizzableGridPoint(int _thisPoint){
		gridPoints[_thisPoint].gameObject.SetActive(false);
	}
	
	public void SpawnPointsEarned(int _pointsWorth){
		// A slot that is still showing is switched off first, so switching it back on runs its
		// enable logic again.
		if(gridPoints[gridPointsNextOne].IsActive()){
			gridPoints[gridPointsNextOne].gameObject.SetActive(false);
		}
		gridPoints[gridPointsNextOne].text = "+" + _pointsWorth.ToString();
		gridPoints[gridPointsNextOne].transform.SetAsFirstSibling();
		gridPoints[gridPointsNextOne].gameObject.SetActive(true);
		// Cycles through slots 0 to 4, so gridPoints needs at least five entries.
		gridPointsNextOne = gridPointsNextOne+1>=5?0:gridPointsNextOne+1;
	}
}
