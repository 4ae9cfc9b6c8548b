/*
 * Drives a gallery screen with tabs for characters, areas, stats and challenges. It fills the
 * screen's text, images and highlights from GalleryUnlockedItems (lock state, colours, unlock
 * data), MansCharacterDetails and AreaDetails. Tab buttons go to GalleryMenuButtonPressed or
 * GalleryMenus, which toggle the screen objects. Picking a tile calls ViewCharacter or ViewArea,
 * which record the selection that later calls such as AreasBuyButtonPressed read. The character
 * highlight keeps currentlyHighlighted and clickedOnLockedCharacter between calls so the previous
 * tile can be recoloured.
 */
using UnityEngine;
using UnityEngine.UI;

public class GalleryMenu : MonoBehaviour
{

    public GameObject _UICanvas;

	/// <summary>
	/// Views the gallery can report; CHARACTERS is pinned to 0 and the others follow as 1 and 2.
	/// </summary>
	public enum GalleryTypeView
	{
		CHARACTERS = 0,
		AREAS,
		STATS,
	};

    private int galleryCount;

    /// <summary>
    /// Set in Awake to the highest valid index into allCharacters, one less than its length, so 8
    /// models give 7.
    /// </summary>
    private int characterCount;

	/// <summary>
	/// Mirrors currentlyViewingCharacter; ViewCharacter sets both together.
	/// </summary>
	public int CharacterCurrentlyViewing{ get; set;}

    private int currentlyViewingCharacter;
	private int currentlyViewingArea;

    public RawImage selectRenderImage;
    public Image selectedAreaImageLarge;
    public Image selectRenderImageGreenBG;

    public GameObject[] allCharacters;
    public Image[] areasAllImages;
    public Sprite[] areasAllSprites;
    public Image[] characterGreenBGs;
    public Image[] characterSprites;

    public Text charName, charDescription, charPoints, charUnlockDescription, charUnlockBonusAmount, charUnlockBonusTitle;

    public Text areaName, areaDescription;

    /// <summary>
    /// Index of the character tile whose background last got a highlight colour. It starts at 0,
    /// which Start relies on when it highlights the first tile.
    /// </summary>
    int currentlyHighlighted;

    public Text pageNumber;

    public MansCharacterDetails charDetails;
	public AreaDetails areaDetails;

	private GalleryTypeView galleryCurrentlyViewing; 
	public GalleryUnlockedItems galleryUnlockedItemsCache;

	/// <summary>
	/// Set in Awake, so it holds whichever instance woke last.
	/// </summary>
	public static GalleryMenu _thisGalleryMenu;

	/// <summary>
	/// True while the tile in currentlyHighlighted belongs to a locked character, so the next
	/// ViewCharacter call knows whether to restore it to the locked or the unlocked background
	/// colour.
	/// </summary>
	public bool clickedOnLockedCharacter;

    public GameObject  areasScreen, statsScreen, charactersScreen, challengesScreen, 
	                    areasHighLightNav, charactersHighLightNav, statsHighLightNav, challengesHighLightNav;

    public GridLayoutGroup layoutGroup;

    /// <summary>
    /// One padlock per area from area 4 upward; ViewArea indexes this with the area number minus 4,
    /// since areas 0 to 3 have none.
    /// </summary>
    public GameObject[] areaPadlocks; 
    public Color lockedAreaColor; 
    public GameObject areaUnlockProgressBar; 
    public Text areaPriceText;
    public Text areaUnlockBarText;
    public Image areaUnlockBarFill;
    public Text coinsSpawnRate, mansSpawnRate;

    private void Awake()
    {
		_thisGalleryMenu = this;
		characterCount = allCharacters.Length - 1;

		// Goes through the property, which writes the same backing field that Start sets again.
		GalleryCurrentlyViewing = GalleryTypeView.CHARACTERS;

		clickedOnLockedCharacter = false;

    }

    public void Start()
    {
		galleryCurrentlyViewing = GalleryTypeView.CHARACTERS;

        // Shows character 0, then overrides its tile colour with the selected highlight whether or
        // not it is locked, and shrinks it to 90% like any selected tile.
        ViewCharacter(0);
		characterGreenBGs [0].color = galleryUnlockedItemsCache.highlightCharacterSelected;
		characterGreenBGs [0].transform.localScale = Vector3.one * 0.9f;
    }

