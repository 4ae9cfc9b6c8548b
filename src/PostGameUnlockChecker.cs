/*
 * Works out, once a game ends, which areas and characters the finished run newly unlocks, records
 * each one in the gallery store, and then shows them one at a time in an animated window. OnEnable
 * either plays the challenge-complete animation or calls CheckForAllUnlocksNow. That method
 * rebuilds two queues, unlockedCharacterIDs and unlockedAreaIDs, and shows the first entry, with
 * characters ahead of areas. Each close button pays the shown item's bonus coins and starts a
 * coroutine that shows the next queued entry 0.5s later. Once both queues are empty,
 * LoadPostScreenNow opens the post-game screen.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Creates needed instances and loads all names and details.
/// Abstracts child object to parent object and adds it to potentialy unlocked characters
/// Any characters with unlocked criteria are unlocked at this point
/// </summary>
public class PostGameUnlockChecker : MonoBehaviour
{
    /// <summary>
    /// Activated by LoadPostScreenNow once every queued unlock has been shown, or at once when
    /// there is none.
    /// </summary>
    public GameObject postGameGO;
    /// <summary>
    /// The window's Image height is set to 588 for a character and 685 for an area, and its width
    /// is read back each time so only the height changes.
    /// </summary>
    public GameObject unlockedNewCharWindowAnimationGO;
    /// <summary>
    /// Its unlock flags are overwritten from the gallery store in InitialiseAreas, and its per-area
    /// distance, name, description and bonus coin lookups are indexed by the same area IDs that
    /// fill unlockedAreaIDs.
    /// </summary>
    private AreaDetails allAreas = new AreaDetails();
    /// <summary>
    /// Fetched again on each check. It is indexed with values from unlockedCharacterIDs, which are
    /// CharacterID values, so a character's list position must equal its CharacterID.
    /// </summary>
    private System.Collections.Generic.List<CharacterParent> allCharacters;

    /// <summary>
    /// The five lists below hold still-locked characters sorted by unlock type, and they are
    /// cleared and refilled on every CheckForAllUnlocksNow. BUCK_ALL characters are held as
    /// CharacterChildBuck as well.
    /// </summary>
    private System.Collections.Generic.List<CharacterChildLevel> charLevels = new System.Collections.Generic.List<CharacterChildLevel>();
	private System.Collections.Generic.List<CharacterChildBreak> charBreak= new System.Collections.Generic.List<CharacterChildBreak>();
	private System.Collections.Generic.List<CharacterChildBuck> charBuck= new System.Collections.Generic.List<CharacterChildBuck>();
	private System.Collections.Generic.List<CharacterChildRun> charRun= new System.Collections.Generic.List<CharacterChildRun>();
	private System.Collections.Generic.List<CharacterChildBuck> charBuckAll = new System.Collections.Generic.List<CharacterChildBuck>();

    private System.Collections.Generic.List<CharacterParent> unlockedCharactersList = new System.Collections.Generic.List<CharacterParent>();
	/// <summary>
	/// FIFO queue of character IDs still to show. Index 0 is the one on screen, and it is removed
	/// only after every method that reads it has run.
	/// </summary>
	private System.Collections.Generic.List<int> unlockedCharacterIDs= new System.Collections.Generic.List<int>();
    /// <summary>
    /// FIFO queue of area IDs still to show, handled the same way as the character queue.
    /// </summary>
    private System.Collections.Generic.List<int> unlockedAreaIDs = new System.Collections.Generic.List<int>();

    /// <summary>
    /// Rewound before each Play so every queued item opens the window from the start of the clip.
    /// </summary>
    public Animation thisAnimation;
    /// <summary>
    /// The model clone currently on screen. WaitForCoinBurstDelay destroys it before instantiating
    /// the next character.
    /// </summary>
    private GameObject instantiatedChar;

    public GameObject renderToTextureCamera;
    public GameObject loadModelHere;
    public GameObject particleEffectsGO;
    public ParticleSystem[] confetti;

    /// <summary>
    /// Faded from alpha 0 up to just over 0.5 by ColorAlphaIn each time the component is enabled.
    /// </summary>
    public Image whiteAlphaImage;
    public Image areaUnlockedImage; //loaded in as a resource

    /// <summary>
    /// Working colour advanced by ColorAlphaIn. It must start equal to whiteAlphaImage.color,
    /// because the loop tests the image but steps this copy.
    /// </summary>
    private Color colorNow;
    private Color fullAlpha;


    public Text charName;
    public Text charDescription;

    /// <summary>
    /// How many queued characters or areas remain to be shown. Each show decrements it alongside
    /// RemoveAt(0).
    /// </summary>
    private int numberOfUnlockedCharacters;
    private int numberOfUnlockedAreas;

    public AudioSource _thisAudio;
    public AudioClip yeySFX;

    public GameObject coinPFX;
    public GameObject renderView3DCharactersImage;

    public GameObject areaUnlockedGOsGroup;
    public Text unlockTaskCompletedDescription;
    public RawImage unlockTaskCompletedSquigglyLine;

    public GameObject bonusCoinsGO;

    /// <summary>
    /// Set each time an item is shown, recording whether the window currently holds a character or
    /// an area.
    /// </summary>
    private bool characterUnlockedNotArea;

    public Text areaCoinAmount;
    public Text areaPeopleAmount;
    public Text unlockNumber;

    public CharacterUnlockBonusCoinAI characterUnlockBonusCoinAICache;

    /// <summary>
    /// Bonus coins of the item currently shown. It is captured while the ID is still at the queue
    /// front and paid out when the window is closed.
    /// </summary>
    private int bonusCoinsEarnedPreDelete;

    /// <summary>
    /// Both counts start at the number already unlocked in the gallery store, taken before this
    /// pass records new unlocks, and gain one per item shown. With 5 characters already unlocked,
    /// the first new one reads "6 of 40".
    /// </summary>
    private int unlockedAreaCount;
    private int unlockCharacterCount;

    //challenge complete
    private bool challengeCompreted;
    /// <summary>
    /// Challenge details stored by ChallengeCompreted. Only challengeValue is paid out, in
    /// CloseUnlockedChallengeWindow.
    /// </summary>
    private string challengeNumber;
    private string challengeDescription;
    private int challengeValue;
    public Animation challengeCompretedAnimation;

    public GameObject challengeCloseGO;
    //challenge complete

    private int _Level;
    public AudioClip coinsBurst;

    /// <summary>
    /// Must be called before this component is enabled, because OnEnable reads the flag to choose
    /// the challenge window over the unlock check.
    /// </summary>
    public void ChallengeCompreted(string _challengeNumber, string _challengeDescription, int _challengeValue)
    {
        challengeCompreted = true;
        challengeNumber = _challengeNumber;
        challengeDescription = _challengeDescription;
        challengeValue = _challengeValue;
    }


    /// <summary>
    /// MoveTowards steps alpha by Time.deltaTime, which is one unit per second, toward 0.51.
    /// Because the target lies above the 0.5 loop bound, the loop is sure to end, taking about half
    /// a second from alpha 0.
    /// </summary>
    private IEnumerator ColorAlphaIn()
    {
        while(whiteAlphaImage.color.a < 0.5f)
        {
            colorNow.a = Mathf.MoveTowards(colorNow.a, 0.51f, Time.deltaTime);
            whiteAlphaImage.color = colorNow;
            yield return null;
        }
    }

    /// <summary>
    /// Draws the underline beneath the requirement text. The UV width is zeroed first so nothing
    /// shows during the 2s wait, then the rect and UV widths grow together over 0.5s.
    /// </summary>
    private IEnumerator AnimateSquigglyLine()
    {
        Rect tempUvRect = unlockTaskCompletedSquigglyLine.uvRect;
        tempUvRect.width = 0.0f;
        unlockTaskCompletedSquigglyLine.uvRect = tempUvRect;

        //resize image to size of text to ensure enough space
        float textSize = unlockTaskCompletedDescription.preferredWidth;
        //text size has a bunch of built in white space at the end before the next character so need to add. 10% larger than text value to allow for this
        textSize *= 1.1f;

        // The UV width is kept at the rect width divided by 200 for the whole animation, so the
        // texture scale stays fixed as the line extends. With preferredWidth 300, textSize is 330
        // and the final UV width is 1.65.
        float tempImageSizePerPixel = (textSize / 200.0f);
        float staticSize = tempImageSizePerPixel;

        float tempY = unlockTaskCompletedSquigglyLine.rectTransform.sizeDelta.y;
        float tempYImage = unlockTaskCompletedSquigglyLine.uvRect.y;

        float tempLeft = unlockTaskCompletedSquigglyLine.uvRect.position.x;
        float tempTop = unlockTaskCompletedSquigglyLine.uvRect.position.y;
        // The line is moved left by half its final width, with x fixed at 7.
        unlockTaskCompletedSquigglyLine.transform.localPosition = new Vector3(-textSize/2.0f, 7.0f, 0.0f);

        float perc = 0.0f;
        float lerpTime = 0.5f;
        float currentLerpTime = 0.0f;

        //wait for description box to finish expanding before animating underline
        yield return new WaitForSeconds(2.0f);
       

        while (perc < 1.0f)
        {
            currentLerpTime += Time.deltaTime;
            // perc can pass 1 on the last frame. Mathf.Lerp clamps t to 0..1, so the final size is
            // exactly textSize and the loop then ends.
            perc = currentLerpTime/lerpTime;
            tempImageSizePerPixel = Mathf.Lerp(0, textSize, perc);
            unlockTaskCompletedSquigglyLine.rectTransform.sizeDelta = new Vector2(tempImageSizePerPixel, tempY);
            tempUvRect.width = Mathf.Lerp(0, staticSize, perc);
            unlockTaskCompletedSquigglyLine.uvRect = tempUvRect;
            yield return null;
        }
    }

    /// <summary>
    /// Counts the areas already unlocked, then copies every stored flag into allAreas. Any
    /// still-locked area whose distance threshold is met gets unlocked and queued.
    /// </summary>
    private void InitialiseAreas()
    {

        // Indexed by keys 0 up to AreaCount()-1, so a missing key makes the Dictionary indexer
        // throw KeyNotFoundException.
        System.Collections.Generic.Dictionary<int, bool> _AreaUnlocked = GalleryUnlockedItems._thisGalleryUnlockedItems.FetchListOfUnlockedAreas();
		for (int i = 0; i < _AreaUnlocked.Count; i++) {
		if(_AreaUnlocked[i])
		{
			unlockedAreaCount++;
		}
        }

		for (int i = 0; i < allAreas.AreaCount(); i++) {
            allAreas.areaUnlocked[i] = _AreaUnlocked[i];

            // Adds this run's distance to the stored total. For example, a total of 4000 plus a
            // run of 1200 gives 5200, which meets a threshold of 5000. FinalDistance must return
            // an integer string, or int.Parse throws.
            if (GameStatsOverall._thisGameStats.TotalMetresRun + int.Parse(UICurryGoat.FinalDistance()) >= allAreas.areaUnlockDistanceToRun(i) && !allAreas.areaUnlocked[i])
            {
                numberOfUnlockedAreas++;
                // Recorded in the store at once, so the area stays unlocked even if the window is
                // never closed.
                GalleryUnlockedItems._thisGalleryUnlockedItems.UnlockNewArea(i);
                unlockedAreaIDs.Add(i);
            }
		}
    }

    /// <summary>
    /// Speed is reset to 1 because CloseUnlockedChallengeWindow leaves it at -1 to play the clip
    /// backwards. Without the reset, the next opening would run in reverse.
    /// </summary>
    private void ChallengeCompretedPlayAnim()
    {
        
        challengeCompretedAnimation["PostGameComprete"].speed = 1.0f;
        challengeCompretedAnimation.Play();
        challengeCloseGO.SetActive(true);
    }


    /// <summary>
    /// Resets every counter, queue and bucket first, because this runs on each enable and again
    /// after the challenge window. Stale entries would otherwise be shown twice.
    /// </summary>
    private void CheckForAllUnlocksNow()
    {
		numberOfUnlockedAreas = 0;
        unlockedAreaCount = 0;
        unlockedAreaIDs.Clear();
		InitialiseAreas();

        numberOfUnlockedCharacters = 0;
        unlockCharacterCount = 0;
        unlockedCharacterIDs.Clear();
        charLevels.Clear();
        charBuck.Clear();
        charBreak.Clear();
        charRun.Clear();
        charBuckAll.Clear();
        GameStatsOverall._thisGameStats.SaveCoinsEarned();

        // The bucket and check order below (level, buck, break, run, buck-all) decides the order
        // in which new characters appear in the queue.
        allCharacters = InitialiseAllCharacters._thisInitialiseAllChars.FetchAllCharacters();


		System.Collections.Generic.Dictionary<int, bool> _charactersUnlocked = GalleryUnlockedItems._thisGalleryUnlockedItems.FetchListOfUnlockedCharacters();
		
		
		for (int i = 0; i < _charactersUnlocked.Count; i++) {
		if(_charactersUnlocked[i])
		{
			unlockCharacterCount++;
		}
        }
		
        // Each character has one unlockType, so it lands in at most one bucket. Each cast assumes
        // that type's objects really are the matching subclass, and a mismatch throws
        // InvalidCastException.
        foreach (CharacterParent cc in allCharacters)
        {
            if (!cc.CharacterUnlocked && cc.unlockType == CharacterParent.UnlockType.LEVEL)
            {
                charLevels.Add((CharacterChildLevel)cc);
            }
        }
        foreach (CharacterParent cc in allCharacters)
        {
            if (!cc.CharacterUnlocked && (cc.unlockType == CharacterParent.UnlockType.BUCK))
            {
                charBuck.Add((CharacterChildBuck)cc);
            }
        }
        foreach (CharacterParent cc in allCharacters)
        {
            if (!cc.CharacterUnlocked && cc.unlockType == CharacterParent.UnlockType.BREAK)
            {
                charBreak.Add((CharacterChildBreak)cc);
            }
        }
        foreach (CharacterParent cc in allCharacters)
        {
            if (!cc.CharacterUnlocked && cc.unlockType == CharacterParent.UnlockType.RUN)
            {
                charRun.Add((CharacterChildRun)cc);
            }
        }
        foreach (CharacterParent cc in allCharacters)
        {
            if (!cc.CharacterUnlocked && cc.unlockType == CharacterParent.UnlockType.BUCK_ALL)
            {
                charBuckAll.Add((CharacterChildBuck)cc);
            }
        }


		
		if(charLevels.Count > 0)
		{
			// Must run before CheckLevelUnlocksNow, which compares against the _Level computed
			// here.
			CalculateNewLevelAfterXPEarnedIsAdded();
			CheckLevelUnlocksNow();
		}
		
		if(charBuck.Count > 0)
		{
		CheckBucklUnlocksNow();
		}
		
		if(charBreak.Count > 0)
		{
		CheckBreakUnlocksNow();
		}
		
		if(charRun.Count > 0)
		{
		CheckRunUnlocksNow();
		}
		
		if(charBuckAll.Count > 0)
		{
		CheckBuckAllUnlocksNow();
		}

        float windowWidth = unlockedNewCharWindowAnimationGO.GetComponent<Image>().rectTransform.sizeDelta.x;
        if (numberOfUnlockedCharacters > 0)
        {
            characterUnlockedNotArea = true;
            unlockedNewCharWindowAnimationGO.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(windowWidth, 588);
            renderView3DCharactersImage.SetActive(true);
            particleEffectsGO.SetActive(true);
            instantiatedChar = null;
            areaUnlockedGOsGroup.SetActive(false);

            // The gallery prefab is chosen by the front character ID, turned 180 degrees about Y,
            // and parented with worldPositionStays false so it takes its local placement under
            // loadModelHere.
            instantiatedChar = Instantiate(GalleryUnlockedItems._thisGalleryUnlockedItems.galleryCharacters[unlockedCharacterIDs[0]],Vector3.zero, Quaternion.identity) as GameObject;

			// Read before RemoveAt(0) below, so the close handler pays this character's coins.
			bonusCoinsEarnedPreDelete = allCharacters[unlockedCharacterIDs[0]].BonusCoinsEarned;

            instantiatedChar.SetActive(true);
            instantiatedChar.transform.Rotate(Vector3.up * 180.0f);
            areaUnlockedImage.gameObject.SetActive(false);
            // Reads unlockedCharacterIDs[0], so it has to come before the RemoveAt at the end of
            // this branch.
            DisplayUnlockedCharacterDetails();

            instantiatedChar.transform.SetParent(loadModelHere.transform, false);

            renderToTextureCamera.SetActive(true);
            unlockedNewCharWindowAnimationGO.SetActive(true);
            thisAnimation.Rewind();
            thisAnimation.Play();
            // The pending count drops, the displayed count rises for the "of 40" label, and the
            // shown ID leaves the queue. The later ones are shown by WaitForCoinBurstDelay.
            numberOfUnlockedCharacters--;
			unlockCharacterCount++;
			unlockNumber.text = unlockCharacterCount.ToString() + " of 40";
			unlockedCharacterIDs.RemoveAt(0);
        }
        else if (numberOfUnlockedAreas > 0)
        {
            // The area branch turns off the 3D character view and shows a sprite loaded from
            // Resources instead. All the detail calls read unlockedAreaIDs[0] before it is
            // removed.
            unlockedNewCharWindowAnimationGO.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(windowWidth, 685);
            characterUnlockedNotArea = false;

            renderToTextureCamera.SetActive(false);
            renderView3DCharactersImage.SetActive(false);
            areaUnlockedImage.color = Color.white;
            areaUnlockedGOsGroup.SetActive(true);
            DisplayAreaSpawnDetails();
            areaUnlockedImage.gameObject.SetActive(true);
            areaUnlockedImage.sprite = Resources.Load<Sprite>(FetchNameOfAreaUnlocked(unlockedAreaIDs[0]));
            DisplayUnlockedAreaDetails();


            unlockedNewCharWindowAnimationGO.SetActive(true);
            thisAnimation.Rewind();
            thisAnimation.Play();
            numberOfUnlockedAreas--;
			bonusCoinsEarnedPreDelete = allAreas.areaUnlockBonusCoins[unlockedAreaIDs[0]];
            unlockedAreaCount++;
			unlockNumber.text = unlockedAreaCount.ToString() + " of 18";
			unlockedAreaIDs.RemoveAt(0);
        }
        else
        {
            // Invoke finds the method by its string name, so renaming LoadPostScreenNow without
            // updating this string stops the call at runtime.
            Invoke( "LoadPostScreenNow", 0.1f);
        }
    }


    /// <summary>
    /// Runs every time the object is activated. It resets the overlay to transparent gray, starts
    /// the fade, hides the arcade buttons if they are showing, then takes the challenge or unlock
    /// path.
    /// </summary>
    private void OnEnable()
    {
       
        fullAlpha = Color.gray;
        fullAlpha.a = 0.0f;

        if(GameStartIntro._thisGameStartIntro.arcadeButtons.activeSelf)
        {//if player is using arcade buttons disable them untilt he window closes
            GameStartIntro._thisGameStartIntro.arcadeButtons.SetActive(false);
            
        }
        whiteAlphaImage.color = fullAlpha;
        colorNow = fullAlpha;


        
        StartCoroutine(ColorAlphaIn());

        if(challengeCompreted)
        {
            ChallengeCompretedPlayAnim();
        }
        else
        {
            CheckForAllUnlocksNow();
        }
        

    }

    /// <summary>
    /// Fills the coin and people labels for the front area ID. An ID outside 0 to 17 hits default
    /// and leaves the previous text in place.
    /// </summary>
    private void DisplayAreaSpawnDetails()
    {
        switch (unlockedAreaIDs[0])
        {
            case 0: //chinese
                areaCoinAmount.text = "VERY LOW";
                areaPeopleAmount.text = "VERY LOW";
                break;

            case 1:  //UNI
                areaCoinAmount.text = "VERY LOW";
                areaPeopleAmount.text = "LOW";
                break;

            case 2:  //casino
                areaCoinAmount.text = "LOW";
                areaPeopleAmount.text = "LOW";
                break;
            case 3:  //bazaar
                areaCoinAmount.text = "LOW";
                areaPeopleAmount.text = "LOW";
                break;

            case 4:  //uai
                areaCoinAmount.text = "LOW";
                areaPeopleAmount.text = "MEDIUM";
                break;
            case 5:  //juicy
                areaCoinAmount.text = "MEDIUM";
                areaPeopleAmount.text = "LOW";
                break;
            case 6:  //jump
                areaCoinAmount.text = "MEDIUM";
                areaPeopleAmount.text = "MEDIUM";
                break;

	

            case 7: //vet
                areaCoinAmount.text = "LOW";
                areaPeopleAmount.text = "HIGH";
                break;
             
            case 8:

                areaCoinAmount.text = "HIGH";
                areaPeopleAmount.text = "LOW";
                break;
            case 9:
                areaCoinAmount.text = "MEDIUM";
                areaPeopleAmount.text = "MEDIUM";
                break;
            case 10: //goat phD
                areaCoinAmount.text = "HIGH";
                areaPeopleAmount.text = "HIGH";
                break;

            case 11: //curry
                areaCoinAmount.text = "MEDIUM";
                areaPeopleAmount.text = "VERY HIGH";
                break;
            case 12: //cherry
                areaCoinAmount.text = "LOW";
                areaPeopleAmount.text = "MEDIUM";
                break;
            case 13: //shopping
                areaCoinAmount.text = "HIGH";
                areaPeopleAmount.text = "HIGH";
                break;
            case 14: //sacred 
                areaCoinAmount.text = "HIGH";
                areaPeopleAmount.text = "MEDIUM";
                break;
            case 15: //olympics
                areaCoinAmount.text = "VERY HIGH";
                areaPeopleAmount.text = "VERY HIGH";
                break;
            case 16: //mcg
                areaCoinAmount.text = "HIGH";
                areaPeopleAmount.text = "VERY HIGH";
                break;
            case 17: //tv
                areaCoinAmount.text = "VERY HIGH";
                areaPeopleAmount.text = "VERY HIGH";
                break;
             
           

            default: break;
            


        }
    }

    /// <summary>
    /// Maps an area index to its Resources path. The mapping is not the identity: index 0 loads
    /// Area06, and index 12 loads Area01. An unmapped index returns string.Empty.
    /// </summary>
    private string FetchNameOfAreaUnlocked(int areaNum)
    {
        string correctArea = string.Empty;
        switch (areaNum)
        {
            case 0: //chinese  06
                correctArea = "Area Screens/Area06";
                break;

            case 1:  //UNI 11
                correctArea = "Area Screens/Area11";
                break;

            case 2:  //casino 02
                correctArea = "Area Screens/Area02";
                break;

            case 3:  //bazaar 15
                correctArea = "Area Screens/Area15";
                break;

            case 4:  //uai 05
                correctArea = "Area Screens/Area05";
                break;

            case 5:  //juicy 16
                correctArea = "Area Screens/Area16";
                break;

            case 6:  //jump 18
                correctArea = "Area Screens/Area18";
                break;

            case 7: //vet 09
                correctArea = "Area Screens/Area09";
                break;

            case 8: //10
                correctArea = "Area Screens/Area10";
                break;

            case 9: //03
                correctArea = "Area Screens/Area03";
                break;
            case 10: //goat phD 07
                correctArea = "Area Screens/Area07";
                break;

            case 11: //curry 14
                correctArea = "Area Screens/Area14";
                break;

            case 12: //cherry 01
                correctArea = "Area Screens/Area01";
                break;

            case 13: //shopping 04
                correctArea = "Area Screens/Area04";
                break;

            case 14: //sacred 13
                correctArea = "Area Screens/Area13";
                break;

            case 15: //olympics 12
                correctArea = "Area Screens/Area12";
                break;

            case 16: //mcg 17
                correctArea = "Area Screens/Area17";
                break;

            case 17: //tv 08
                correctArea = "Area Screens/Area08";
                break;



            default: break;



        }


        return correctArea;
    }

    /// <summary>
    /// Builds the requirement text for the front of whichever queue the flag selects. For a
    /// character it casts to the subclass named by unlockType. A SINGLE_RUN character needing 5000
    /// reads "Run 5000 metres in a single run".
    /// </summary>
    private void UnlockDescription(bool _character)
    {

        if (_character)
        {
            switch (allCharacters[unlockedCharacterIDs[0]].unlockType)
            {
                case CharacterParent.UnlockType.BREAK:
                    CharacterChildBreak childBreak = (CharacterChildBreak)allCharacters[unlockedCharacterIDs[0]];
                    unlockTaskCompletedDescription.text = "Break a " + GameStatsOverall._thisGameStats.FetchStringNameOfBreakable(childBreak.objectToBreak) + " " + childBreak.NumberToBreak + " times";
                    break;
                case CharacterParent.UnlockType.BUCK:
                    CharacterChildBuck buckB  = (CharacterChildBuck)allCharacters[unlockedCharacterIDs[0]];
                    unlockTaskCompletedDescription.text = "Buck " + GalleryUnlockedItems._thisGalleryUnlockedItems.FetchStringNameOfPrefab((CharacterParent.CharacterPrefab)buckB.characterToBuck) + " " + buckB.NumberToBuck + " times";
                    break;
                case CharacterParent.UnlockType.BUCK_ALL:
                    CharacterChildBuck buckBall = (CharacterChildBuck)allCharacters[unlockedCharacterIDs[0]];
                    unlockTaskCompletedDescription.text = "Buck " + buckBall.NumberToBuck + " people";
                    break;
                case CharacterParent.UnlockType.LEVEL:
                    CharacterChildLevel charLevel = (CharacterChildLevel)allCharacters[unlockedCharacterIDs[0]];
                    unlockTaskCompletedDescription.text = "Reach level " + charLevel.LevelUnlockedAt;
                    break;
                case CharacterParent.UnlockType.RUN:
                    CharacterChildRun childRun = (CharacterChildRun)allCharacters[unlockedCharacterIDs[0]];
                    unlockTaskCompletedDescription.text = "Run " + childRun.DistanceToRun +" metres"+ (childRun.TypeOfDistanceToRun == CharacterChildRun.DistanceToRunType.SINGLE_RUN?" in a single run":" in total");
                    break;
                default: break;
            }
        }
        else
        {
            // Areas have one requirement kind, a cumulative distance, taken from the same
            // threshold InitialiseAreas tested.
            unlockTaskCompletedDescription.text = "Run a total distance of " + allAreas.areaUnlockDistanceToRun(unlockedAreaIDs[0]) + " metres";
        }
    }


    /// <summary>
    /// Reads unlockedCharacterIDs[0], so callers run it before removing that ID. Each call also
    /// plays the cheer and restarts the underline animation.
    /// </summary>
    private void DisplayUnlockedCharacterDetails()
    {
        MansCharacterDetails _CharacterDetails = new MansCharacterDetails();
        charName.text = _CharacterDetails.CharNames(unlockedCharacterIDs[0]);
        charDescription.text = _CharacterDetails.CharDescription(unlockedCharacterIDs[0]);
        _thisAudio.PlayOneShot(yeySFX);
        UnlockDescription(true);
        StartCoroutine(AnimateSquigglyLine());
    }

    /// <summary>
    /// Reads unlockedAreaIDs[0] for the name, description and requirement, and must likewise run
    /// before the ID is removed.
    /// </summary>
    private void DisplayUnlockedAreaDetails()
    {
       
        charName.text = allAreas.AreaNames(unlockedAreaIDs[0]);
        charDescription.text = allAreas.AreaDescription(unlockedAreaIDs[0]);
        _thisAudio.PlayOneShot(yeySFX);
        UnlockDescription(false);
        StartCoroutine(AnimateSquigglyLine());
    }


    /// <summary>
    /// The delay lets the coin burst play before the unlock pass replaces the challenge window.
    /// </summary>
    private IEnumerator WaitForCoinBurstDelayChallenge(float delay)
    {
        yield return new WaitForSeconds(delay);
        //check for all unlocks now
        CheckForAllUnlocksNow();
    }

    /// <summary>
    /// After the delay, shows the next queued character, otherwise the next area. When neither
    /// remains, it stops the confetti, hides the window, this object and the render camera, then
    /// opens the post-game screen.
    /// </summary>
    private IEnumerator WaitForCoinBurstDelay(float delay)
    {
        yield return new WaitForSeconds(delay);

        //get characters now
        bonusCoinsGO.SetActive(false);
        float windowWidth = unlockedNewCharWindowAnimationGO.GetComponent<Image>().rectTransform.sizeDelta.x;
        if (numberOfUnlockedCharacters > 0)
        {
            unlockedNewCharWindowAnimationGO.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(windowWidth, 588);
            characterUnlockedNotArea = true;
            renderView3DCharactersImage.SetActive(true);
            // The previous model is destroyed before the next is created, so only one clone sits
            // under loadModelHere.
            Destroy(instantiatedChar, 0.0f);
            DisplayUnlockedCharacterDetails();

            areaUnlockedGOsGroup.SetActive(false);

            instantiatedChar = Instantiate(GalleryUnlockedItems._thisGalleryUnlockedItems.galleryCharacters[unlockedCharacterIDs[0]], Vector3.zero, Quaternion.identity) as GameObject;

            instantiatedChar.transform.SetParent(loadModelHere.transform, false);
            instantiatedChar.SetActive(true);

            instantiatedChar.transform.Rotate(Vector3.up * 180.0f);

            renderToTextureCamera.SetActive(true);
            unlockedNewCharWindowAnimationGO.SetActive(true);
            thisAnimation.Rewind();
            thisAnimation.Play();
            numberOfUnlockedCharacters--;
			// Captured before RemoveAt(0), the same as in CheckForAllUnlocksNow, so the next close
			// pays this character's coins.
			bonusCoinsEarnedPreDelete = allCharacters[unlockedCharacterIDs[0]].BonusCoinsEarned;
			unlockCharacterCount++;
			unlockNumber.text = unlockCharacterCount.ToString() + " of 40";
            unlockedCharacterIDs.RemoveAt(0);

        }
        else if (numberOfUnlockedAreas > 0)
        {
            unlockedNewCharWindowAnimationGO.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(windowWidth, 685);
            characterUnlockedNotArea = false;
            areaUnlockedImage.color = Color.white;
            DisplayAreaSpawnDetails();
            renderView3DCharactersImage.SetActive(false);
            areaUnlockedGOsGroup.SetActive(true);
            areaUnlockedImage.gameObject.SetActive(true);
            areaUnlockedImage.sprite = Resources.Load<Sprite>(FetchNameOfAreaUnlocked(unlockedAreaIDs[0]));
            renderToTextureCamera.SetActive(false);
            DisplayUnlockedAreaDetails();


            unlockedNewCharWindowAnimationGO.SetActive(true);
            thisAnimation.Rewind();
            thisAnimation.Play();
            numberOfUnlockedAreas--;
			bonusCoinsEarnedPreDelete = allAreas.areaUnlockBonusCoins[unlockedAreaIDs[0]];
			unlockedAreaCount++;
			unlockNumber.text = unlockedAreaCount.ToString() + " of 18";
			unlockedAreaIDs.RemoveAt(0);

        }
        else
        {
            // Stopping emission lets particles already emitted finish rather than cutting them
            // off.
            for (int i = 0; i < confetti.Length; i++)
            {
                confetti[i].enableEmission = false;
            }
            unlockedNewCharWindowAnimationGO.SetActive(false);
            gameObject.SetActive(false);
            renderToTextureCamera.SetActive(false);
            Invoke("LoadPostScreenNow", 0.1f);
        }
    }


    /// <summary>
    /// Plays the opening clip backwards. Time is set to the clip length, because a negative speed
    /// starting at time 0 would end immediately.
    /// </summary>
    public void CloseUnlockedChallengeWindow()
    {
        //close animation
        challengeCloseGO.SetActive(false);
        challengeCompretedAnimation["PostGameComprete"].speed = -1.0f;
        challengeCompretedAnimation["PostGameComprete"].time = challengeCompretedAnimation["PostGameComprete"].length;
        challengeCompretedAnimation.Play();
        //activate burst and stuff
        References.goat.GetComponent<AudioSource>().PlayOneShot(coinsBurst);


        //coin burst
        for (int i = 0; i < 25; i++)
        {
            GameObject coinPFXClone = ( Instantiate(coinPFX, Vector3.zero, Quaternion.identity) as GameObject);
            // Each coin effect is parented under the UI root's parent and moved to last sibling,
            // so it renders above earlier siblings.
            coinPFXClone.transform.SetParent(References.UI.transform.parent.transform, false);
            coinPFXClone.transform.SetAsLastSibling();
        }


        characterUnlockBonusCoinAICache.SetNewCoinValue("+" + challengeValue.ToString() + " coins");

        UICurryGoat.coinsCollected += challengeValue;
        // Cleared so the next OnEnable runs the unlock check instead of reopening the challenge
        // window.
        challengeCompreted = false;
        bonusCoinsGO.SetActive(true);
        unlockedNewCharWindowAnimationGO.SetActive(false);

        // The challenge payout comes first. The unlock pass then starts 0.5s later through
        // WaitForCoinBurstDelayChallenge.
        StartCoroutine(WaitForCoinBurstDelayChallenge(0.5f));
    }

    /// <summary>
    /// Pays the coins captured when the current item was shown, both to saved stats and to this
    /// run's coinsCollected. It then shows the next item after 0.5s.
    /// </summary>
    public void CloseUnlockedCharacterWindow()
    {
        References.goat.GetComponent<AudioSource>().PlayOneShot(coinsBurst);

        //coin burst
        for (int i = 0; i < 25; i++)
        {
            GameObject coinPFXClone = ( Instantiate(coinPFX, Vector3.zero, Quaternion.identity) as GameObject);
            coinPFXClone.transform.SetParent(References.UI.transform.parent.transform, false);
            coinPFXClone.transform.SetAsLastSibling();
        }

        if (characterUnlockedNotArea)
        {
            characterUnlockBonusCoinAICache.SetNewCoinValue("+" + bonusCoinsEarnedPreDelete.ToString() + " coins");
        }
        else
        {
            characterUnlockBonusCoinAICache.SetNewCoinValue("+" + bonusCoinsEarnedPreDelete.ToString() + " coins");
        }
        GameStatsOverall._thisGameStats.SaveBonusCoinsFromUnlock(bonusCoinsEarnedPreDelete);

        UICurryGoat.coinsCollected+= bonusCoinsEarnedPreDelete;
        bonusCoinsGO.SetActive(true);
        unlockedNewCharWindowAnimationGO.SetActive(false);

        StartCoroutine(WaitForCoinBurstDelay(0.5f));
    }

    /// <summary>
    /// Projects the player's level after adding this run's score as XP, where each level L costs
    /// (L+20) cubed. At level 0 with 5000 XP stored, 8000-5000 = 3000 is needed; a score of 12000
    /// reaches level 1 with 9000 left, below 21 cubed (9261), so it stops at level 1.
    /// </summary>
    private void CalculateNewLevelAfterXPEarnedIsAdded()
    {
        int _LevelXPEarned = EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("XP");
        _Level = EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("CurrentLevel");
        int expToNextLvl = ((_Level + 20) * (_Level + 20) * (_Level + 20));
        expToNextLvl -=  _LevelXPEarned;
        int _tempXPGainedThisRound = int.Parse(UICurryGoat.FinalScore());
        if (_tempXPGainedThisRound - expToNextLvl >= 0)
        {
            _Level++;
            _tempXPGainedThisRound-= expToNextLvl;
            // Keeps spending leftover XP on full level costs while enough remains, so one large
            // score can pass several levels.
            while (_tempXPGainedThisRound - ((_Level + 20) * (_Level + 20) * (_Level + 20)) >= 0)
            {
                _tempXPGainedThisRound-= ((_Level + 20) * (_Level + 20) * (_Level + 20));
                _Level++;
            }
        }
    }

    /// <summary>
    /// Each still-locked level character whose threshold is at or below the projected level is
    /// recorded in the store at once and queued for display.
    /// </summary>
    private void CheckLevelUnlocksNow()
    {
        //character players level = _level
        for (int i = 0; i < charLevels.Count; i++)
        {
            if (_Level >= charLevels[i].LevelUnlockedAt)
            {
                numberOfUnlockedCharacters++;
                GalleryUnlockedItems._thisGalleryUnlockedItems.UnlockNewCharacter(charLevels[i].CharacterID);
                unlockedCharacterIDs.Add(charLevels[i].CharacterID);
                unlockedCharactersList.Add(charLevels[i]);
            }
        }
    }
    /// <summary>
    /// Compares the stat for that character's own target, fetched through characterToBuck, against
    /// NumberToBuck.
    /// </summary>
    private void CheckBucklUnlocksNow()
    {
        for (int i = 0; i < charBuck.Count; i++)
        {
			if( GameStatsOverall._thisGameStats.GetCorrectStats(charBuck[i].characterToBuck)  >= charBuck[i].NumberToBuck)
            {
                numberOfUnlockedCharacters++;
                GalleryUnlockedItems._thisGalleryUnlockedItems.UnlockNewCharacter(charBuck[i].CharacterID);
                unlockedCharacterIDs.Add(charBuck[i].CharacterID);
                unlockedCharactersList.Add(charBuck[i]);
            }
        }
    }
	
	
    /// <summary>
    /// Uses the overall TotalPeopleBucked for every buck-all character, unlike the per-target stat
    /// in CheckBucklUnlocksNow.
    /// </summary>
    private void CheckBuckAllUnlocksNow()
    {
       int _allBuckedPeople = GameStatsOverall._thisGameStats.TotalPeopleBucked;
       for (int i = 0; i < charBuckAll.Count; i++)
       {
		  if( _allBuckedPeople  >= charBuckAll[i].NumberToBuck)
            {
                numberOfUnlockedCharacters++;
                GalleryUnlockedItems._thisGalleryUnlockedItems.UnlockNewCharacter(charBuckAll[i].CharacterID);
                unlockedCharacterIDs.Add(charBuckAll[i].CharacterID);
                unlockedCharactersList.Add(charBuckAll[i]);
            }
        }
    }

   
   
	  
	/// <summary>
	/// Unlocks each break character whose stored count for its objectToBreak meets NumberToBreak.
	/// </summary>
	private void CheckBreakUnlocksNow()
	{
	for (int i = 0; i < charBreak.Count; i++) {
		if(GameStatsOverall._thisGameStats.GetCorrectStats(charBreak[i].objectToBreak) >= charBreak[i].NumberToBreak)
		{
			numberOfUnlockedCharacters++;
			 GalleryUnlockedItems._thisGalleryUnlockedItems.UnlockNewCharacter (charBreak[i].CharacterID);
            unlockedCharacterIDs.Add(charBreak[i].CharacterID);
            unlockedCharactersList.Add(charBreak[i]);
		}
	}
	}
	
	/// <summary>
	/// SINGLE_RUN takes the larger of this run's distance and the stored best. For example, a best
	/// of 3000 and this run's 3500 meet a requirement of 3200. Other types compare TotalMetresRun
	/// as stored.
	/// </summary>
	private void CheckRunUnlocksNow()
    {
        for (int i = 0; i < charRun.Count; i++)
        {
            int _BestRun = int.Parse(UICurryGoat.FinalDistance());
            if(GameStatsOverall._thisGameStats.BestSingleRun >_BestRun)
            {
                _BestRun = GameStatsOverall._thisGameStats.BestSingleRun;
            }

            if ((charRun[i].TypeOfDistanceToRun == CharacterChildRun.DistanceToRunType.SINGLE_RUN ? _BestRun : GameStatsOverall._thisGameStats.TotalMetresRun) >= charRun[i].DistanceToRun)
            {
                numberOfUnlockedCharacters++;
                GalleryUnlockedItems._thisGalleryUnlockedItems.UnlockNewCharacter(charRun[i].CharacterID);
                unlockedCharacterIDs.Add(charRun[i].CharacterID);
                unlockedCharactersList.Add(charRun[i]);
            }
        }
    }

    /// <summary>
    /// Reached through Invoke by name, so its name must match those strings.
    /// </summary>
    private void LoadPostScreenNow()
    {
		postGameGO.SetActive(true);
     MansSpawner._thisMansSpawner.PopulatePostGameScreen();
    }



    private void Update()
    {
    }
}
