/*
 * Keeps the unlocked state of 42 characters and 18 areas in two dictionaries, loaded from
 * encrypted save keys in Awake, and drives one shared animated unlock box that either shows
 * progress towards a locked character's goal or offers a coin purchase. The Display and
 * PlayAreasUnlockBox methods fill in the box, record what is being bought (buyButtonType,
 * shopItemCost, lockedAreaCost) and play the box open. BuyLockedCharacter later reads that
 * recorded state to charge coins and mark the item unlocked. Save keys hold 72 for unlocked and 0
 * for locked, and the dictionaries are read with the indexer, so every index used must already be
 * a key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using static ENUMS;
using UnityEngine;
using UnityEngine.UI;

public class GalleryUnlockedItems : MonoBehaviour
{
	/// <summary>
	/// Chooses which branch BuyLockedCharacter runs; it is set by DisplayAnimatedBuyBox and
	/// DisplayAnimatedBuyBoxNightMode before the buy button is pressed.
	/// </summary>
	public enum BuyButtonType
	{
		CHARACTERS = 0,
		AREAS = 1,
		HORNS = 2,
		GARMS = 3,
		NIGHTMODE = 4
	};

	public GalleryMenu galleryMenuScriptCache;

	public Color lockedCharColor;

	public Color lockedCharBG;

	public Color notLockedCharBG;

	public Color lockedGreenBG;

	public Color highlightCharacterSelected;

	public Color highlightLOCKEDCharacter;

	/// <summary>
	/// Static instance assigned in Awake, after InitialiseSaveData has run; the purchase branches
	/// use it to reach notEnoughCashBrah.
	/// </summary>
	public static GalleryUnlockedItems _thisGalleryUnlockedItems;

	public GameObject[] galleryCharacters;

	public Text unlockBoxDescription;

	public Text unlockBoxCurrentProgress;

	public Text unlockBoxCostToUnlock;

	public Text unlockBoxVideosToUnlock;

	public Text unlockBoxBankText;

	public Text bankText1;

	public Animation characterUnlockBoxAnimation;

	public Image unlockBoxFillBar;

	public Image unlockboxBGImage;

	/// <summary>
	/// Keyed by character index 0 to 41 and filled by InitialiseSaveData; lookups of any other
	/// index throw KeyNotFoundException.
	/// </summary>
	private Dictionary<int, bool> charUnlocked = new Dictionary<int, bool>();

	/// <summary>
	/// Keyed by area index 0 to 17, filled the same way as charUnlocked.
	/// </summary>
	private Dictionary<int, bool> areaUnlocked = new Dictionary<int, bool>();

	/// <summary>
	/// Guard that stops a second open or close of the unlock box while the clip is still playing;
	/// ResetCurentlyPlayingAnimationBool clears it after the clip's length.
	/// </summary>
	private bool currentlyPlayAnimation;

	/// <summary>
	/// Length of the MENU_CharacterUnlock clip, read in Awake only when the game mode is MENU, so
	/// it stays 0 in any other mode.
	/// </summary>
	private float characterUnlockAnimDuration;

	public AnimateAlpha animateAlpha;

	public GalleryStatsSorter galleryStatsSorter;

	public GameObject lockedCharacterBuy;

	public GameObject fillBar;

	public Button lockedCharacterBuyButton;

	public Button newUnlockedCharacterDismissWindowButton;

	public GameObject unlockedNewCharacterWindow;

	public Animation unlockedNewCharacterWindowAnimation;

	public Text unlockedCharacterName;

	public Text unlockedCharacterDescription;

	/// <summary>
	/// Height written to the y of the box background's sizeDelta when the buy panel is shown;
	/// unlockboxBGShrunk is the height used when the panel is hidden.
	/// </summary>
	private float unlockboxBGOriginal = 225f;

	private float unlockboxBGShrunk = 225f;

	public BuyButtonType buyButtonType;

	/// <summary>
	/// Area index and cost recorded by PlayAreasUnlockBox so the AREAS purchase branch knows what
	/// to unlock and charge.
	/// </summary>
	private int lockedAreaCurrentlyViewing;

	private int lockedAreaCost;

	/// <summary>
	/// Padlocks exist only for slots 4 and up, so slot n uses padlock n - 4; slots 0 to 3 start
	/// unlocked and have none.
	/// </summary>
	public GameObject[] characterPadlocks;

	/// <summary>
	/// Replaced in Start with the list from InitialiseAllCharacters; its index must line up with
	/// the keys of charUnlocked.
	/// </summary>
	public List<CharacterParent> allCharacters = new List<CharacterParent>();

	/// <summary>
	/// Price recorded by the Display methods and charged by the HORNS, GARMS and NIGHTMODE
	/// branches.
	/// </summary>
	private int shopItemCost;

	public GameObject notEnoughCashBrah;

	/// <summary>
	/// Forward rewinds the clip and plays it at speed 1 to open the box; reverse starts it at its
	/// end with speed -1 so it plays back to close. Calls made while currentlyPlayAnimation is set
	/// are ignored entirely, sound included, until the reset coroutine clears the flag after
	/// characterUnlockAnimDuration seconds.
	/// </summary>
	public void PlayCharacterUnlockAnimation(bool playForward)
	{
		if (!currentlyPlayAnimation)
		{
			currentlyPlayAnimation = true;
			if (playForward)
			{
				characterUnlockBoxAnimation["MENU_CharacterUnlock"].speed = 1f;
				characterUnlockBoxAnimation.Rewind();
				characterUnlockBoxAnimation.Play();
				animateAlpha.BeginAlphaLerpingUNINTERRUPTED(0);
			}
			else
			{
				characterUnlockBoxAnimation["MENU_CharacterUnlock"].speed = -1f;
				characterUnlockBoxAnimation["MENU_CharacterUnlock"].time = characterUnlockAnimDuration;
				characterUnlockBoxAnimation.Play();
				animateAlpha.BeginAlphaLerpingUNINTERRUPTED(1);
				ButtonSoundFX._thisSoundFX.PlayShort();
			}
			StartCoroutine(ResetCurentlyPlayingAnimationBool(characterUnlockAnimDuration));
		}
	}

	/// <summary>
	/// The texts, the recorded cost and area, and the panel layout are always updated, even when a
	/// running animation makes the open or close step be skipped. The stored area number and cost
	/// are what the AREAS purchase branch uses later.
	/// </summary>
	public void PlayAreasUnlockBox(bool playForward, int costOfArea, string areaName, int areaNum)
	{
		lockedAreaCost = costOfArea;
		lockedAreaCurrentlyViewing = areaNum;
		unlockboxBGImage.rectTransform.sizeDelta = new Vector2(unlockboxBGImage.rectTransform.sizeDelta.x, unlockboxBGOriginal);
		lockedCharacterBuy.SetActive(true);
		fillBar.SetActive(false);
		unlockBoxBankText.text = GameStatsOverall._thisGameStats.SpoolReturnType.ToString();
		unlockBoxCostToUnlock.text = "$" + costOfArea;
		unlockBoxDescription.text = "Unlock " + areaName;
		if (!currentlyPlayAnimation)
		{
			currentlyPlayAnimation = true;
			if (playForward)
			{
				characterUnlockBoxAnimation["MENU_CharacterUnlock"].speed = 1f;
				characterUnlockBoxAnimation.Rewind();
				characterUnlockBoxAnimation.Play();
				animateAlpha.BeginAlphaLerpingUNINTERRUPTED(0);
			}
			else
			{
				characterUnlockBoxAnimation["MENU_CharacterUnlock"].speed = -1f;
				characterUnlockBoxAnimation["MENU_CharacterUnlock"].time = characterUnlockAnimDuration;
				characterUnlockBoxAnimation.Play();
				animateAlpha.BeginAlphaLerpingUNINTERRUPTED(1);
			}
			StartCoroutine(ResetCurentlyPlayingAnimationBool(characterUnlockAnimDuration));
		}
	}

	/// <summary>
	/// Plays the box closed without checking or setting currentlyPlayAnimation, so it runs even
	/// mid-animation; it still starts the coroutine that clears the flag after the clip length.
	/// </summary>
	public void PlayAreasUnlockBox()
	{
		characterUnlockBoxAnimation["MENU_CharacterUnlock"].speed = -1f;
		characterUnlockBoxAnimation["MENU_CharacterUnlock"].time = characterUnlockAnimDuration;
		characterUnlockBoxAnimation.Play();
		animateAlpha.BeginAlphaLerpingUNINTERRUPTED(1);
		StartCoroutine(ResetCurentlyPlayingAnimationBool(characterUnlockAnimDuration));
	}

	/// <summary>
	/// Waits delay seconds and clears the animation guard. Overlapping calls can each start one of
	/// these, and the earliest to finish clears the flag.
	/// </summary>
	private IEnumerator ResetCurentlyPlayingAnimationBool(float delay)
	{
		yield return new WaitForSeconds(delay);
		currentlyPlayAnimation = false;
	}

	/// <summary>
	/// Maps each character enum value to its display name by a switch; any value without a case
	/// returns an empty string.
	/// </summary>
	public string FetchStringNameOfPrefab(CharacterParent.CharacterPrefab characterParentPrefab)
	{
		string result = string.Empty;
		switch (characterParentPrefab)
		{
		case CharacterParent.CharacterPrefab.B_BATON:
			result = "B Baton";
			break;
		case CharacterParent.CharacterPrefab.BIGGA_D:
			result = "Sylvester Stringvest";
			break;
		case CharacterParent.CharacterPrefab.BOBBY_BARRINGTON:
			result = "Bobby Barrington";
			break;
		case CharacterParent.CharacterPrefab.BRIAN_SANDAL:
			result = "Brian Sandal";
			break;
		case CharacterParent.CharacterPrefab.CHEF_DIXON:
			result = "Chef Dixon";
			break;
		case CharacterParent.CharacterPrefab.CLINTON_BLACK:
			result = "Clinton Black";
			break;
		case CharacterParent.CharacterPrefab.CROSSY_CHICKEN:
			result = "Crossy Chicken";
			break;
		case CharacterParent.CharacterPrefab.CURTIS_MILLER:
			result = "Curtis Miller";
			break;
		case CharacterParent.CharacterPrefab.D_WAYNE_THUNDER:
			result = "D Wayne Thunder";
			break;
		case CharacterParent.CharacterPrefab.DAVINA_BROWN:
			result = "Reggie Brown";
			break;
		case CharacterParent.CharacterPrefab.DELROY_D_SILVA:
			result = "Delroy DeSilva";
			break;
		case CharacterParent.CharacterPrefab.DEXTER_ARMSTRONG:
			result = "Dexter Armstrong";
			break;
		case CharacterParent.CharacterPrefab.ENERGY_MAN:
			result = "Energy Man";
			break;
		case CharacterParent.CharacterPrefab.GARFIELD_DAVIS:
			result = "Garfield Davis";
			break;
		case CharacterParent.CharacterPrefab.GORDAN_HACKETT:
			result = "Gordon Hackett";
			break;
		case CharacterParent.CharacterPrefab.ICEBERG:
			result = "Iceberg";
			break;
		case CharacterParent.CharacterPrefab.JEAN_PAUL:
			result = "Jean Paul";
			break;
		case CharacterParent.CharacterPrefab.LEQUISHA_HENRY:
			result = "Lequisha Henry";
			break;
		case CharacterParent.CharacterPrefab.LLOYD_LOVELL:
			result = "Lloyd Lovell";
			break;
		case CharacterParent.CharacterPrefab.MARION_TAYLOR:
			result = "Marion Taylor";
			break;
		case CharacterParent.CharacterPrefab.MISS_HEN:
			result = "Missy Hen";
			break;
		case CharacterParent.CharacterPrefab.MITSY_ANNE_PALMER:
			result = "Mitsy Anne Palmer";
			break;
		case CharacterParent.CharacterPrefab.NEIL_GOATER:
			result = "Neil Goater";
			break;
		case CharacterParent.CharacterPrefab.OFFICER_B_WOYDEM:
			result = "Officer B Woydem";
			break;
		case CharacterParent.CharacterPrefab.OFFICER_P_A_GUNN:
			result = "Officer P A Gunn";
			break;
		case CharacterParent.CharacterPrefab.OL_ZAGGAI:
			result = "Ol Zaggai";
			break;
		case CharacterParent.CharacterPrefab.PATRICIA_PENFOLD:
			result = "Patricia Penfold";
			break;
		case CharacterParent.CharacterPrefab.PATRICK_PENFOLD:
			result = "Patrick Penfold";
			break;
		case CharacterParent.CharacterPrefab.PINKY:
			result = "Pinky";
			break;
		case CharacterParent.CharacterPrefab.REGINALD_ROBINSON:
			result = "Ray Robinson";
			break;
		case CharacterParent.CharacterPrefab.RICHIE_RYDER:
			result = "Richie Ryder";
			break;
		case CharacterParent.CharacterPrefab.RIYU:
			result = "Rye You";
			break;
		case CharacterParent.CharacterPrefab.RUFUS_BACARI:
			result = "Rufus Bacari";
			break;
		case CharacterParent.CharacterPrefab.SHELLY_ANNE_KINGSTON:
			result = "Shelly Anne Kingston";
			break;
		case CharacterParent.CharacterPrefab.SHIRLEY_ALTIERI:
			result = "Shirley Altieri";
			break;
		case CharacterParent.CharacterPrefab.SONNY_HOLIDAY:
			result = "Sonny Holiday";
			break;
		case CharacterParent.CharacterPrefab.STEVE_STERLING:
			result = "Steve Sterling";
			break;
		case CharacterParent.CharacterPrefab.TANISHA_HENRY:
			result = "Tanisha Henry";
			break;
		case CharacterParent.CharacterPrefab.VADO:
			result = "Vado";
			break;
		case CharacterParent.CharacterPrefab.VIBES:
			result = "Vibes";
			break;
		case CharacterParent.CharacterPrefab.W_YARDIE:
			result = "White Yardie";
			break;
		case CharacterParent.CharacterPrefab.WINSTON_HURST:
			result = "Winston Hurst";
			break;
		}
		return result;
	}

	/// <summary>
	/// Forward plays the new-unlock window from time 0. Reverse plays it back from the clip's end,
	/// locks the dismiss button and hands off to DisableUnlockWindow, which hides the window after
	/// a fixed 1 second that does not depend on the clip length.
	/// </summary>
	public void AcceptAndCloseNewUnlock(bool playForward)
	{
		if (playForward)
		{
			unlockedNewCharacterWindowAnimation["UICharUnlocked"].speed = 1f;
			unlockedNewCharacterWindowAnimation["UICharUnlocked"].time = 0f;
			unlockedNewCharacterWindowAnimation.Play();
		}
		else
		{
			unlockedNewCharacterWindowAnimation["UICharUnlocked"].speed = -1f;
			unlockedNewCharacterWindowAnimation["UICharUnlocked"].time = unlockedNewCharacterWindowAnimation["UICharUnlocked"].length;
			unlockedNewCharacterWindowAnimation.Play();
			newUnlockedCharacterDismissWindowButton.interactable = false;
			StartCoroutine(DisableUnlockWindow(1f));
		}
	}

	/// <summary>
	/// Re-enables the dismiss button before hiding the window, so it is ready the next time the
	/// window opens.
	/// </summary>
	private IEnumerator DisableUnlockWindow(float delay)
	{
		yield return new WaitForSeconds(delay);
		newUnlockedCharacterDismissWindowButton.interactable = true;
		unlockedNewCharacterWindow.SetActive(false);
	}

	/// <summary>
	/// Writes the current coin total to both bank labels and then asks GameStatsOverall to save the
	/// money value.
	/// </summary>
	public void UpdateAllBankTexts()
	{
		bankText1.text = GameStatsOverall._thisGameStats.SpoolReturnType.ToString();
		unlockBoxBankText.text = GameStatsOverall._thisGameStats.SpoolReturnType.ToString();
		GameStatsOverall._thisGameStats.SaveMoneyUpdate();
	}

	/// <summary>
	/// Runs the purchase recorded by the last Display or PlayAreasUnlockBox call. Each branch first
	/// checks that the coin total covers the price; only the AREAS branch shows nothing when it
	/// does not. The local lockedAreaCurrentlyViewing hides the field of the same name: the AREAS
	/// branch uses the field through this, while the CHARACTERS branch uses the local to hold the
	/// character index.
	/// </summary>
	public void BuyLockedCharacter()
	{
		int lockedAreaCurrentlyViewing;
		CharacterChildCoins _characterChildCoins;
		int galleryCharacterNumber;
		switch (buyButtonType)
		{
		case BuyButtonType.AREAS:
			if (GameStatsOverall._thisGameStats.SpoolReturnType >= lockedAreaCost)
			{
				// The cost is handed to the SpoolReturnType setter as a negative value; the other
				// branches do the same through UpdateCoinsBoughtItem.
				GameStatsOverall._thisGameStats.SpoolReturnType = -lockedAreaCost;
				unlockBoxBankText.text = GameStatsOverall._thisGameStats.SpoolReturnType.ToString();
				UpdateAllBankTexts();
				// The save key is written here, and the in-memory dictionary is updated on the
				// next lines, because UnlockNewArea only writes the key.
				UnlockNewArea(this.lockedAreaCurrentlyViewing);
				print("Area Unlockedl");
				areaUnlocked[this.lockedAreaCurrentlyViewing] = true;
				galleryMenuScriptCache.areaDescription.text = galleryMenuScriptCache.areaDetails.AreaDescription(this.lockedAreaCurrentlyViewing);
				unlockboxBGImage.rectTransform.sizeDelta = new Vector2(unlockboxBGImage.rectTransform.sizeDelta.x, unlockboxBGShrunk);
				lockedCharacterBuy.SetActive(false);
				AcceptAndCloseNewUnlock(true);
				// Closes the unlock box with the overload that ignores the animation guard.
				PlayAreasUnlockBox();
				// areasAllImages is indexed by area number here, which matches the image slots
				// only when HideOrShowAreas was called with a start of 0.
				galleryMenuScriptCache.areasAllImages[this.lockedAreaCurrentlyViewing].color = Color.white;
				galleryMenuScriptCache.areaUnlockProgressBar.SetActive(false);
				galleryMenuScriptCache.selectedAreaImageLarge.color = Color.white;
			}
			else
			{
			}
			break;
		case BuyButtonType.CHARACTERS:
			lockedAreaCurrentlyViewing = galleryMenuScriptCache.CharacterCurrentlyViewing;
			// The cast throws InvalidCastException if the viewed character does not use the coins
			// unlock type.
			_characterChildCoins = (CharacterChildCoins)allCharacters[lockedAreaCurrentlyViewing];
			if (GameStatsOverall._thisGameStats.SpoolReturnType >= _characterChildCoins.CoinsToPurchase)
			{
				unlockBoxBankText.text = GameStatsOverall._thisGameStats.SpoolReturnType.ToString();
				UnlockNewCharacter(lockedAreaCurrentlyViewing);
				galleryCharacterNumber = lockedAreaCurrentlyViewing;
				lockedCharacterBuy.SetActive(false);
				UnityEngine.MonoBehaviour.print("Char Unlockedl");
				MansCharacterDetails mansCharacterDetails = new MansCharacterDetails();
				// charUnlocked has to be set here as well as the save key, since later lookups
				// such as IsCharacterLocked read only the dictionary.
				charUnlocked[galleryCharacterNumber] = true;
				galleryMenuScriptCache.characterGreenBGs[galleryCharacterNumber].color = notLockedCharBG;
				galleryMenuScriptCache.characterSprites[galleryCharacterNumber].color = Color.white;
				galleryMenuScriptCache.selectRenderImage.color = notLockedCharBG;
				galleryMenuScriptCache.selectRenderImageGreenBG.color = notLockedCharBG;
				unlockboxBGImage.rectTransform.sizeDelta = new Vector2(unlockboxBGImage.rectTransform.sizeDelta.x, unlockboxBGShrunk);
				lockedCharacterBuy.SetActive(false);
				galleryMenuScriptCache.clickedOnLockedCharacter = false;
				unlockedCharacterName.text = FetchStringNameOfPrefab(allCharacters[galleryCharacterNumber].characterPrefab);
				unlockedCharacterDescription.text = mansCharacterDetails.CharDescription(galleryCharacterNumber);
				unlockedNewCharacterWindow.SetActive(true);
				// Character indices below 4 have no padlock, so this index is valid only for
				// characters 4 and up.
				characterPadlocks[galleryCharacterNumber - 4].SetActive(false);
				// The new-unlock window is activated on the line before, so its opening animation
				// plays on an active object.
				AcceptAndCloseNewUnlock(true);
				// Closes the buy box; if an open or close animation is still running, the guard
				// skips this close.
				PlayCharacterUnlockAnimation(false);
                // The deduction and the save through UpdateAllBankTexts happen after the unlock
                // has already been written.
                UpdateCoinsBoughtItem(_characterChildCoins.CoinsToPurchase);
                ButtonSoundFX._thisSoundFX.PlayCoinsSFX();
			}
			else
			{
				ButtonSoundFX._thisSoundFX.PlayErrorSFX();
				_thisGalleryUnlockedItems.notEnoughCashBrah.SetActive(true);
			}
			break;
		case BuyButtonType.GARMS:
			if (GameStatsOverall._thisGameStats.SpoolReturnType >= shopItemCost)
			{
				// Horn and garm purchases store 1 under a key built from Shop.shopItemTryingToBuy,
				// not the 72 used for characters and areas.
				EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("GarmUnlocked" + Shop.shopItemTryingToBuy, 1);
				UpdateCoinsBoughtItem(shopItemCost);
				PlayCharacterUnlockAnimation(false);
				Shop._thisShop.UnlockGarm(Shop.shopItemTryingToBuy);
				ButtonSoundFX._thisSoundFX.PlayShort();
				ButtonSoundFX._thisSoundFX.PlayCoinsSFX();
				// Calls run in order: save key, coin deduction, box close, the Shop's own unlock,
				// sounds, then SpinGoatAfterPurchase.
				Shop._thisShop.SpinGoatAfterPurchase();
			}
			else
			{
				ButtonSoundFX._thisSoundFX.PlayErrorSFX();
				_thisGalleryUnlockedItems.notEnoughCashBrah.SetActive(true);
			}
			break;
		case BuyButtonType.HORNS:
			if (GameStatsOverall._thisGameStats.SpoolReturnType >= shopItemCost)
			{
				EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("HornUnlocked" + Shop.shopItemTryingToBuy, 1);
				UpdateCoinsBoughtItem(shopItemCost);
				PlayCharacterUnlockAnimation(false);
				Shop._thisShop.UnlockHorn(Shop.shopItemTryingToBuy);
				ButtonSoundFX._thisSoundFX.PlayShort();
				ButtonSoundFX._thisSoundFX.PlayCoinsSFX();
				Shop._thisShop.SpinGoatAfterPurchase();
			}
			else
			{
				ButtonSoundFX._thisSoundFX.PlayErrorSFX();
				_thisGalleryUnlockedItems.notEnoughCashBrah.SetActive(true);
			}
			break;
		case BuyButtonType.NIGHTMODE:
			if (GameStatsOverall._thisGameStats.SpoolReturnType >= shopItemCost)
			{
				// This branch calls PlayerPrefs.Save directly after writing its key, so the
				// night-mode flag goes to disk straight away.
				EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("NightModeUnlocked", 1);
				PlayerPrefs.Save();
				UpdateCoinsBoughtItem(shopItemCost);
				PlayCharacterUnlockAnimation(false);
				ButtonSoundFX._thisSoundFX.PlayShort();
				ButtonSoundFX._thisSoundFX.PlayCoinsSFX();
			}
			else
			{
				ButtonSoundFX._thisSoundFX.PlayErrorSFX();
				_thisGalleryUnlockedItems.notEnoughCashBrah.SetActive(true);
			}
			break;
		}
	}

	/// <summary>
	/// Deducts the amount, hides the buy panel, then refreshes both bank labels and saves the coin
	/// total through UpdateAllBankTexts.
	/// </summary>
	public void UpdateCoinsBoughtItem(int _amountSpent)
	{
		GameStatsOverall._thisGameStats.SpoolReturnType = -_amountSpent;
		lockedCharacterBuy.SetActive(false);
		UpdateAllBankTexts();
	}

	/// <summary>
	/// Does nothing for an unlocked character. For a locked one, a coins type gets the full-height
	/// box with the buy panel, and any other type gets the shorter box with a progress bar. The
	/// text is then filled per unlock type and the box is played open. buyButtonType is left
	/// unchanged here, so the buy button charges for a character only if it is already CHARACTERS.
	/// </summary>
	public void CheckUnlockStatusOfCharacter()
	{
		int galleryCharacterNumber = galleryMenuScriptCache.CharacterCurrentlyViewing;
		if (!charUnlocked[galleryCharacterNumber])
		{
			if (allCharacters[galleryCharacterNumber].unlockType == CharacterParent.UnlockType.COINS)
			{
				unlockboxBGImage.rectTransform.sizeDelta = new Vector2(unlockboxBGImage.rectTransform.sizeDelta.x, unlockboxBGOriginal);
				lockedCharacterBuy.SetActive(true);
				fillBar.SetActive(false);
				unlockBoxBankText.text = GameStatsOverall._thisGameStats.SpoolReturnType.ToString();
			}
			else
			{
				unlockboxBGImage.rectTransform.sizeDelta = new Vector2(unlockboxBGImage.rectTransform.sizeDelta.x, unlockboxBGShrunk);
				lockedCharacterBuy.SetActive(false);
				fillBar.SetActive(true);
			}
			switch (allCharacters[galleryCharacterNumber].unlockType)
			{
			case CharacterParent.UnlockType.BREAK:
				CharacterChildBreak _breakObj = (CharacterChildBreak)allCharacters[galleryCharacterNumber];
				unlockBoxDescription.text = "Break a " + GameStatsOverall._thisGameStats.FetchStringNameOfBreakable(_breakObj.objectToBreak) + " " + _breakObj.NumberToBreak + " times";
				unlockBoxCurrentProgress.text = GameStatsOverall._thisGameStats.GetCorrectStats(_breakObj.objectToBreak) + " / " + _breakObj.NumberToBreak;
				// Progress is the stat divided by the target, e.g. 3 breaks of a target of 10
				// gives 0.3; only the coin case below clamps the value at 1.
				unlockBoxFillBar.fillAmount = (float)GameStatsOverall._thisGameStats.GetCorrectStats(_breakObj.objectToBreak) / (float)_breakObj.NumberToBreak;
				break;
			case CharacterParent.UnlockType.BUCK:
				CharacterChildBuck _buckObj = (CharacterChildBuck)allCharacters[galleryCharacterNumber];
				// characterToBuck is cast to the prefab enum to get its name, so its number must
				// match the enum's ordering.
				unlockBoxDescription.text = "Buck " + FetchStringNameOfPrefab((CharacterParent.CharacterPrefab)_buckObj.characterToBuck) + " " + _buckObj.NumberToBuck + " times";
				unlockBoxCurrentProgress.text = GameStatsOverall._thisGameStats.GetCorrectStats(_buckObj.characterToBuck) + " / " + _buckObj.NumberToBuck;
				unlockBoxFillBar.fillAmount = (float)GameStatsOverall._thisGameStats.GetCorrectStats(_buckObj.characterToBuck) / (float)_buckObj.NumberToBuck;
				break;
			case CharacterParent.UnlockType.BUCK_ALL:
				CharacterChildBuck _buckAllObj = (CharacterChildBuck)allCharacters[galleryCharacterNumber];
				unlockBoxDescription.text = "Buck " + _buckAllObj.NumberToBuck + " people";
				unlockBoxCurrentProgress.text = GameStatsOverall._thisGameStats.TotalPeopleBucked + " / " + _buckAllObj.NumberToBuck;
				unlockBoxFillBar.fillAmount = (float)GameStatsOverall._thisGameStats.TotalPeopleBucked / (float)_buckAllObj.NumberToBuck;
				break;
			case CharacterParent.UnlockType.COINS:
			{
				CharacterChildCoins _characterChildCoins = (CharacterChildCoins)allCharacters[galleryCharacterNumber];
				unlockBoxDescription.text = "Unlock " + FetchStringNameOfPrefab(allCharacters[galleryCharacterNumber].characterPrefab);
				unlockBoxCurrentProgress.text = GameStatsOverall._thisGameStats.SpoolReturnType + " / " + _characterChildCoins.CoinsToPurchase;
				float f = (float)GameStatsOverall._thisGameStats.SpoolReturnType / (float)_characterChildCoins.CoinsToPurchase;
				// Clamps to a full bar when the player has more coins than needed, e.g. 1500 /
				// 1000 = 1.5 gives 1.
				unlockBoxFillBar.fillAmount = ((!(f > 1f)) ? f : 1f);
				unlockBoxCostToUnlock.text = "$" + _characterChildCoins.CoinsToPurchase;
				break;
			}
			case CharacterParent.UnlockType.LEVEL:
				CharacterChildLevel _levelObj = (CharacterChildLevel)allCharacters[galleryCharacterNumber];
				unlockBoxDescription.text = "Reach level " + _levelObj.LevelUnlockedAt;
				unlockBoxCurrentProgress.text = XP._thisXP._Level + " / " + _levelObj.LevelUnlockedAt;
				unlockBoxFillBar.fillAmount = (float)XP._thisXP._Level / (float)_levelObj.LevelUnlockedAt;
				break;
			case CharacterParent.UnlockType.RUN:
				CharacterChildRun _runObj = (CharacterChildRun)allCharacters[galleryCharacterNumber];
				// SINGLE_RUN compares against BestSingleRun; every other distance type uses
				// TotalMetresRun.
				unlockBoxDescription.text = "Run " + _runObj.DistanceToRun + " metres" + ((_runObj.TypeOfDistanceToRun != CharacterChildRun.DistanceToRunType.SINGLE_RUN) ? " in total" : " in a single run");
				unlockBoxCurrentProgress.text = ((_runObj.TypeOfDistanceToRun != CharacterChildRun.DistanceToRunType.SINGLE_RUN) ? GameStatsOverall._thisGameStats.TotalMetresRun : GameStatsOverall._thisGameStats.BestSingleRun) + " / " + _runObj.DistanceToRun;
				unlockBoxFillBar.fillAmount = (float)((_runObj.TypeOfDistanceToRun != CharacterChildRun.DistanceToRunType.SINGLE_RUN) ? GameStatsOverall._thisGameStats.TotalMetresRun : GameStatsOverall._thisGameStats.BestSingleRun) / (float)_runObj.DistanceToRun;
				break;
			default:
				break;
			}
			animateAlpha.BeginAlphaLerpingUNINTERRUPTED(0);
			PlayCharacterUnlockAnimation(true);
		}
	}

	/// <summary>
	/// Same flow as DisplayAnimatedBuyBox with a fixed price of 10000. For example, 2500 coins
	/// shows "2500 / 10000" and a bar at 0.25, while 12000 coins is clamped to 1. shopItemCost is
	/// set last, but the purchase branch only reads it when the button is pressed.
	/// </summary>
	public void DisplayAnimatedBuyBoxNightMode()
	{
		buyButtonType = BuyButtonType.NIGHTMODE;
		unlockBoxDescription.text = "Unlock Nightmode";
		unlockBoxCurrentProgress.text = GameStatsOverall._thisGameStats.SpoolReturnType + " / " + 10000;
		float fillAmount = (float)GameStatsOverall._thisGameStats.SpoolReturnType / 10000f;
		unlockBoxFillBar.fillAmount = ((!(fillAmount > 1f)) ? fillAmount : 1f);
		unlockBoxCostToUnlock.text = "$10,000";
		unlockboxBGImage.rectTransform.sizeDelta = new Vector2(unlockboxBGImage.rectTransform.sizeDelta.x, unlockboxBGOriginal);
		lockedCharacterBuy.SetActive(true);
		fillBar.SetActive(false);
		unlockBoxBankText.text = GameStatsOverall._thisGameStats.SpoolReturnType.ToString();
		animateAlpha.BeginAlphaLerpingUNINTERRUPTED(0);
		PlayCharacterUnlockAnimation(true);
		shopItemCost = 10000;
	}

	/// <summary>
	/// Sets the purchase branch and price that BuyLockedCharacter will use, fills the box with the
	/// item name and coin progress, shows the buy panel at full height and plays the box open.
	/// </summary>
	public void DisplayAnimatedBuyBox(string _itemName, int tempCoins, BuyButtonType _buyBtnType)
	{
		buyButtonType = _buyBtnType;
		unlockBoxDescription.text = "Unlock " + _itemName;
		unlockBoxCurrentProgress.text = GameStatsOverall._thisGameStats.SpoolReturnType + " / " + tempCoins;
		float fillAmount = (float)GameStatsOverall._thisGameStats.SpoolReturnType / (float)tempCoins;
		unlockBoxFillBar.fillAmount = ((!(fillAmount > 1f)) ? fillAmount : 1f);
		unlockBoxCostToUnlock.text = "$" + tempCoins;
		unlockboxBGImage.rectTransform.sizeDelta = new Vector2(unlockboxBGImage.rectTransform.sizeDelta.x, unlockboxBGOriginal);
		lockedCharacterBuy.SetActive(true);
		fillBar.SetActive(false);
		unlockBoxBankText.text = GameStatsOverall._thisGameStats.SpoolReturnType.ToString();
		animateAlpha.BeginAlphaLerpingUNINTERRUPTED(0);
		PlayCharacterUnlockAnimation(true);
		shopItemCost = tempCoins;
	}

	/// <summary>
	/// InitialiseSaveData runs before the static instance is assigned, so the dictionaries are
	/// filled before any other script can reach this instance. The clip length and the area display
	/// are set only on the menu.
	/// </summary>
	private void Awake()
	{
		InitialiseSaveData();
		_thisGalleryUnlockedItems = this;
		if (Menu.gameMode == GAME_MODE.MENU)
		{
			characterUnlockAnimDuration = characterUnlockBoxAnimation["MENU_CharacterUnlock"].length;
			InitialiseGalleryScreenUnlocks();
		}
	}

	/// <summary>
	/// On scene index 1, the 42 character slots are coloured, slot 0 is highlighted, and the
	/// character list is fetched and given its unlock state and progress. The area images are
	/// filled in after a 1 second delay.
	/// </summary>
	private void Start()
	{
		if (SaveLoadedLevel.GetCurrentScene() == 1)
		{
			HideOrShowCharacters(42);
			galleryMenuScriptCache.characterGreenBGs[0].color = highlightCharacterSelected;
			allCharacters = InitialiseAllCharacters._thisInitialiseAllChars.FetchAllCharacters();
			AssignUnlockValuesToAllCharacters();
			StartCoroutine(ShowAreasAfterDelay(1f));
		}
	}

	private IEnumerator ShowAreasAfterDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		HideOrShowAreas(0, 18);
	}

	/// <summary>
	/// Returns the live dictionary itself, so changes a caller makes alter this component's state.
	/// </summary>
	public Dictionary<int, bool> FetchListOfUnlockedAreas()
	{
		return areaUnlocked;
	}

	public Dictionary<int, bool> FetchListOfUnlockedCharacters()
	{
		return charUnlocked;
	}

	/// <summary>
	/// Writes the progress text and fill amount that the stats screen reads from each locked
	/// character; unlocked characters are left unchanged. The cast in each case throws if the
	/// stored object does not match its unlockType.
	/// </summary>
	public void AssignUnlockProgressForCharacters(int _charViewing)
	{
		if (!charUnlocked[_charViewing])
		{
			switch (allCharacters[_charViewing].unlockType)
			{
			case CharacterParent.UnlockType.BREAK:
			{
				CharacterChildBreak characterChildBreak = (CharacterChildBreak)allCharacters[_charViewing];
				allCharacters[_charViewing].statsScreenUnlockDescription = "Break " + GameStatsOverall._thisGameStats.FetchStringNameOfBreakable(characterChildBreak.objectToBreak) + ": " + GameStatsOverall._thisGameStats.GetCorrectStats(characterChildBreak.objectToBreak) + " / " + characterChildBreak.NumberToBreak;
				allCharacters[_charViewing].statsScreenUnlockProgressFillAmount = (float)GameStatsOverall._thisGameStats.GetCorrectStats(characterChildBreak.objectToBreak) / (float)characterChildBreak.NumberToBreak;
				break;
			}
			case CharacterParent.UnlockType.BUCK:
			{
				CharacterChildBuck characterChildBuck = (CharacterChildBuck)allCharacters[_charViewing];
				allCharacters[_charViewing].statsScreenUnlockDescription = "Buck " + FetchStringNameOfPrefab((CharacterParent.CharacterPrefab)characterChildBuck.characterToBuck) + ": " + GameStatsOverall._thisGameStats.GetCorrectStats(characterChildBuck.characterToBuck) + " / " + characterChildBuck.NumberToBuck;
				allCharacters[_charViewing].statsScreenUnlockProgressFillAmount = (float)GameStatsOverall._thisGameStats.GetCorrectStats(characterChildBuck.characterToBuck) / (float)characterChildBuck.NumberToBuck;
				break;
			}
			case CharacterParent.UnlockType.BUCK_ALL:
			{
				CharacterChildBuck characterChildBuckAll = (CharacterChildBuck)allCharacters[_charViewing];
				allCharacters[_charViewing].statsScreenUnlockDescription = "Buck Anyone" + ": " + GameStatsOverall._thisGameStats.TotalPeopleBucked + " / " + characterChildBuckAll.NumberToBuck;
				allCharacters[_charViewing].statsScreenUnlockProgressFillAmount = (float)GameStatsOverall._thisGameStats.TotalPeopleBucked / (float)characterChildBuckAll.NumberToBuck;
				break;
			}
			case CharacterParent.UnlockType.COINS:
			{
				CharacterChildCoins characterChildCoins = (CharacterChildCoins)allCharacters[_charViewing];
				float statsScreenUnlockProgressFillAmount = (float)GameStatsOverall._thisGameStats.SpoolReturnType / (float)characterChildCoins.CoinsToPurchase;
				// Clamped to 1 like the gallery box; the other cases are not clamped.
				allCharacters[_charViewing].statsScreenUnlockProgressFillAmount = ((!(statsScreenUnlockProgressFillAmount > 1f)) ? statsScreenUnlockProgressFillAmount : 1f);
				allCharacters[_charViewing].statsScreenUnlockDescription = "Buy: " + GameStatsOverall._thisGameStats.SpoolReturnType + " / " + characterChildCoins.CoinsToPurchase;
				break;
			}
			case CharacterParent.UnlockType.LEVEL:
			{
				CharacterChildLevel characterChildLevel = (CharacterChildLevel)allCharacters[_charViewing];
				allCharacters[_charViewing].statsScreenUnlockDescription = "Reach Level: " + XP._thisXP._Level + " / " + characterChildLevel.LevelUnlockedAt;
				allCharacters[_charViewing].statsScreenUnlockProgressFillAmount = (float)XP._thisXP._Level / (float)characterChildLevel.LevelUnlockedAt;
				break;
			}
			case CharacterParent.UnlockType.RUN:
			{
				CharacterChildRun characterChildRun = (CharacterChildRun)allCharacters[_charViewing];
				allCharacters[_charViewing].statsScreenUnlockDescription = ((characterChildRun.TypeOfDistanceToRun != CharacterChildRun.DistanceToRunType.SINGLE_RUN) ? "Run metres: " : "Run metres in one game: ") + ((characterChildRun.TypeOfDistanceToRun != CharacterChildRun.DistanceToRunType.SINGLE_RUN) ? GameStatsOverall._thisGameStats.TotalMetresRun : GameStatsOverall._thisGameStats.BestSingleRun) + " / " + characterChildRun.DistanceToRun;
				// For single-run goals a best run of 0 is counted as 1, so the bar is never empty;
				// e.g. a target of 500 with no runs gives 1 / 500 = 0.002.
				allCharacters[_charViewing].statsScreenUnlockProgressFillAmount = (float)((characterChildRun.TypeOfDistanceToRun != CharacterChildRun.DistanceToRunType.SINGLE_RUN) ? GameStatsOverall._thisGameStats.TotalMetresRun : ((GameStatsOverall._thisGameStats.BestSingleRun != 0) ? GameStatsOverall._thisGameStats.BestSingleRun : 1)) / (float)characterChildRun.DistanceToRun;
				break;
			}
			default:
				break;
			}
		}
	}

	/// <summary>
	/// Copies each saved unlock flag onto its character, works out progress for the locked ones,
	/// then hands the list to the stats sorter. This needs charUnlocked to hold every index in
	/// allCharacters.
	/// </summary>
	private void AssignUnlockValuesToAllCharacters()
	{
		for (int i = 0; i < allCharacters.Count; i++)
		{
			allCharacters[i].CharacterUnlocked = charUnlocked[i];
			AssignUnlockProgressForCharacters(i);
		}
		galleryStatsSorter.SortThroughCharacterData(allCharacters);
	}

	/// <summary>
	/// Chooses one of three paths. Without an Unlocks key it treats the game as new and unlocks
	/// characters and areas 0 to 3. With Unlocks but without GalleryUnlockedItemsOldSave it moves
	/// plain PlayerPrefs flags, where 1 meant unlocked, into the encrypted keys as 72. Otherwise it
	/// only loads the keys. The two load paths also store the unlocked counts as LoadCharacterCount
	/// and LoadAreaCount.
	/// </summary>
	private void InitialiseSaveData()
	{
		if (!PlayerPrefs.HasKey("Unlocks"))
		{
			PlayerPrefs.SetInt("GalleryUnlockedItemsOldSave", 1);
			PlayerPrefs.SetInt("Unlocks", 72);
			EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("DebugStats", 0);
			EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("ReklarGtti", 0);
			PlayerPrefs.SetInt("BestSingleRun", 0);
			for (int i = 0; i < 42; i++)
			{
				EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("CharUnlocked" + i, (i <= 3) ? 72 : 0);
				// Only this first-run path uses Add; the other paths assign through the indexer,
				// which creates each key too.
				charUnlocked.Add(i, i <= 3);
			}
			for (int i = 0; i < 18; i++)
			{
				EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("AreaUnlocked" + i, (i <= 3) ? 72 : 0);
				areaUnlocked.Add(i, i <= 3);
			}
			GameStatsOverall._thisGameStats.PrintStats();
		}
		else if (!PlayerPrefs.HasKey("GalleryUnlockedItemsOldSave"))
		{
			PlayerPrefs.SetInt("GalleryUnlockedItemsOldSave", 1);
			EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("DebugStats", PlayerPrefs.GetInt("DebugStats"));
			EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("ReklarGtti", PlayerPrefs.GetInt("ReklarGtti"));
			PlayerPrefs.SetInt("BestSingleRun", PlayerPrefs.GetInt("BestSingleRun"));
			for (int i = 0; i < 42; i++)
			{
				// Converts old values: 1 becomes 72 and anything else becomes 0.
				EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("CharUnlocked" + i, (PlayerPrefs.GetInt("CharUnlocked" + i) == 1) ? 72 : 0);
			}
			for (int i = 0; i < 18; i++)
			{
				EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("AreaUnlocked" + i, (PlayerPrefs.GetInt("AreaUnlocked" + i) == 1) ? 72 : 0);
			}
			int unlockedCount = 0;
			for (int i = 0; i < 42; i++)
			{
				// A key counts as unlocked only if its value is exactly 72; unlockedCount counts
				// how many are, e.g. four unlocked characters stores 4.
				charUnlocked[i] = EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("CharUnlocked" + i) == 72;
				if (charUnlocked[i])
				{
					unlockedCount++;
				}
			}
			EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("LoadCharacterCount", unlockedCount);
			unlockedCount = 0;
			for (int i = 0; i < 18; i++)
			{
				areaUnlocked[i] = EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("AreaUnlocked" + i) == 72;
				if (areaUnlocked[i])
				{
					unlockedCount++;
				}
			}
			EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("LoadAreaCount", unlockedCount);
			print("asd'");
		}
		else
		{
			int unlockedCount = 0;
			for (int i = 0; i < 42; i++)
			{
				charUnlocked[i] = EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("CharUnlocked" + i) == 72;
				if (charUnlocked[i])
				{
					unlockedCount++;
				}
			}
			EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("LoadCharacterCount", unlockedCount);
			unlockedCount = 0;
			for (int i = 0; i < 18; i++)
			{
				areaUnlocked[i] = EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("AreaUnlocked" + i) == 72;
				if (areaUnlocked[i])
				{
					unlockedCount++;
				}
			}
			EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("LoadAreaCount", unlockedCount);
		}
	}

	/// <summary>
	/// Writes only the save key; the caller has to update charUnlocked itself.
	/// </summary>
	public void UnlockNewCharacter(int _unlockedCharNumber)
	{
		EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("CharUnlocked" + _unlockedCharNumber, 72);
	}

	/// <summary>
	/// Reads only the in-memory dictionary, so it reflects the last load or purchase, not later
	/// writes to the save keys alone.
	/// </summary>
	public bool IsCharacterLocked(int _Num)
	{
		return !charUnlocked[_Num];
	}

	/// <summary>
	/// Only the AREAS view does anything; the STATS view and any other value leave the screen
	/// untouched.
	/// </summary>
	public void InitialiseGalleryScreenUnlocks()
	{
		switch (galleryMenuScriptCache.GalleryCurrentlyViewing)
		{
		case GalleryMenu.GalleryTypeView.AREAS:
			HideOrShowAreas(0, 18);
			break;
		case GalleryMenu.GalleryTypeView.STATS:
			break;
		}
	}

	/// <summary>
	/// i is the character index and slot the on-screen slot, and both always step together from 0.
	/// Locked characters get lockedCharBG on both their background and sprite. A padlock is toggled
	/// only from slot 4 on.
	/// </summary>
	private void HideOrShowCharacters(int _end)
	{
		int slot = 0;
		for (int i = 0; i < _end; i++)
		{
			galleryMenuScriptCache.characterGreenBGs[slot].color = ((!charUnlocked[i]) ? lockedCharBG : notLockedCharBG);
			galleryMenuScriptCache.characterSprites[slot].color = ((!charUnlocked[i]) ? lockedCharBG : Color.white);
			if (slot > 3)
			{
				characterPadlocks[slot - 4].SetActive(!charUnlocked[i]);
			}
			slot++;
		}
	}

	/// <summary>
	/// slot is the image slot counted from 0, while i is the area index counted from _start. For
	/// example, a start of 2 puts area 2 into slot 0 and drives padlocks from area 6. Each slot
	/// also gets the area's sprite.
	/// </summary>
	public void HideOrShowAreas(int _start, int _end)
	{
		int slot = 0;
		for (int i = _start; i < _end; i++)
		{
			galleryMenuScriptCache.areasAllImages[slot].color = ((!areaUnlocked[i]) ? galleryMenuScriptCache.lockedAreaColor : Color.white);
			if (slot > 3)
			{
				galleryMenuScriptCache.areaPadlocks[slot - 4].SetActive(!areaUnlocked[i]);
			}
			galleryMenuScriptCache.areasAllImages[slot].sprite = galleryMenuScriptCache.areasAllSprites[i];
			slot++;
		}
	}

	/// <summary>
	/// Writes only the save key and logs the number; areaUnlocked is set by the caller.
	/// </summary>
	public void UnlockNewArea(int _unlockedAreaNumber)
	{
		EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("AreaUnlocked" + _unlockedAreaNumber, 72);
		print("AreaUnlocked Unlocked " + _unlockedAreaNumber);
	}

	/// <summary>
	/// Returns the inverse of the dictionary flag, and throws KeyNotFoundException for an index
	/// outside 0 to 17.
	/// </summary>
	public bool IsAreaLocked(int _Num)
	{
		return !areaUnlocked[_Num];
	}
}