    /// <summary>
    /// Tab indices are 0 areas, 1 characters, 2 stats and 3 challenges. A tab that is already
    /// showing is left alone, and any other index changes nothing. Each branch turns on exactly one
    /// screen and its matching nav highlight and turns the other three off.
    /// </summary>
    public void GalleryMenuButtonPressed(int _numPressed)
    {
        switch (_numPressed)
        {
            case 0:
                if (!areasScreen.activeSelf)
                {
                    // Opening the areas tab always resets the view to area 0 and points the shared
                    // buy button at areas before the screens switch.
                    ViewArea(0);
					GalleryUnlockedItems._thisGalleryUnlockedItems.buyButtonType = GalleryUnlockedItems.BuyButtonType.AREAS;

					GalleryCurrentlyViewing = GalleryTypeView.AREAS;
                    
                    areasScreen.SetActive(true);
                    statsScreen.SetActive(false);
                    charactersScreen.SetActive(false);
                    challengesScreen.SetActive(false);

                    areasHighLightNav.SetActive(true);
                    charactersHighLightNav.SetActive(false);
                    statsHighLightNav.SetActive(false);
                    challengesHighLightNav.SetActive(false);

                }
                break;
            case 2:
                if (!statsScreen.activeSelf)
                {
                    areasScreen.SetActive(false);
                    statsScreen.SetActive(true);
                    charactersScreen.SetActive(false);
                    challengesScreen.SetActive(false);

                    areasHighLightNav.SetActive(false);
                    charactersHighLightNav.SetActive(false);
                    statsHighLightNav.SetActive(true);
                    challengesHighLightNav.SetActive(false);
                }
                break;
            case 1:
                if (!charactersScreen.activeSelf)
                {
					// The characters tab only switches the buy button back; it does not change
					// GalleryCurrentlyViewing.
					GalleryUnlockedItems._thisGalleryUnlockedItems.buyButtonType = GalleryUnlockedItems.BuyButtonType.CHARACTERS;

                    areasScreen.SetActive(false);
                    statsScreen.SetActive(false);
                    charactersScreen.SetActive(true);
                    challengesScreen.SetActive(false);

                    areasHighLightNav.SetActive(false);
                    charactersHighLightNav.SetActive(true);
                    statsHighLightNav.SetActive(false);
                    challengesHighLightNav.SetActive(false);
                }
                break;
            case 3:
                if (!challengesScreen.activeSelf)
                {
                    areasScreen.SetActive(false);
                    statsScreen.SetActive(false);
                    charactersScreen.SetActive(false);
                    challengesScreen.SetActive(true);

                    areasHighLightNav.SetActive(false);
                    charactersHighLightNav.SetActive(false);
                    statsHighLightNav.SetActive(false);
                    challengesHighLightNav.SetActive(true);
                }
                break;
            default:
                break;
        }
        // The sound plays on every press, including repeats of the open tab and unknown indices.
        ButtonSoundFX._thisSoundFX.PlayLong();
    }

    /// <summary>
    /// Swaps the large area image to the sprite at the same index; indices outside 0 to 18 leave
    /// the current sprite in place.
    /// </summary>
    public void AreaSelected(int _numArea)
    {
        switch (_numArea)
        {
            case 0:
                selectedAreaImageLarge.sprite = areasAllSprites[0];
                break;
            case 1:
                selectedAreaImageLarge.sprite = areasAllSprites[1];
                break;
            case 2:
                selectedAreaImageLarge.sprite = areasAllSprites[2];
                break;
            case 3:
                selectedAreaImageLarge.sprite = areasAllSprites[3];
                break;
            case 4:
                selectedAreaImageLarge.sprite = areasAllSprites[4];
                break;
            case 5:
                selectedAreaImageLarge.sprite = areasAllSprites[5];
                break;
            case 6:
                selectedAreaImageLarge.sprite = areasAllSprites[6];
                break;
            case 7:
                selectedAreaImageLarge.sprite = areasAllSprites[7];
                break;
            case 8:
                selectedAreaImageLarge.sprite = areasAllSprites[8];
                break;
            case 9:
                selectedAreaImageLarge.sprite = areasAllSprites[9];
                break;
            case 10:
                selectedAreaImageLarge.sprite = areasAllSprites[10];
                break;
            case 11:
                selectedAreaImageLarge.sprite = areasAllSprites[11];
                break;
            case 12:
                selectedAreaImageLarge.sprite = areasAllSprites[12];
                break;
            case 13:
                selectedAreaImageLarge.sprite = areasAllSprites[13];
                break;
            case 14:
                selectedAreaImageLarge.sprite = areasAllSprites[14];
                break;
            case 15:
                selectedAreaImageLarge.sprite = areasAllSprites[15];
                break;
            case 16:
                selectedAreaImageLarge.sprite = areasAllSprites[16];
                break;
            case 17:
                selectedAreaImageLarge.sprite = areasAllSprites[17];
                break;
            case 18:
                selectedAreaImageLarge.sprite = areasAllSprites[18];
                break;
            default:
                break;
        }
    }

	/// <summary>
	/// Read by NextPage and PreviousPage, which act only for CHARACTERS and AREAS.
	/// </summary>
	public GalleryTypeView GalleryCurrentlyViewing {
			get{ return galleryCurrentlyViewing; }
			set{ galleryCurrentlyViewing = value; }
		}


    /// <summary>
    /// Three-way switch over characters (0), areas (1) and stats (2) that leaves the challenges
    /// screen and the nav highlights untouched. It returns true only when the requested screen was
    /// not already active and has now been switched on.
    /// </summary>
    public bool GalleryMenus(int screenOn)
    {
        bool didMove = false;

        switch (screenOn)
        {
            case 0:
                if (!charactersScreen.activeSelf)
                {
                    didMove = true;
                    statsScreen.SetActive(false);
                    charactersScreen.SetActive(true);
                    areasScreen.SetActive(false);
                }
                break;
            case 1:
                if (!areasScreen.activeSelf)
                {
                    didMove = true;
                    statsScreen.SetActive(false);
                    charactersScreen.SetActive(false);

					// Refreshes the unlock display for the current view before the areas screen is
					// turned on.
					PreviousPage();

                    areasScreen.SetActive(true);
                }
                break;
            case 2:
                if (!statsScreen.activeSelf)
                {
                    didMove = true;
                    statsScreen.SetActive(true);
                    charactersScreen.SetActive(false);
                    areasScreen.SetActive(false);
                }
                break;
            default:
                break;
        }
        return didMove;
    }

    /// <summary>
    /// Both cases run the same refresh through InitialiseGalleryScreenUnlocks; in STATS nothing
    /// happens.
    /// </summary>
    public void NextPage()
    {
		switch (galleryCurrentlyViewing) {
			case GalleryTypeView.CHARACTERS : 
			galleryUnlockedItemsCache.InitialiseGalleryScreenUnlocks ();
			break;
			case GalleryTypeView.AREAS : 
				galleryUnlockedItemsCache.InitialiseGalleryScreenUnlocks ();
				break;
		}

    }

    public void PreviousPage()
    {
		switch (galleryCurrentlyViewing) {
		case GalleryTypeView.CHARACTERS : 
            galleryUnlockedItemsCache.InitialiseGalleryScreenUnlocks ();
			break;
		case GalleryTypeView.AREAS : 
			galleryUnlockedItemsCache.InitialiseGalleryScreenUnlocks ();
			break;
		}
    }

    /// <summary>
    /// Rewinds the clip to its start and sets a forward speed, since GalleryExitToMenu leaves it at
    /// a negative speed.
    /// </summary>
    public void Gallery()
    {
        _UICanvas.GetComponent<Animation>().Rewind("GalleryIn");
        _UICanvas.GetComponent<Animation>()["GalleryIn"].speed = 1.0f;
        _UICanvas.GetComponent<Animation>().Play("GalleryIn");
    }

    public void GalleryExitToMenu()
    {
        // Plays the same clip backwards from 0.4 seconds, so leaving reverses the entry animation
        // instead of using a clip of its own.
        _UICanvas.GetComponent<Animation>()["GalleryIn"].time = 0.4f;
        _UICanvas.GetComponent<Animation>()["GalleryIn"].speed = -1.0f;
        _UICanvas.GetComponent<Animation>().Play("GalleryIn");
    }

    public void Shop()
    {
    }

    /// <summary>
    /// Selects a character. It resets tile backgrounds, shrinks the chosen tile to 90% and fills
    /// the detail texts according to lock state. It also recolours the previously highlighted tile
    /// and shows only the chosen character model. _charNum must be a valid index into both
    /// characterGreenBGs and allCharacters.
    /// </summary>
    public void ViewCharacter(int _charNum)
    {
		CharacterCurrentlyViewing = _charNum;
        currentlyViewingCharacter = _charNum;

        // Any tile not at full scale was an earlier selection; it goes back to full size and
        // white, and the branch below then gives the previous highlight its proper colour.
        for (int i = 0; i < characterGreenBGs.Length; i++)
        {
            if (characterGreenBGs[i].transform.localScale.x != 1)
            {
                characterGreenBGs [i].transform.localScale = Vector3.one;
				characterGreenBGs [i].color = Color.white;
            }
        }
        characterGreenBGs[_charNum].transform.localScale = Vector3.one * 0.9f;
		// A locked character gets dimmed preview colours, an optional unlock bonus line, "LOCKED"
		// in place of the description, and the unlock requirement text.
		if (galleryUnlockedItemsCache.IsCharacterLocked(_charNum))  
        {
			selectRenderImage.color = galleryUnlockedItemsCache.lockedCharColor;
			selectRenderImageGreenBG.color =  galleryUnlockedItemsCache.lockedGreenBG;
			characterGreenBGs [_charNum].color = galleryUnlockedItemsCache.highlightLOCKEDCharacter;

            // A bonus of 0 hides both bonus texts; otherwise a bonus of, for example, 250 shows
            // "+250 coins" under "UNLOCK BONUS".
            if (galleryUnlockedItemsCache.allCharacters[_charNum].BonusCoinsEarned == 0)
            {
                charUnlockBonusTitle.text = string.Empty;
                charUnlockBonusAmount.text = string.Empty;
            }
            else
            {
                charUnlockBonusAmount.text = "+" + galleryUnlockedItemsCache.allCharacters[_charNum].BonusCoinsEarned.ToString() + " coins";
                charUnlockBonusTitle.text = "UNLOCK BONUS";
            }

			// Reselecting the same locked tile skips this, so the locked highlight set above is
			// not overwritten. Example: moving from unlocked tile 1 to locked tile 3 with the flag
			// false paints tile 1 with notLockedCharBG, then the flag becomes true for tile 3.
			if (_charNum != currentlyHighlighted) {
				if (clickedOnLockedCharacter) {
					characterGreenBGs [currentlyHighlighted].color = galleryUnlockedItemsCache.lockedCharBG;
					clickedOnLockedCharacter = false;
				} else {
					characterGreenBGs [currentlyHighlighted].color = galleryUnlockedItemsCache.notLockedCharBG;
				}
			}

			// Records that the tile now highlighted is locked, for the next call.
			clickedOnLockedCharacter = true;		
		
			currentlyHighlighted = _charNum;
			charName.text = charDetails.CharNames(_charNum);
			charDescription.text = "LOCKED";
            charPoints.text = string.Empty;		
			UnlockDescription (_charNum);
        }
        else
        {
			charUnlockBonusTitle.text = string.Empty;
			charUnlockBonusAmount.text = string.Empty;

            selectRenderImage.color = Color.white;
            selectRenderImageGreenBG.color = Color.white;

			// Unlike the locked branch, this always recolours the previous highlight, even when it
			// is the same tile; the selected colour set below then covers that case.
			if (clickedOnLockedCharacter) {
				characterGreenBGs [currentlyHighlighted].color = galleryUnlockedItemsCache.lockedCharBG;
				clickedOnLockedCharacter = false;
			} else {
				characterGreenBGs [currentlyHighlighted].color = galleryUnlockedItemsCache.notLockedCharBG;
			}

			characterGreenBGs [_charNum].color = galleryUnlockedItemsCache.highlightCharacterSelected;
			currentlyHighlighted = _charNum;
            charName.text = charDetails.CharNames(_charNum);
            charDescription.text = charDetails.CharDescription(_charNum);
            charPoints.text = charDetails.CharPoints(_charNum);
			charUnlockDescription.text = string.Empty;
        }
        // Hides every model, then shows only the selected one.
        for (int i = 0; i < allCharacters.Length; i++)
        {
            allCharacters[i].SetActive(false);
        }
        allCharacters[_charNum].SetActive(true);
        ButtonSoundFX._thisSoundFX.PlayShort();
    }

	/// <summary>
	/// Builds the requirement text by casting the character entry to the subclass that matches its
	/// unlock type. An unlock type not listed leaves the previous text in place. Example: a RUN
	/// character with DistanceToRun 500 and SINGLE_RUN gives "Run 500 metres in a single run".
	/// </summary>
	void UnlockDescription(int _charNums)
	{
		switch(galleryUnlockedItemsCache.allCharacters [_charNums].unlockType)
		{
		case CharacterParent.UnlockType.BREAK:
			
			// The cast throws if the entry's class does not match its unlock type.
			CharacterChildBreak charBreakRef = (CharacterChildBreak)galleryUnlockedItemsCache.allCharacters[_charNums];

			charUnlockDescription.text = 
				"Break a " + GameStatsOverall._thisGameStats.FetchStringNameOfBreakable(charBreakRef.objectToBreak  )
				+ " " + 
				charBreakRef.NumberToBreak +
				" times";

			break;

		case CharacterParent.UnlockType.BUCK:

			CharacterChildBuck charBuckRef = (CharacterChildBuck)galleryUnlockedItemsCache.allCharacters[_charNums];

			charUnlockDescription.text = "Buck " + 
			  GalleryUnlockedItems._thisGalleryUnlockedItems.FetchStringNameOfPrefab((CharacterParent.CharacterPrefab)charBuckRef.characterToBuck) + 
				" " + 
				charBuckRef.NumberToBuck +
				" times";
			
			break;

		// BUCK_ALL reuses the buck subclass but counts any person, so only NumberToBuck is shown.
		case CharacterParent.UnlockType.BUCK_ALL:
			CharacterChildBuck charBuckAllRef = (CharacterChildBuck)galleryUnlockedItemsCache.allCharacters[_charNums];

	
			charUnlockDescription.text = "Buck " + 
				charBuckAllRef.NumberToBuck +
				" people";

			break;	
		case CharacterParent.UnlockType.LEVEL:
			
			CharacterChildLevel charLevelRef = (CharacterChildLevel)galleryUnlockedItemsCache.allCharacters[_charNums];

			charUnlockDescription.text = 
				"Reach level " + charLevelRef.LevelUnlockedAt;
			
			break;
		case CharacterParent.UnlockType.RUN:
			
			CharacterChildRun charRunRef = (CharacterChildRun)galleryUnlockedItemsCache.allCharacters[_charNums];

			charUnlockDescription.text = "Run " + charRunRef.DistanceToRun + " metres" + 
				(charRunRef.TypeOfDistanceToRun == CharacterChildRun.DistanceToRunType.SINGLE_RUN ? " in a single run" : " in total"  );
			
			break;


		default : 
			break;
		}
	}

    /// <summary>
    /// Fixed table of spawn-rate labels for areas 0 to 17; other indices keep the labels from the
    /// previous area.
    /// </summary>
    private void DisplayAreaSpawnDetails(int areaSelected)
    {
        switch (areaSelected)
        {
            case 0:
                coinsSpawnRate.text = "VERY LOW";
                mansSpawnRate.text = "VERY LOW";
                break;
            case 1:
                coinsSpawnRate.text = "VERY LOW";
                mansSpawnRate.text = "LOW";
                break;
            case 2:
                coinsSpawnRate.text = "LOW";
                mansSpawnRate.text = "LOW";
                break;
            case 3:
                coinsSpawnRate.text = "LOW";
                mansSpawnRate.text = "LOW";
                break;
            case 4:
                coinsSpawnRate.text = "LOW";
                mansSpawnRate.text = "MEDIUM";
                break;
            case 5:
                coinsSpawnRate.text = "MEDIUM";
                mansSpawnRate.text = "LOW";
                break;
            case 6:
                coinsSpawnRate.text = "MEDIUM";
                mansSpawnRate.text = "MEDIUM";
                break;
            case 7:
                coinsSpawnRate.text = "LOW";
                mansSpawnRate.text = "HIGH";
                break;
            case 8:
                coinsSpawnRate.text = "HIGH";
                mansSpawnRate.text = "LOW";
                break;
            case 9:
                coinsSpawnRate.text = "MEDIUM";
                mansSpawnRate.text = "MEDIUM";
                break;
            case 10:
                coinsSpawnRate.text = "HIGH";
                mansSpawnRate.text = "HIGH";
                break;
            case 11:
                coinsSpawnRate.text = "MEDIUM";
                mansSpawnRate.text = "VERY HIGH";
                break;
            case 12:
                coinsSpawnRate.text = "LOW";
                mansSpawnRate.text = "MEDIUM";
                break;
            case 13:
                coinsSpawnRate.text = "HIGH";
                mansSpawnRate.text = "HIGH";
                break;
            case 14:
                coinsSpawnRate.text = "HIGH";
                mansSpawnRate.text = "MEDIUM";
                break;
            case 15:
				coinsSpawnRate.text = "VERY HIGH";
				mansSpawnRate.text = "VERY HIGH";
                break;
            case 16:
                coinsSpawnRate.text = "HIGH";
                mansSpawnRate.text = "VERY HIGH";
                break;
            case 17:
				coinsSpawnRate.text = "VERY HIGH";
				mansSpawnRate.text = "VERY HIGH";
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// Selects an area and stores it for AreasBuyButtonPressed. It fills the spawn rates, image,
    /// name and description, then shows either progress towards the unlock distance or an unlocked
    /// state.
    /// </summary>
    public void ViewArea(int _areaNum)
    {
        currentlyViewingArea = _areaNum;
        DisplayAreaSpawnDetails(currentlyViewingArea);

		// Reads the sprite array through the GalleryMenu reference held by GalleryUnlockedItems
		// rather than this instance's own field.
		selectedAreaImageLarge.sprite = galleryUnlockedItemsCache.galleryMenuScriptCache.areasAllSprites[_areaNum];

        if (galleryUnlockedItemsCache.IsAreaLocked(_areaNum))
        {
            selectedAreaImageLarge.color = lockedAreaColor;

			// Progress compares total metres run against the area's unlock distance.
			areaUnlockBarText.text = "Run " + 
									 GameStatsOverall._thisGameStats.TotalMetresRun + " / " 
									 + areaDetails.areaUnlockDistanceToRun (currentlyViewingArea) + "m";

			// Zero metres gives an empty bar directly; otherwise the bar shows the ratio, so 500
			// of 2000 metres gives 0.25.
			if (GameStatsOverall._thisGameStats.TotalMetresRun == 0) {
				areaUnlockBarFill.fillAmount = 0.0f;  
			} else {
				areaUnlockBarFill.fillAmount = ((float)GameStatsOverall._thisGameStats.TotalMetresRun / ((float)areaDetails.areaUnlockDistanceToRun (currentlyViewingArea)));
			}

        }
        else
        {
            selectedAreaImageLarge.color = Color.white;


			// Areas 0 to 3 have no padlock, so only areas from 4 up clear the entry at their index
			// minus 4; area 6 hides padlock 2.
			if (_areaNum > 3) {
				areaPadlocks [_areaNum - 4].SetActive (false);
			}
			areasAllImages [_areaNum].color = Color.white;

			// Areas below 4 count as unlocked from the start, and later ones show their unlock
			// distance. Either way the bar is full.
			if (_areaNum < 4) {
				areaUnlockBarText.text = "UNLOCKED FROM START";
			} else {
				areaUnlockBarText.text = "UNLOCKED AT " + areaDetails.areaUnlockDistanceToRun (currentlyViewingArea) + "m";
			}
			areaUnlockBarFill.fillAmount = 1.0f;
        }

		areaName.text = areaDetails.AreaNames(_areaNum);
		areaDescription.text = areaDetails.AreaDescription(_areaNum);
    }

    /// <summary>
    /// Opens the unlock box for the area last passed to ViewArea, after pointing the shared buy
    /// button at areas.
    /// </summary>
    public void AreasBuyButtonPressed()
    {
		galleryUnlockedItemsCache.buyButtonType = GalleryUnlockedItems.BuyButtonType.AREAS;

		galleryUnlockedItemsCache.PlayAreasUnlockBox
			(true, 
			 areaDetails.AreaUnlock(currentlyViewingArea),
			 areaDetails.AreaNames(currentlyViewingArea),
		  	 currentlyViewingArea
		);
    }


    public void CloseAreaView()
    {

    }




}
