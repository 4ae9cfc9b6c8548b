/*
 * Runs the shop menu for the goat character: it loads power-up upgrade levels from PlayerPrefs and
 * outfit ("garm") and horn unlock flags through EncryptionTelsavan, then previews and applies
 * selections by swapping goat1Material's texture, toggling gear objects and writing the choice to
 * SaveAndLoadItemsChosen. Coin purchases are charged through GalleryUnlockedItems, while
 * real-money purchases go through Unibiller, whose result handlers are attached only inside the
 * onBillerReady callbacks registered here. Awake must finish before Start, because Awake fills the
 * unlock dictionaries that GarmsSelected and HornSelected index, and Start loads the item lists
 * those methods read titles from. Garm and horn selection are coupled: picking either first
 * reverts the other if it is on a locked preview, and both share one lock-out tint.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Unibill;
using Unibill.Impl;
using System;
using UnityEngine.UI;
using UnityEngine.Cloud.Analytics;

public class Shop : MonoBehaviour {
	
	/// <summary>
	/// Price labels whose parent objects are shown only while a locked garm (costOfCostume) or
	/// locked horn (hornCostText) is selected, and hidden once the selection is unlocked.
	/// </summary>
	public Text costOfCostume, hornCostText;

	public GameObject powerUpsSection, garbsSection, coinsSection, itemsSection;
	public GameObject magnetGO, superGO, magicHerbGO;
	/// <summary>
	/// NavButtonPressed clears indices 0 to 3 on every press, so this array needs at least four
	/// entries.
	/// </summary>
	public GameObject[] navButtonHighlights;
	public Image magnetFillBar, magicHayFillBar, superFillBar;
	public Text magnetText, superMagnamText, magicHerbText;
	public Text magnetDetailText, superMagnamDetailText, magicHerbDetailText;
	public Text moniesText;
	public Text powerUpNameText, powerUpDescriptionText;

	/// <summary>
	/// The four lists below start empty and are replaced in Start by the fetch results;
	/// GarmsSelected, HornSelected, AccessorySelected and VisionSelected index them directly, so
	/// they must not run before Start.
	/// </summary>
	private InitialiseGarms initialiseGarms = new InitialiseGarms();
	private InitialiseShopItems initialiseItems = new InitialiseShopItems();
	private List<GarmsParent> garmsList = new List<GarmsParent>();
	private List<ShopItemsParent> hornsList = new List<ShopItemsParent>();
	private List<ShopItemsParent> accessoriesList = new List<ShopItemsParent>();
	private List<ShopItemsParent> visionItemsList = new List<ShopItemsParent>();

	/// <summary>
	/// Upgrade levels run from 0 to 5, where 5 is the maximum; they are saved under PlayerPrefs
	/// keys spelled "PowerMagnetUpdgrade", "PowerSuperUpdgrade" and "PowerMagicUpdgrade", which
	/// must stay as they are to read existing saves.
	/// </summary>
	private int powerMagnetUpgrade;
	private int PowerSuperUpdgrade;
	private int PowerMagicUpdgrade;
	/// <summary>
	/// Local copy of GameStatsOverall's SpoolReturnType, re-read in Start, UpdateCurrentCoints and
	/// at the top of PowerUpsBuy before any affordability check.
	/// </summary>
	private int currentCoints;

	public AudioSource _thisAudioSource;
	public AudioClip kaChing;

	public Material goat1Material;
	public Material goat2Material, goat3Material;
	/// <summary>
	/// The length of garmTextures sets how many garm unlock entries InitialiseSaveData creates or
	/// loads, so it fixes the valid garm indices for garmUnlocked, garmsGreenBG, GarmsImageInline
	/// and garmsPadlocks.
	/// </summary>
	public Texture[] garmTextures;
	/// <summary>
	/// The length of horns sets how many horn unlock entries are created or loaded;
	/// hornsImageOutline, hornsImageInline and hornsPadlocks are indexed with the same numbers.
	/// </summary>
	public GameObject[] horns, garmGear, visionGOs, accessoryGOs;
	public GameObject bankButtonGO, VideoAdsButtonReference;

	public Image[] hornsImageOutline, accessoriesImageOutline, hornsImageInline,GarmsImageInline;
	public Text garmsTitle, garmsDetail;
	public Text itemsTitle, itemsDetail;
	public Image[] garmsGreenBG;
	public Color garmsGreenBGHightlightColor;
	public Text hornEffectText, garmEffectText;
	/// <summary>
	/// Grey tint applied at load to the icons of every locked garm and horn; selection code only
	/// resets a tile to white when it is unlocked, so locked tiles keep this tint.
	/// </summary>
	private Color lockedColor = new Color(0.36f, 0.36f, 0.36f);

	public GameObject[] garmsPadlocks, hornsPadlocks;
	/// <summary>
	/// Keyed by item index and filled in InitialiseSaveData; reading an index that was never added
	/// throws KeyNotFoundException, so every selected index must be below garmTextures.Length or
	/// horns.Length.
	/// </summary>
	private Dictionary<int,bool> garmUnlocked = new Dictionary<int, bool>();
	private Dictionary<int,bool> hornUnlocked = new Dictionary<int, bool>();

	/// <summary>
	/// The index last clicked, including locked ones, so the buy buttons can offer whatever is
	/// being previewed.
	/// </summary>
	int garmSelected, hornSelected;

	/// <summary>
	/// Static so code outside this class can read which index the open buy box refers to after
	/// BuyButtonGarms or BuyButtonHorns set it.
	/// </summary>
	public static int shopItemTryingToBuy;
	/// <summary>
	/// Assigned in Awake, so it refers to the most recently awakened Shop.
	/// </summary>
	public static Shop _thisShop;

	public Text coinsPurchaseWindowTitle;
	public Text coinsPurchaseWindowDescription, coinsPurchaseWindowButtonPrice;
	public GameObject puchaseDescriptionGO;
	public AnimateAlpha purchaseWindowAnimateAlpha;
	public Animation characterUnlockBoxAnimation;
	/// <summary>
	/// Length of the MENU_CharacterUnlock clip, used as the start time when the window animation is
	/// played backwards and as how long further animation requests are ignored.
	/// </summary>
	private float purchaseWindowAnimationDuration;

	/// <summary>
	/// Each array holds title, description and price in that order; PurchaseItem overwrites the
	/// price slot with the store's localised price before showing it.
	/// </summary>
	private string[] purchaseNotRampin = new string[]{"Not Rampin", "Yah a rich man! Adds 100,000 coins to your stash","£14.99"};
	private string[] purchaseDoubler = new string[]{"Coin Doubler","Doubles all coins earned in the game","£3.99"};
    private string[] purchaseStarterPack = new string[]{"Starter Pack","- Remove Adds\n- 2,000 coins\n- 'GFL Goat' outfit","£1.99" };
	private string[] purchasePureCoins = new string[]{"Pure Coins","Adds 50,000 coins to your stash","£7.99"};
	private string[] purchaseCashMan = new string[]{"Cash Man","Adds 15,000 coins to your stash","£3.99" };
	private string[] purchaseLikkleCoin = new string[]{"Likkle Coin","Adds 8,000 coins to your stash","£1.49"};
	private string[] purchaseRemoveAds = new string[]{"Remove Ads","Play the game with no more ads","£0.79"};
	
	/// <summary>
	/// Index into Unibiller.AllPurchasableItems for the product shown in the purchase window; set
	/// by PurchaseItem and read by UnibillerPurchaseItemNow.
	/// </summary>
	private int purchaseItemNumber;
	/// <summary>
	/// Set when the player presses restore, so HandleonTransactionsRestored can tell a requested
	/// restore from one the biller reports on its own.
	/// </summary>
	private bool clickedRestorePurchases;
	public Color lockedItemTextColor, lockedGarmHorn, lockedGarmHornBG;
	public Image garmsGreenBGLockOut, hornsGreenBGLockOut;
	public RawImage garmsGoat3DLockOut, hornsGoat3DLockOut;
	/// <summary>
	/// True while the shown garm or horn is a locked preview rather than an owned item.
	/// </summary>
	bool garmLockOutSelected, hornLockOutSelected;
	/// <summary>
	/// Most recent unlocked selections, used to put the goat back into owned items when a locked
	/// preview is abandoned.
	/// </summary>
	int lastLegalGarmTextureSelected, lastLegalHornSelected;
	/// <summary>
	/// Gate that makes PlayPurchaseWindowAnimation ignore calls until the current open or close
	/// animation has had its full duration.
	/// </summary>
	bool currentlyPlayAnimation{get;set;}

	public Transform goatSpinAndLookAtHere;
	public Transform goatTransform;
	public Rigidbody goatRigidbodyCache;
	public ParticleSystem[] goatUnlockPFX;

	/// <summary>
	/// Spins the goat with an upward torque of 5000, restarts and shows every unlock particle
	/// system, then hides them again two seconds later.
	/// </summary>
	public void SpinGoatAfterPurchase()
	{
		goatRigidbodyCache.AddTorque(Vector3.up * 5000f);
		
		for(int i = 0 ; i < goatUnlockPFX.Length ; i++)
		{
			// Setting time to zero moves each particle system's playback back to its start before
			// it is shown again.
			goatUnlockPFX[i].time = 0f;
			goatUnlockPFX[i].gameObject.SetActive(true);

		}
		
		StartCoroutine(DrizzablePFXForUnlocks(2f));
		
	}
	
	
	/// <summary>
	/// Turns all unlock particle objects off after the delay; if SpinGoatAfterPurchase runs twice
	/// within two seconds, the first coroutine hides the particles that the second call turned on.
	/// </summary>
	IEnumerator DrizzablePFXForUnlocks(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		for(int i = 0 ; i < goatUnlockPFX.Length ; i++)
		{
			goatUnlockPFX[i].gameObject.SetActive(false);
		}
	}	
	
	/// <summary>
	/// True while either the garm or the horn on the goat is a locked preview, so callers can tell
	/// the player is not wearing owned items.
	/// </summary>
	public bool IllegalItemSelected()
	{
		if(hornLockOutSelected || garmLockOutSelected)
		{
			return true;
		}
		
		return false;
	}

    

	/// <summary>
	/// Picks one of three save paths: with no magnet key it writes level 0 for all three power-ups
	/// and 5-second timers; with the key but no "PowerUpsOldSaveData" marker it re-reads and
	/// re-stores the levels, rewrites the timers and sets the marker; otherwise it only reads the
	/// levels.
	/// </summary>
	void Awake()
	{
		garmLockOutSelected = false; hornLockOutSelected = false;
		_thisShop = this;
		if(!PlayerPrefs.HasKey("PowerMagnetUpdgrade"))
		{
			PlayerPrefs.SetInt("PowerUpsOldSaveData",1);
			PlayerPrefs.SetInt("PowerMagnetUpdgrade",0);
			PlayerPrefs.SetInt("PowerSuperUpdgrade", 0);
			PlayerPrefs.SetInt("PowerMagicUpdgrade", 0);
			powerMagnetUpgrade = 0;
			PowerSuperUpdgrade = 0;
			PowerMagicUpdgrade = 0;
            // The timers are stored through EncryptionTelsavan rather than PlayerPrefs directly;
            // with level 0 UpgradeAmountDuration returns its default of 5, so a new save starts
            // each power-up at 5 seconds.
            EncryptionTelsavan._thisEncryption.EncryptTheValueFloatLOWENCRYPTION("MagnetTimer", UpgradeAmountDuration(powerMagnetUpgrade));
            EncryptionTelsavan._thisEncryption.EncryptTheValueFloatLOWENCRYPTION("MagicTimer", UpgradeAmountDuration(PowerMagicUpdgrade));
            EncryptionTelsavan._thisEncryption.EncryptTheValueFloatLOWENCRYPTION("MagnamTimer", UpgradeAmountDuration(PowerSuperUpdgrade));
            PlayerPrefs.Save();
		}
		else if(!PlayerPrefs.HasKey("PowerUpsOldSaveData"))
		{
			PlayerPrefs.SetInt("PowerUpsOldSaveData", 1);
			
			powerMagnetUpgrade = PlayerPrefs.GetInt("PowerMagnetUpdgrade");
			PowerSuperUpdgrade = PlayerPrefs.GetInt("PowerSuperUpdgrade");
			PowerMagicUpdgrade = PlayerPrefs.GetInt("PowerMagicUpdgrade");
			
			PlayerPrefs.SetInt("PowerMagnetUpdgrade", powerMagnetUpgrade);
			PlayerPrefs.SetInt("PowerSuperUpdgrade", PowerSuperUpdgrade);
			PlayerPrefs.SetInt("PowerMagicUpdgrade", PowerMagicUpdgrade);
			
            // Recomputes each timer from the saved level, so a save with magnet level 3 gets a
            // MagnetTimer of 7 seconds.
            EncryptionTelsavan._thisEncryption.EncryptTheValueFloatLOWENCRYPTION("MagnetTimer", UpgradeAmountDuration(powerMagnetUpgrade));
            EncryptionTelsavan._thisEncryption.EncryptTheValueFloatLOWENCRYPTION("MagicTimer", UpgradeAmountDuration(PowerMagicUpdgrade));
            EncryptionTelsavan._thisEncryption.EncryptTheValueFloatLOWENCRYPTION("MagnamTimer", UpgradeAmountDuration(PowerSuperUpdgrade));
			
			
			PlayerPrefs.Save();
		}
		else
		{
			powerMagnetUpgrade = PlayerPrefs.GetInt("PowerMagnetUpdgrade");
			PowerSuperUpdgrade = PlayerPrefs.GetInt("PowerSuperUpdgrade");
			PowerMagicUpdgrade = PlayerPrefs.GetInt("PowerMagicUpdgrade");
		}

		// Needs an animation state named MENU_CharacterUnlock on characterUnlockBoxAnimation; its
		// length drives the open and close timing of the purchase window.
		purchaseWindowAnimationDuration = characterUnlockBoxAnimation["MENU_CharacterUnlock"].length;

		// Unlock flags must be loaded before the icons are tinted and before anything selects an
		// item; PowerUpsInitialise then fills the upgrade labels from the levels read above.
		InitialiseSaveData();
		PowerUpsInitialise();
		DisplayPowerUpInfoText(0);
	}
	
	/// <summary>
	/// Maps an upgrade level to a power-up duration in seconds: levels 1 to 5 give 5 to 9 (level 4
	/// gives 8), and 0 or any value outside 1 to 5 falls back to 5.
	/// </summary>
	float UpgradeAmountDuration(int _num)
	{
		float returnValue = 5f;
		switch(_num)
		{
		case 1:
			returnValue = 5f;
			break;
		case 2:
			returnValue = 6f;
			break;
		case 3:
			returnValue = 7f;
			break;
		case 4:
			returnValue = 8f;
			break;
		case 5:
			returnValue = 9f;
			break;
		default:
			break;
		}
		
		return returnValue;
	}
	
	public Text[] LocalisedPrices;
	/// <summary>
	/// Copies the store's localised price strings for the first seven purchasable items into
	/// LocalisedPrices, so both collections need at least seven entries in matching order.
	/// </summary>
	public void SetLocalisedShopPrices()
	{
		if(Unibiller.Initialised)
		{
			for(int i = 0 ; i < 7 ; i++)
			{
				LocalisedPrices[i].text = Unibiller.AllPurchasableItems[i].localizedPriceString;
			}
		}
		else
		{
			// When the biller is not ready yet, the callback attaches the purchase and restore
			// handlers whatever the result, but fills the prices only when initialisation
			// succeeds; purchase failures are routed to the same handler as cancellations.
			Unibiller.onBillerReady += (state) =>
            {
                Unibiller.onPurchaseCompleteEvent += Unibiller_onPurchaseComplete;
                Unibiller.onPurchaseCancelled += Unibiller_onPurchaseCancelled;
                Unibiller.onPurchaseFailed += Unibiller_onPurchaseCancelled;
                Unibiller.onPurchaseDeferred += Unibiller_onPurchaseDeferred;
                Unibiller.onTransactionsRestored += HandleonTransactionsRestored;
				
				if(state == UnibillState.SUCCESS)
				{
					for(int i = 0 ; i < 7 ; i++)
					{
						LocalisedPrices[i].text = Unibiller.AllPurchasableItems[i].localizedPriceString;
					}
				}
            };
            Unibiller.Initialise();
		}
	}

	/// <summary>
	/// Shows only the power-up object for the pressed index (0 magnet, 1 super drink, 2 magic herb)
	/// and its matching description; any other index changes nothing.
	/// </summary>
	public void DisplayAppropriatePowerUp(int _numPressed)
	{
		switch(_numPressed)
		{
		case 0:
			magnetGO.SetActive(true);
			superGO.SetActive(false);
			magicHerbGO.SetActive(false);
			DisplayPowerUpInfoText(0);
			break;
		case 1:
			magnetGO.SetActive(false);
			superGO.SetActive(true);
			magicHerbGO.SetActive(false);
			DisplayPowerUpInfoText(1);
			break;
		case 2:
			magnetGO.SetActive(false);
			superGO.SetActive(false);
			magicHerbGO.SetActive(true);
			DisplayPowerUpInfoText(2);
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Records the previewed garm index in shopItemTryingToBuy and opens the buy box with that
	/// garm's name and coin price; it does not check here whether the garm is already unlocked.
	/// </summary>
	public void BuyButtonGarms()
	{
		shopItemTryingToBuy = garmSelected;

		GalleryUnlockedItems._thisGalleryUnlockedItems.DisplayAnimatedBuyBox(garmsList[garmSelected].GarmName, garmsList[garmSelected].CostInCoins,GalleryUnlockedItems.BuyButtonType.GARMS);
        ButtonSoundFX._thisSoundFX.PlayShort();
	}

	/// <summary>
	/// Same as BuyButtonGarms for the previewed horn, using hornsList for the name and price.
	/// </summary>
	public void BuyButtonHorns()
	{
		shopItemTryingToBuy = hornSelected;
		GalleryUnlockedItems._thisGalleryUnlockedItems.DisplayAnimatedBuyBox(hornsList[hornSelected].ShopItemName, hornsList[hornSelected].CostInCoins,GalleryUnlockedItems.BuyButtonType.HORNS);
        ButtonSoundFX._thisSoundFX.PlayShort();
    }

	/// <summary>
	/// Displays the power up info text.
	/// </summary>
	/// <param name="_numToDisplay">Magnet, Rampin' Juice, Magic Herb</param>
	void DisplayPowerUpInfoText(int _numToDisplay)
	{
		// Any index other than 0 to 2 leaves the previous name and description on screen.
		switch(_numToDisplay)
		{
		case 0:
			powerUpNameText.text = "Coin Magnet";
			powerUpDescriptionText.text = "'Why's there a magnet in the road?' you ask. Stop asking stupid questions. Them 'gold' coins are attracted to this magnet";
			break;
		case 1:
			powerUpNameText.text = "Rampin' Juice";
			powerUpDescriptionText.text = "Possibly toxic to man, this drink is full of intense energy and the goat loves it, he goes wild after drinking this";
			break;
		case 2:
			powerUpNameText.text = "Magic Herb";
			powerUpDescriptionText.text = "When Goat chews on this, his brain functionality shoots through the roof and it seems like the world slows down";
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Navs the button pressed.
	/// </summary>
	/// <param name="_buttonNum">0 = power ups, 1 = garbs, 2 = items, 3 = coins</param>
	public void NavButtonPressed(int _buttonNum)
	{
		// Every highlight is cleared first so exactly one tab stays highlighted after a valid
		// press; an out-of-range index leaves all four cleared but still plays the sound.
		for(int i = 0 ; i < 4 ; i++)
		{
			navButtonHighlights[i].SetActive(false);
		}
		
		switch(_buttonNum)
		{
		case 0:
			navButtonHighlights[0].SetActive(true);
			powerUpsSection.SetActive(true);
			garbsSection.SetActive(false);
			itemsSection.SetActive(false);
			coinsSection.SetActive(false);
			bankButtonGO.SetActive(true);
			break;
		case 1:
			// Before the garbs tab opens, a locked horn preview is replaced by the last owned
			// horn, so the goat never leaves the horn screen wearing an unowned horn; the same is
			// done for a locked garm before tab 2 opens.
			if(hornLockOutSelected)
			{
				HornSelected(lastLegalHornSelected);
				hornLockOutSelected = false;
				hornsGoat3DLockOut.color = Color.white;
				hornsGreenBGLockOut.color = Color.white;
			}
			navButtonHighlights[1].SetActive(true);
			powerUpsSection.SetActive(false);
			garbsSection.SetActive(true);
			itemsSection.SetActive(false);
			coinsSection.SetActive(false);
			bankButtonGO.SetActive(true);
			break;
		case 2:
			if(garmLockOutSelected)
			{
				GarmsSelected(lastLegalGarmTextureSelected);
				garmLockOutSelected = false;
				garmsGoat3DLockOut.color = Color.white;
				garmsGreenBGLockOut.color = Color.white;
			}
			
			navButtonHighlights[2].SetActive(true);
			powerUpsSection.SetActive(false);
			garbsSection.SetActive(false);
			itemsSection.SetActive(true);
			coinsSection.SetActive(false);
			bankButtonGO.SetActive(true);
			break;
		case 3:
			navButtonHighlights[3].SetActive(true);
			powerUpsSection.SetActive(false);
			garbsSection.SetActive(false);
			itemsSection.SetActive(false);
			coinsSection.SetActive(true);
			// The bank button is hidden only on the coins tab and shown on the other three.
			bankButtonGO.SetActive(false);
			break;
		default:
			break;
		}
		
		ButtonSoundFX._thisSoundFX.PlayLong();
    }

    // Use this for initialization
    void Start () {
        // Reads the coin total first so the label is correct when the shop opens, then loads the
        // item lists that the selection calls below depend on.
        currentCoints = GameStatsOverall._thisGameStats.SpoolReturnType;
        moniesText.text = currentCoints.ToString();
		garmsList = initialiseGarms.FetchAllGarms();
		hornsList = initialiseItems.FetchHorns();
		visionItemsList = initialiseItems.FetchVision();
		accessoriesList = initialiseItems.FetchAccessory();

		// Applies the saved garm and horn to the goat; lastLegal values are then set to the saved
		// choices even if the save points at a locked item.
		GarmsSelected(SaveAndLoadItemsChosen.GarmChosen);
		lastLegalGarmTextureSelected = SaveAndLoadItemsChosen.GarmChosen;
		HornSelected(SaveAndLoadItemsChosen.HornChosen);
		lastLegalHornSelected = SaveAndLoadItemsChosen.HornChosen;
	}
	
	/// <summary>
	/// Re-reads the coin total from GameStatsOverall, updates this label and asks
	/// GalleryUnlockedItems to refresh its own bank texts.
	/// </summary>
	void UpdateCurrentCoints()
	{
        currentCoints = GameStatsOverall._thisGameStats.SpoolReturnType;
		moniesText.text = currentCoints.ToString();
        GalleryUnlockedItems._thisGalleryUnlockedItems.UpdateAllBankTexts();
    }
	
	/// <summary>
	/// Each cost method is called for its label but also updates the detail text, fill bar and
	/// stored timer for the current level, so calling this after a level change refreshes all of
	/// them; at level 5 the label reads "MAX" instead of a price.
	/// </summary>
	void PowerUpsInitialise()
	{
		magnetText.text = (powerMagnetUpgrade < 5 ? "$"+MagnetCost().ToString() : "MAX");
		superMagnamText.text = (PowerSuperUpdgrade < 5 ? "$"+SuperCost().ToString() : "MAX");
		magicHerbText.text = (PowerMagicUpdgrade < 5 ? "$"+MagicHayCost().ToString() : "MAX");
		
		// The maximum case is detected from the label text, which only reads "MAX" when the level
		// is 5, and it then stores the top duration of 9 seconds.
		if(magnetText.text == "MAX")
		{
			magnetFillBar.fillAmount = 1.0f;
			magnetDetailText.text = "MAGNET DURATION: 9 SECONDS";
			EncryptionTelsavan._thisEncryption.EncryptTheValueFloatLOWENCRYPTION("MagnetTimer", 9f);
		}
		
		if(superMagnamText.text == "MAX")
		{
            superMagnamDetailText.text = "MAGNAM SUPER DRINK DURATION: 9 SECONDS";
			superFillBar.fillAmount = 1.0f;
			EncryptionTelsavan._thisEncryption.EncryptTheValueFloatLOWENCRYPTION("MagnamTimer", 9f);
		}
		
		if(magicHerbText.text == "MAX")
		{
			magicHayFillBar.fillAmount = 1.0f;
			magicHerbDetailText.text = "MAGIC HERB DURATION: 9 SECONDS";
			EncryptionTelsavan._thisEncryption.EncryptTheValueFloatLOWENCRYPTION("MagicTimer", 9f);
		}
	}
	
	/// <summary>
	/// Returns the coin price of the next super drink upgrade (0→200, 1→450, 2→750, 3→1000, 4→1500)
	/// and, as side effects, sets the detail text, fill bar (level × 0.2) and the MagnamTimer for
	/// the current level; level 5 keeps the 10000 default but marks the label "MAX".
	/// </summary>
	int SuperCost()
	{
		int _returnCost=10000;
		switch(PowerSuperUpdgrade)
		{
		case 0:
			_returnCost = 200;
			superMagnamDetailText.text = "EXTEND MAGNAM SUPER DRINK DURATION TO 5 SECONDS";
			superFillBar.fillAmount = 0f;
            // The stored timer is the duration for the level already owned, so level 0 and level 1
            // both store 5 seconds, matching UpgradeAmountDuration.
            EncryptionTelsavan._thisEncryption.EncryptTheValueFloatLOWENCRYPTION("MagnamTimer", 5f);
			break;
		case 1:
			_returnCost =450;
			superMagnamDetailText.text = "EXTEND MAGNAM SUPER DRINK DURATION TO 6 SECONDS";
            EncryptionTelsavan._thisEncryption.EncryptTheValueFloatLOWENCRYPTION("MagnamTimer", 5f);
			superFillBar.fillAmount = 0.2f;
			break;
		case 2:
			_returnCost = 750;
			superMagnamDetailText.text = "EXTEND MAGNAM SUPER DRINK DURATION TO 7 SECONDS";
            EncryptionTelsavan._thisEncryption.EncryptTheValueFloatLOWENCRYPTION("MagnamTimer", 6f);
			superFillBar.fillAmount = 0.4f;
			break;
		case 3:
			_returnCost = 1000;
			superMagnamDetailText.text = "EXTEND MAGNAM SUPER DRINK DURATION TO 8 SECONDS";
            EncryptionTelsavan._thisEncryption.EncryptTheValueFloatLOWENCRYPTION("MagnamTimer", 7f);
			superFillBar.fillAmount = 0.6f;
			break;
		case 4:
			_returnCost = 1500;
			superMagnamDetailText.text = "EXTEND MAGNAM SUPER DRINK DURATION TO 9 SECONDS";
            EncryptionTelsavan._thisEncryption.EncryptTheValueFloatLOWENCRYPTION("MagnamTimer", 8f);
			superFillBar.fillAmount = 0.8f;
			break;
		case 5:
			superFillBar.fillAmount = 1.0f;
			superMagnamText.text = "MAX";
			superMagnamDetailText.text = "MAGNAM SUPER DRINK DURATION: 9 SECONDS";
			break;
		default:
			break;
		}
		
		return _returnCost;
	}
	
	/// <summary>
	/// Magnet version of the same table: prices 100, 500, 1000, 2500 and 5000 for levels 0 to 4;
	/// e.g. at level 2 it returns 1000, shows a 0.4 fill and stores a 6-second MagnetTimer.
	/// </summary>
	int MagnetCost()
	{
		int _returnCost =10000;
		switch(powerMagnetUpgrade)
		{
		case 0:
			_returnCost =100;
			magnetDetailText.text = "EXTEND MAGNET DURATION TO 5 SECONDS";
            EncryptionTelsavan._thisEncryption.EncryptTheValueFloatLOWENCRYPTION("MagnetTimer", 5f);
			magnetFillBar.fillAmount = 0f;
			break;
		case 1:
			_returnCost = 500;
			magnetDetailText.text = "EXTEND MAGNET DURATION TO 6 SECONDS";
            EncryptionTelsavan._thisEncryption.EncryptTheValueFloatLOWENCRYPTION("MagnetTimer", 5f);
			magnetFillBar.fillAmount = 0.2f;
			break;
		case 2:
			_returnCost= 1000;
			magnetDetailText.text = "EXTEND MAGNET DURATION TO 7 SECONDS";
            EncryptionTelsavan._thisEncryption.EncryptTheValueFloatLOWENCRYPTION("MagnetTimer", 6f);
			magnetFillBar.fillAmount = 0.4f;
			break;
		case 3:
			_returnCost = 2500;
			magnetDetailText.text = "EXTEND MAGNET DURATION TO 8 SECONDS";
            EncryptionTelsavan._thisEncryption.EncryptTheValueFloatLOWENCRYPTION("MagnetTimer", 7f);
			magnetFillBar.fillAmount = 0.6f;
			break;
		case 4:
			_returnCost= 5000;
			magnetDetailText.text = "EXTEND MAGNET DURATION TO 9 SECONDS";
            EncryptionTelsavan._thisEncryption.EncryptTheValueFloatLOWENCRYPTION("MagnetTimer", 8f);
			magnetFillBar.fillAmount = 0.8f;
			break;
		case 5:
			magnetFillBar.fillAmount = 1.0f;
			magnetDetailText.text = "MAGNET DURATION: 9 SECONDS";
			magnetText.text = "MAX";
			break;
		default:
			break;
		}
		
		return _returnCost;
	}
	
	/// <summary>
	/// Magic herb version: prices 150, 300, 500, 750 and 1000 for levels 0 to 4, with the same fill
	/// steps and stored durations of 5, 5, 6, 7 and 8 seconds.
	/// </summary>
	int MagicHayCost()
	{
		int _returnCost =10000;
		switch(PowerMagicUpdgrade)
		{
		case 0:
			_returnCost = 150;
			magicHerbDetailText.text = "EXTEND THE MAGIC HERB DURATION TO 5 SECONDS";
            EncryptionTelsavan._thisEncryption.EncryptTheValueFloatLOWENCRYPTION("MagicTimer", 5f);
			magicHayFillBar.fillAmount = 0f;
			break;
		case 1:
			_returnCost = 300;
			magicHerbDetailText.text = "EXTEND THE MAGIC HERB DURATION TO 6 SECONDS";
            EncryptionTelsavan._thisEncryption.EncryptTheValueFloatLOWENCRYPTION("MagicTimer", 5f);
			magicHayFillBar.fillAmount = 0.2f;
			break;
		case 2:
			_returnCost= 500;
			magicHerbDetailText.text = "EXTEND THE MAGIC HERB DURATION TO 7 SECONDS";
            EncryptionTelsavan._thisEncryption.EncryptTheValueFloatLOWENCRYPTION("MagicTimer", 6f);
			magicHayFillBar.fillAmount = 0.4f;
			break;
		case 3:
            _returnCost = 750;
            magicHerbDetailText.text = "EXTEND THE MAGIC HERB DURATION TO 8 SECONDS";
            EncryptionTelsavan._thisEncryption.EncryptTheValueFloatLOWENCRYPTION("MagicTimer", 7f);
            magicHayFillBar.fillAmount = 0.6f;
			break;
		case 4:
			_returnCost = 1000;
			magicHerbDetailText.text = "EXTEND THE MAGIC HERB DURATION TO 9 SECONDS";
            EncryptionTelsavan._thisEncryption.EncryptTheValueFloatLOWENCRYPTION("MagicTimer", 8f);
			magicHayFillBar.fillAmount = 0.8f;
			break;
		case 5:
			magicHerbDetailText.text = "MAGIC HERB DURATION: 9 SECONDS";
			magicHayFillBar.fillAmount = 1.0f;
			magicHerbText.text = "MAX";
			break;
		default:
			break;
		}
		
		return _returnCost;
	}
	
	/// <summary>
	/// Gives coin rewards by button: 0, 2 and 3 hand 75 to GameStatsOverall's SpoolReturnType, and
	/// 1 hands 50, then save and show a message.
	/// </summary>
	public void TEMP_ADD_MONEY(int _numPressed)
	{
        switch(_numPressed)
		{
		case 0:
            GameStatsOverall._thisGameStats.SpoolReturnType =  75;
            UpdateCurrentCoints();
            GameStatsOverall._thisGameStats.SaveMoneyUpdate();

            MessageBoxPlayer.ShowBasicMessage("You have earned 75 Coins.", null);
            GalleryUnlockedItems._thisGalleryUnlockedItems.UpdateAllBankTexts();

			break;
		case 1:
            GameStatsOverall._thisGameStats.SpoolReturnType = 50;
            UpdateCurrentCoints();
            GameStatsOverall._thisGameStats.SaveMoneyUpdate();

            MessageBoxPlayer.ShowBasicMessage("You have earned 50 Coins.", null);
            GalleryUnlockedItems._thisGalleryUnlockedItems.UpdateAllBankTexts();

            break;
		case 2:
            GameStatsOverall._thisGameStats.SpoolReturnType = 75;
            UpdateCurrentCoints();
            GameStatsOverall._thisGameStats.SaveMoneyUpdate();

            MessageBoxPlayer.ShowBasicMessage("You have earned  75 Coins.", null);
            GalleryUnlockedItems._thisGalleryUnlockedItems.UpdateAllBankTexts();

            break;
		// This branch saves and shows the message but does not call UpdateCurrentCoints, so
		// moniesText keeps its old value until something else refreshes it.
		case 3:
            GameStatsOverall._thisGameStats.SpoolReturnType = 75;
            MessageBoxPlayer.ShowBasicMessage("You have earned an extra 75 Coins.", null);
            GameStatsOverall._thisGameStats.SaveMoneyUpdate();
            break;

		
		default:
			break;
		}
	}
	
	
	/// <summary>
	/// Sets the flag before anything else so HandleonTransactionsRestored, which may run after an
	/// asynchronous initialisation, sees the restore as player-requested.
	/// </summary>
	public void RestorePurchases()
	{
		clickedRestorePurchases =true;

        if (Unibiller.Initialised)
        {
            Unibiller.restoreTransactions();
		}
		else
		{
			Unibiller.onBillerReady += (state) =>
            {
                Unibiller.onPurchaseCompleteEvent += Unibiller_onPurchaseComplete;
                Unibiller.onPurchaseCancelled += Unibiller_onPurchaseCancelled;
                Unibiller.onPurchaseFailed += Unibiller_onPurchaseCancelled;
                Unibiller.onPurchaseDeferred += Unibiller_onPurchaseDeferred;
                Unibiller.onTransactionsRestored += HandleonTransactionsRestored;
				
				if(state == UnibillState.SUCCESS)
				{
					Unibiller.restoreTransactions();
				}
				
            };

            Unibiller.Initialise();
		}
	}
	
	/// <summary>
	/// Starts a store purchase of the product chosen in PurchaseItem, passing an empty string as
	/// the second argument; if the biller is not ready it first initialises and buys only on
	/// success.
	/// </summary>
	public void UnibillerPurchaseItemNow()
	{
        if (Unibiller.Initialised)
        {
        Unibiller.initiatePurchase(Unibiller.AllPurchasableItems[purchaseItemNumber],string.Empty );
        }
		else
		{
			Unibiller.onBillerReady += (state) =>
            {
                Unibiller.onPurchaseCompleteEvent += Unibiller_onPurchaseComplete;
                Unibiller.onPurchaseCancelled += Unibiller_onPurchaseCancelled;
                Unibiller.onPurchaseFailed += Unibiller_onPurchaseCancelled;
                Unibiller.onPurchaseDeferred += Unibiller_onPurchaseDeferred;
                Unibiller.onTransactionsRestored += HandleonTransactionsRestored;
				
				if(state == UnibillState.SUCCESS)
				{
					Unibiller.initiatePurchase(Unibiller.AllPurchasableItems[purchaseItemNumber],string.Empty );
				}
				
            };

            Unibiller.Initialise();
		}
	}
	
	
	/// <summary>
	/// Stops a pending close coroutine first, so reopening the window within 1.5 seconds of closing
	/// it is not hidden by the earlier close.
	/// </summary>
	public void PurchaseItem(int _numPressed)
	{
		if(ienumCache != null)
		{
			StopCoroutine(ienumCache);
		}
		
		// Button indices map to products as 0 Likkle Coin, 1 Cash Man, 2 Pure Coins, 3 Not Rampin,
		// 4 Starter Pack, 5 Remove Ads, 6 Coin Doubler; purchaseItemNumber takes the same index
		// into AllPurchasableItems, so the store's item order must match.
		switch(_numPressed)
		{
		case 0:
			coinsPurchaseWindowTitle.text = purchaseLikkleCoin[0];
			coinsPurchaseWindowDescription.text = purchaseLikkleCoin[1];
			// The chained assignment stores the localised price in the array and shows it on the
			// button, so SetLocalisedShopPrices must have filled LocalisedPrices.
			coinsPurchaseWindowButtonPrice.text = purchaseLikkleCoin[2] = LocalisedPrices[_numPressed].text;
			purchaseItemNumber = 0;
			break;
		case 1:
			coinsPurchaseWindowTitle.text = purchaseCashMan[0];
			coinsPurchaseWindowDescription.text = purchaseCashMan[1];
			coinsPurchaseWindowButtonPrice.text = purchaseCashMan[2] = LocalisedPrices[_numPressed].text;
			purchaseItemNumber = 1;
			break;
		case 2:
			coinsPurchaseWindowTitle.text = purchasePureCoins[0];
			coinsPurchaseWindowDescription.text = purchasePureCoins[1];
			coinsPurchaseWindowButtonPrice.text = purchasePureCoins[2] = LocalisedPrices[_numPressed].text;
			purchaseItemNumber = 2;
			break;
		case 3:
			coinsPurchaseWindowTitle.text = purchaseNotRampin[0];
			coinsPurchaseWindowDescription.text = purchaseNotRampin[1];
			coinsPurchaseWindowButtonPrice.text = purchaseNotRampin[2] = LocalisedPrices[_numPressed].text;
			purchaseItemNumber = 3;
			break;
		case 4:
			coinsPurchaseWindowTitle.text = purchaseStarterPack[0];
			coinsPurchaseWindowDescription.text = purchaseStarterPack[1];
			coinsPurchaseWindowButtonPrice.text = purchaseStarterPack[2] = LocalisedPrices[_numPressed].text;
			purchaseItemNumber = 4;
			break;
		case 5:
			coinsPurchaseWindowTitle.text = purchaseRemoveAds[0];
			coinsPurchaseWindowDescription.text = purchaseRemoveAds[1];
			coinsPurchaseWindowButtonPrice.text = purchaseRemoveAds[2] = LocalisedPrices[_numPressed].text;
			purchaseItemNumber = 5;
			break;
		case 6:
			coinsPurchaseWindowTitle.text = purchaseDoubler[0];
			coinsPurchaseWindowDescription.text = purchaseDoubler[1];
			coinsPurchaseWindowButtonPrice.text = purchaseDoubler[2] = LocalisedPrices[_numPressed].text;
			purchaseItemNumber = 6;
			break;
		default:
			break;
			
		}
		
		puchaseDescriptionGO.SetActive(true);

		// If a window animation is still running, this request is ignored by the gate in
		// PlayPurchaseWindowAnimation, although the window object has been activated.
		PlayPurchaseWindowAnimation(true);

		
	}
	
	public void ClosePurchaseWindowDescription()
	{
		// Plays the window backwards and deactivates it after 1.5 seconds; the coroutine is kept
		// in ienumCache so PurchaseItem can cancel it.
		PlayPurchaseWindowAnimation(false);
		
		
		ienumCache = ClosenPurchaseWindowGO(1.5f);
		StartCoroutine(ienumCache);
		
		
	}
	
	/// <summary>
	/// Holds the pending close coroutine between ClosePurchaseWindowDescription and the next
	/// PurchaseItem.
	/// </summary>
	IEnumerator ienumCache;
	
	IEnumerator ClosenPurchaseWindowGO(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		puchaseDescriptionGO.SetActive(false);
		
	}

    /// <summary>
    /// Checks the purchase counts of three product ids: a starter pack unlocks characters 37 to 40
    /// and calls DebugReklar(true), remove ads also calls DebugReklar(true), and the coin doubler
    /// calls DebugStats(true); each found product shows its own message before the general one.
    /// </summary>
    private void HandleonTransactionsRestored(bool obj)
    {
		if(Unibiller.GetPurchaseCount("com.alvevan.starterpack") > 0)
		{
            GalleryUnlockedItems._thisGalleryUnlockedItems.UnlockNewCharacter(40);
            GalleryUnlockedItems._thisGalleryUnlockedItems.UnlockNewCharacter(39);
            GalleryUnlockedItems._thisGalleryUnlockedItems.UnlockNewCharacter(38);
            GalleryUnlockedItems._thisGalleryUnlockedItems.UnlockNewCharacter(37);
            GameStatsOverall.DebugReklar(true);
			MessageBoxPlayer.ShowBasicMessage(string.Format("You have restored your starter pack."), null);
		}
		
		if(Unibiller.GetPurchaseCount("com.alvevan.removeads") > 0)
		{
			MessageBoxPlayer.ShowBasicMessage(string.Format("Ads Has been removed."), null);
            GameStatsOverall.DebugReklar(true);
		}

		if(Unibiller.GetPurchaseCount("com.alvevan.coindouble") > 0)
		{
			MessageBoxPlayer.ShowBasicMessage(string.Format("Your coins have been doubled!"), null);
            GameStatsOverall.DebugStats(true);
		}
			
		
		
		MessageBoxPlayer.ShowBasicMessage(string.Format("Your transactions have/has been restored."), null);
		
		// A restore the player did not request closes the purchase window; a requested one only
		// clears the flag so the next restore is treated as unrequested.
		if(!clickedRestorePurchases)
		{
		PlayPurchaseWindowAnimation(false);
		}
		else
		{
			clickedRestorePurchases = false;
		}
		
	}

    /// <summary>
    /// Reports a pending purchase and closes the purchase window.
    /// </summary>
    private void Unibiller_onPurchaseDeferred(PurchasableItem obj)
    {
		MessageBoxPlayer.ShowBasicMessage(string.Format("This purchase is pending an approval. Please check back later."), null);
		
		PlayPurchaseWindowAnimation(false);
    }

    /// <summary>
    /// Used for both cancelled and failed purchases, so both show the same message and close the
    /// window.
    /// </summary>
    private void Unibiller_onPurchaseCancelled(PurchasableItem obj)
    {
		MessageBoxPlayer.ShowBasicMessage(string.Format("There seems to be a problem with this purchase. Please try again."), null);
		
		PlayPurchaseWindowAnimation(false);
    }


    private void Unibiller_onPurchaseComplete(PurchaseEvent obj)
    {
        // Coin packs are matched by name; the whole Unibill "Coins" balance is read and debited to
        // zero, and that amount is handed to SpoolReturnType and to "totalCoinsEarned", so a
        // balance of 8000 moves all 8000 into the game's stats.
        if (obj.PurchasedItem.name.Contains("Coin Pack"))
        {
            int amountToDebit = (int)Unibiller.GetCurrencyBalance("Coins");
            Unibiller.DebitBalance("Coins", amountToDebit);

			GameStatsOverall._thisGameStats.SpoolReturnType = amountToDebit;
			currentCoints = GameStatsOverall._thisGameStats.SpoolReturnType;
			EncryptionTelsavan._thisEncryption.EncryptThisDataInt("totalCoinsEarned",amountToDebit);
			PlayerPrefs.Save();
			
			moniesText.text = currentCoints.ToString();
			
            MessageBoxPlayer.ShowBasicMessage(string.Format("{0} purchased. You now have {1} coins", obj.PurchasedItem.name, currentCoints), null);
        }



        // These name checks are independent, so an item whose name matched more than one would run
        // each matching branch.
        if (obj.PurchasedItem.name == "Coin Doubler")
        {
            MessageBoxPlayer.ShowBasicMessage(string.Format("Your coins have been doubled!"), null);
            GameStatsOverall.DebugStats(true);
        }

        if (obj.PurchasedItem.name == "Remove Ads")
        {
            MessageBoxPlayer.ShowBasicMessage(string.Format("No more ads!"), null);
            GameStatsOverall.DebugReklar(true);
        }

        if (obj.PurchasedItem.name.Contains("Starter Pack"))
        {
            MessageBoxPlayer.ShowBasicMessage(string.Format("You now have the starter pack!"), null);
            GalleryUnlockedItems._thisGalleryUnlockedItems.UnlockNewCharacter(40);
            GalleryUnlockedItems._thisGalleryUnlockedItems.UnlockNewCharacter(39);
            GalleryUnlockedItems._thisGalleryUnlockedItems.UnlockNewCharacter(38);
            GalleryUnlockedItems._thisGalleryUnlockedItems.UnlockNewCharacter(37);
            GameStatsOverall.DebugReklar(true);
		}
		
		// Every completed purchase, of any product, is reported to Unity Analytics with its id,
		// local price, currency code and receipt.
		UnityAnalytics.Transaction(
			obj.PurchasedItem.Id,
			obj.PurchasedItem.priceInLocalCurrency, // Price of product
			obj.PurchasedItem.isoCurrencySymbol, // ISO 4217 currency code for price
			obj.PurchasedItem.receipt, // Purchase receipt (can be null)
			null
			);
		
        PlayPurchaseWindowAnimation(false);
    }

    /// <summary>
    /// Reapplies the last owned garm and horn so a locked preview is not left on the goat; the garm
    /// is applied before the horn.
    /// </summary>
    public void CheckCorrectTextureIsSetOnGoatPreStart()
	{
		GarmsSelected(lastLegalGarmTextureSelected);
		HornSelected(lastLegalHornSelected);
	}
	
	public void GarmsSelected(int _numPressed)
	{
		// A locked horn preview is reverted first, so a locked garm and a locked horn are never
		// previewed together.
		if(hornLockOutSelected)
		{
			HornSelected(lastLegalHornSelected);
			hornLockOutSelected = false;
			hornsGoat3DLockOut.color = Color.white;
			hornsGreenBGLockOut.color = Color.white;
		}
		
		garmSelected = _numPressed;

		// Only an unlocked garm becomes the fallback in lastLegalGarmTextureSelected; a locked one
		// just sets the lock-out flag.
		if(garmUnlocked[_numPressed])
		{
			lastLegalGarmTextureSelected = _numPressed;
			garmLockOutSelected = false;
		}
		else
		{
			garmLockOutSelected = true;
		}
		
		// Both preview images share one tint, so either lock-out greys out the goat on both the
		// garm and horn screens.
		if(garmLockOutSelected || hornLockOutSelected)
		{
			garmsGoat3DLockOut.color = lockedGarmHorn;
			garmsGreenBGLockOut.color = lockedGarmHornBG;
			hornsGoat3DLockOut.color = lockedGarmHorn;
			hornsGreenBGLockOut.color = lockedGarmHornBG;
			
		}
		else
		{
			garmsGoat3DLockOut.color = Color.white;
			garmsGreenBGLockOut.color = Color.white;
			hornsGoat3DLockOut.color = Color.white;
			hornsGreenBGLockOut.color = Color.white;
			
		}

        // The previously selected tile is the one whose x scale is not 1; it is restored to full
        // size and set white only if owned, so locked tiles keep their grey.
        for(int i = 0 ; i < garmsGreenBG.Length ; i++)
		{
			if(garmsGreenBG[i].transform.localScale.x != 1.0f)
			{
				garmsGreenBG[i].transform.localScale = Vector3.one;

				if(garmUnlocked[i])
				{
					garmsGreenBG[i].color = Color.white;
				}
				
			}	
		}
		
		// All gear objects are hidden before the switch shows the ones for the chosen garm.
		for(int i = 0 ; i < garmGear.Length ; i++)
		{
			garmGear[i].SetActive(false);
		}
		// The selected tile shrinks to 0.9 scale, which is how the next call finds it; an unlocked
		// one also takes the highlight colour.
		garmsGreenBG[_numPressed].transform.localScale = Vector3.one *0.9f;

		if(garmUnlocked[_numPressed])
		{
			garmsGreenBG[_numPressed].color = garmsGreenBGHightlightColor;
		}
		else
		{
			
		}
		
		garmsTitle.text = garmsList[_numPressed].GarmName;
		garmsDetail.text = garmsList[_numPressed].GarmDescription;

		// Case numbers are garm indices and do not match texture indices (garm 5 uses texture 3,
		// garm 4 texture 16); the texture, gear and effect text are applied for any preview, but
		// GarmChosen and the effect are saved only when the garm is unlocked.
		switch(_numPressed)
		{
			
		case 0:
			goat1Material.mainTexture = garmTextures[0];
			garmEffectText.text = string.Empty;
			if(garmUnlocked[_numPressed])
			{
				SaveAndLoadItemsChosen.Garm_Effect(SaveAndLoadItemsChosen.GARM_EFFECT.NONE);
				SaveAndLoadItemsChosen.GarmChosen = 0;
			}
			break;
		case 1:
			garmEffectText.text = string.Empty;
			goat1Material.SetTexture("_MainTex",garmTextures[1]);
			if(garmUnlocked[_numPressed])
			{
				SaveAndLoadItemsChosen.Garm_Effect(SaveAndLoadItemsChosen.GARM_EFFECT.NONE);
				SaveAndLoadItemsChosen.GarmChosen = 1;
			}
			break;
		case 2:

			// For garm 2 even the texture and effect text are applied only when unlocked, so a
			// locked preview of it keeps the previous garm's look and text.
			if(garmUnlocked[_numPressed])
			{
				goat1Material.SetTexture("_MainTex",garmTextures[2]);
				SaveAndLoadItemsChosen.Garm_Effect(SaveAndLoadItemsChosen.GARM_EFFECT.NONE);
				garmEffectText.text = string.Empty;
				SaveAndLoadItemsChosen.GarmChosen = 2;
			}
			break;
		case 5:
			garmEffectText.text = "- Magic Herb: +1 second";
			goat1Material.mainTexture = garmTextures[3];
			garmGear[8].SetActive(true);
			if(garmUnlocked[_numPressed])
			{
				SaveAndLoadItemsChosen.GarmChosen = 5;
				SaveAndLoadItemsChosen.Garm_Effect(SaveAndLoadItemsChosen.GARM_EFFECT.HERB_1);
			}
			break;
		case 7:
			goat1Material.mainTexture = garmTextures[4];
			garmGear[3].SetActive(true);		             
			garmEffectText.text = "- Super Magnam Drink: +1 second";
			if(garmUnlocked[_numPressed])
			{
				SaveAndLoadItemsChosen.Garm_Effect(SaveAndLoadItemsChosen.GARM_EFFECT.MAGNAM_1);
				SaveAndLoadItemsChosen.GarmChosen = 7;
			}
			break;
		case 9:
			garmEffectText.text = "- Magnet: +1 second";
			goat1Material.mainTexture = garmTextures[5];
			if(garmUnlocked[_numPressed])
			{
				SaveAndLoadItemsChosen.Garm_Effect(SaveAndLoadItemsChosen.GARM_EFFECT.MAGNET_1);
				SaveAndLoadItemsChosen.GarmChosen = 9;
			}
			break;
		case 3:
			goat1Material.mainTexture = garmTextures[6];
			garmGear[10].SetActive(true);
			garmEffectText.text = "'ATEN-HUT!'";	
			if(garmUnlocked[_numPressed])
			{
				SaveAndLoadItemsChosen.Garm_Effect(SaveAndLoadItemsChosen.GARM_EFFECT.NONE);
				SaveAndLoadItemsChosen.GarmChosen = 3;
			}
			break;
		case 14:
			goat1Material.mainTexture = garmTextures[7];
			garmEffectText.text = "- Bucking people gives coins";
			if(garmUnlocked[_numPressed])
			{
				SaveAndLoadItemsChosen.Garm_Effect(SaveAndLoadItemsChosen.GARM_EFFECT.COIN_DOUBLER);
				SaveAndLoadItemsChosen.GarmChosen = 14;
			}
			break;
		case 11:
			goat1Material.mainTexture = garmTextures[8];
			garmGear[24].SetActive(true);
			garmEffectText.text = "- Take an extra hit";	
			if(garmUnlocked[_numPressed])
			{
				SaveAndLoadItemsChosen.Garm_Effect(SaveAndLoadItemsChosen.GARM_EFFECT.EXTRA_HIT_IRON);
				SaveAndLoadItemsChosen.GarmChosen = 11;
			}
			break;
		case 6:
			goat1Material.mainTexture = garmTextures[9];
			garmGear[16].SetActive(true);
			garmGear[17].SetActive(true);
			garmGear[5].SetActive(true);
			garmEffectText.text = "Woooooh, pull over!";
			if(garmUnlocked[_numPressed])
			{
				SaveAndLoadItemsChosen.Garm_Effect(SaveAndLoadItemsChosen.GARM_EFFECT.POLICE_DONT_RUN);
				SaveAndLoadItemsChosen.GarmChosen = 6;
			}
			break;
		case 15:
			garmGear[21].SetActive(true);
			garmGear[22].SetActive(true);
			garmGear[23].SetActive(true);
			goat1Material.SetTexture("_MainTex", garmTextures[11]);
			garmEffectText.text = "'Straight outta Hades'";
			if(garmUnlocked[_numPressed])
			{
				SaveAndLoadItemsChosen.Garm_Effect(SaveAndLoadItemsChosen.GARM_EFFECT.NONE);
				SaveAndLoadItemsChosen.GarmChosen = 15;
			}
			break;
		case 8:
			garmGear[11].SetActive(true);
			garmGear[12].SetActive(true);
			garmGear[13].SetActive(true);
			garmGear[14].SetActive(true);
			garmGear[15].SetActive(true);
			goat1Material.SetTexture("_MainTex", garmTextures[12]);
			garmEffectText.text = "- Magnet: +1 second\n- Women are attracted to you";
			if(garmUnlocked[_numPressed])
			{
				SaveAndLoadItemsChosen.Garm_Effect(SaveAndLoadItemsChosen.GARM_EFFECT.MAGNET_1_WOMEN_ATTRACTED);
				SaveAndLoadItemsChosen.GarmChosen = 8;
			}
			break;
		case 13:
			garmGear[0].SetActive(true);
			garmGear[1].SetActive(true);
			goat1Material.SetTexture("_MainTex", garmTextures[10]);
			garmEffectText.text = "- Take an extra hit";
			if(garmUnlocked[_numPressed])
			{
				SaveAndLoadItemsChosen.Garm_Effect(SaveAndLoadItemsChosen.GARM_EFFECT.EXTRA_HIT_FOOTBALL);
				SaveAndLoadItemsChosen.GarmChosen = 13;
			}
			break;
		case 4:
			goat1Material.SetTexture("_MainTex", garmTextures[16]);
			garmEffectText.text = "- Magic Herb: +2 seconds";
			garmGear[4].SetActive(true);
			if(garmUnlocked[_numPressed])
			{
				SaveAndLoadItemsChosen.Garm_Effect(SaveAndLoadItemsChosen.GARM_EFFECT.HERB_2);
				SaveAndLoadItemsChosen.GarmChosen = 4;
			}
			break;
		case 10:
			garmEffectText.text = "- Super Magnam Drink: +2 seconds";
			goat1Material.SetTexture("_MainTex", garmTextures[15]);
			garmGear[18].SetActive(true);
			garmGear[7].SetActive(true);
			garmGear[2].SetActive(true);
			if(garmUnlocked[_numPressed])
			{
				SaveAndLoadItemsChosen.GarmChosen = 10;
				SaveAndLoadItemsChosen.Garm_Effect(SaveAndLoadItemsChosen.GARM_EFFECT.MAGNAM_2);
			}
			break;
		case 12:
			garmGear[19].SetActive(true);
			garmGear[20].SetActive(true);
			garmGear[6].SetActive(true);
			garmEffectText.text = "Lookin' Good";	
			goat1Material.SetTexture("_MainTex", garmTextures[14]);
			if(garmUnlocked[_numPressed])
			{
				SaveAndLoadItemsChosen.Garm_Effect(SaveAndLoadItemsChosen.GARM_EFFECT.INTELLIGENT_WATCH);
				SaveAndLoadItemsChosen.GarmChosen = 12;
			}
			break;
		case 16:
			garmEffectText.text = "Night Vision Goggles";
			garmGear[9].SetActive(true);
			goat1Material.SetTexture("_MainTex", garmTextures[13]);					
			if(garmUnlocked[_numPressed])
			{
				SaveAndLoadItemsChosen.Garm_Effect(SaveAndLoadItemsChosen.GARM_EFFECT.NIGHT_VISION);
				SaveAndLoadItemsChosen.GarmChosen = 16;
			}
			break;
		// Garms 17 to 21 set no texture, gear or effect text, so the goat keeps the previous
		// garm's texture while the gear stays hidden.
		case 17:

			if(garmUnlocked[_numPressed])
			{
				SaveAndLoadItemsChosen.GarmChosen = 17;
			}
			break;
		case 18:

			if(garmUnlocked[_numPressed])
			{
				SaveAndLoadItemsChosen.GarmChosen = 18;
			}
			break;
		case 19:

			if(garmUnlocked[_numPressed])
			{
				SaveAndLoadItemsChosen.GarmChosen = 19;
			}
			break;
		case 20:

			if(garmUnlocked[_numPressed])
			{
				SaveAndLoadItemsChosen.GarmChosen = 20;
			}
			break;
		case 21:

			if(garmUnlocked[_numPressed])
			{
				SaveAndLoadItemsChosen.GarmChosen = 21;
			}
			break;
		default:
			break;
		}


		// The effect text is white for owned garms and lockedItemTextColor for locked ones; the
		// cost label is shown only for locked garms, using the price from garmsList.
		if(garmUnlocked[_numPressed])
		{
			garmEffectText.color = Color.white;
		}
		else
		{
			garmEffectText.color = lockedItemTextColor;
		}
		ButtonSoundFX._thisSoundFX.PlayShort();


		if(!garmUnlocked[_numPressed])
		{
			costOfCostume.text = "$"+garmsList[_numPressed].CostInCoins.ToString();
			if(!costOfCostume.transform.parent.gameObject.activeSelf)
			{
				costOfCostume.transform.parent.gameObject.SetActive(true);
			}
		}
		else
		{
			costOfCostume.transform.parent.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Opening rewinds and plays the clip forwards while passing 0 to the alpha animator; closing
	/// plays it backwards from its end while passing 1 and plays a click; either direction then
	/// blocks further calls for the clip's length.
	/// </summary>
	public void PlayPurchaseWindowAnimation(bool playForward)
	{
		if(!currentlyPlayAnimation)
		{
			currentlyPlayAnimation = true;
			
			
			if(playForward)
			{
				characterUnlockBoxAnimation["MENU_CharacterUnlock"].speed = 1f;
				characterUnlockBoxAnimation.Rewind();
				characterUnlockBoxAnimation.Play();
				
				
				purchaseWindowAnimateAlpha.BeginAlphaLerpingUNINTERRUPTED(0);
			}
			else
			{
				// A negative speed only plays backwards when time starts at the clip's end, which
				// is why the time is set to the stored duration.
				characterUnlockBoxAnimation["MENU_CharacterUnlock"].speed = -1f;
				characterUnlockBoxAnimation["MENU_CharacterUnlock"].time = purchaseWindowAnimationDuration;
				characterUnlockBoxAnimation.Play();
				
				purchaseWindowAnimateAlpha.BeginAlphaLerpingUNINTERRUPTED(1);
				
				ButtonSoundFX._thisSoundFX.PlayShort();
			}
			
			
			StartCoroutine(ResetCurentlyPlayingAnimationBool(purchaseWindowAnimationDuration));
			
		}
	}
	
	/// <summary>
	/// Clears the animation gate after the delay, letting the next open or close request run.
	/// </summary>
	IEnumerator ResetCurentlyPlayingAnimationBool(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		currentlyPlayAnimation = false;
	}
	
	public void HornSelected(int _numPressed)
	{
		// Mirror of GarmsSelected: a locked garm preview is reverted first so both previews are
		// never locked at once.
		if(garmLockOutSelected)
		{
			GarmsSelected(lastLegalGarmTextureSelected);
			garmLockOutSelected = false;
			garmsGoat3DLockOut.color = Color.white;
			garmsGreenBGLockOut.color = Color.white;
		}
		
		hornSelected = _numPressed;
		
		if(hornUnlocked[_numPressed])
		{
			hornLockOutSelected = false;
			lastLegalHornSelected = _numPressed;
		}
		else
		{
			hornLockOutSelected = true;
		}
		
		if(garmLockOutSelected || hornLockOutSelected)
		{
			hornsGoat3DLockOut.color = lockedGarmHorn;
			hornsGreenBGLockOut.color = lockedGarmHornBG;
			garmsGoat3DLockOut.color = lockedGarmHorn;
			garmsGreenBGLockOut.color = lockedGarmHornBG;
			
		}
		else
		{
			hornsGoat3DLockOut.color = Color.white;
			hornsGreenBGLockOut.color = Color.white;
			garmsGoat3DLockOut.color = Color.white;
			garmsGreenBGLockOut.color = Color.white;
		}
		
		
		// All horn models are hidden and then only the selected one is shown, for owned and locked
		// horns alike.
		for(int i = 0 ; i < horns.Length ; i++)
		{
			horns[i].SetActive(false);
		}
		// The previously shrunk outline is found by its scale, reset to full size and set white
		// only if its horn is owned.
		for(int i = 0 ; i < hornsImageOutline.Length ; i++)
		{
			if(hornsImageOutline[i].transform.localScale.x != 1.0f)
			{
				hornsImageOutline[i].transform.localScale = Vector3.one;

				if(hornUnlocked[i])
				{
					hornsImageOutline[i].color = Color.white;
				}
			}
		}
		hornsImageOutline[_numPressed].transform.localScale = Vector3.one *0.9f;

		if(hornUnlocked[_numPressed])
		{
			hornsImageOutline[_numPressed].color = garmsGreenBGHightlightColor;
		}

		
		itemsTitle.text = hornsList[_numPressed].ShopItemName;
		itemsDetail.text = hornsList[_numPressed].ShopItemDescription;
		
		switch(_numPressed)
		{
		// Horn 0 is saved as the choice with no effect without checking its unlock flag;
		// InitialiseSaveData marks horn 0 unlocked on a new save.
		case 0:
			horns[0].SetActive(true);
			SaveAndLoadItemsChosen.HornChosen = 0;
			hornEffectText.text = string.Empty; 
			SaveAndLoadItemsChosen.Horn_Effect(SaveAndLoadItemsChosen.HORN_EFFECT.NONE);
			break;
		case 1:
			horns[1].SetActive(true);
			hornEffectText.text = "- Buck Power: +10%";
			// For the other horns the model and effect text are always shown as a preview, but
			// HornChosen and the effect are saved only when the horn is unlocked.
			if(hornUnlocked[_numPressed])
			{
				SaveAndLoadItemsChosen.Horn_Effect(SaveAndLoadItemsChosen.HORN_EFFECT.BUCK_POWER_10);
				SaveAndLoadItemsChosen.HornChosen = 1;
			}
			break;
		case 2:
			horns[2].SetActive(true);
			hornEffectText.text = "- Buck Power: +20%";
			if(hornUnlocked[_numPressed])
			{
				SaveAndLoadItemsChosen.Horn_Effect(SaveAndLoadItemsChosen.HORN_EFFECT.BUCK_POWER_20);
				SaveAndLoadItemsChosen.HornChosen = 2;
			}
			break;
		case 3:
			horns[3].SetActive(true);
			hornEffectText.text = "- Buck Power: +30%\n- Low Buck Angle";
			if(hornUnlocked[_numPressed])
			{
				SaveAndLoadItemsChosen.Horn_Effect(SaveAndLoadItemsChosen.HORN_EFFECT.BUCK_LOW_ANGLE);
				SaveAndLoadItemsChosen.HornChosen = 3;
			}
			break;
		case 4:
			horns[4].SetActive(true);
			hornEffectText.text = "- Bucked people can stick on horn\n- Stuck people provide +1 hit protection";
			if(hornUnlocked[_numPressed])
			{
				SaveAndLoadItemsChosen.Horn_Effect(SaveAndLoadItemsChosen.HORN_EFFECT.IMPALE);
				SaveAndLoadItemsChosen.HornChosen = 4;
			}
			break;
		case 5:
			horns[5].SetActive(true);
			hornEffectText.text = "'Rise from the Ashes'\n- Get back up once you're down";
			if(hornUnlocked[_numPressed])
			{
				SaveAndLoadItemsChosen.Horn_Effect(SaveAndLoadItemsChosen.HORN_EFFECT.EXTRA_LIFE);
				SaveAndLoadItemsChosen.HornChosen = 5;
			}
			break;
		case 6:
			horns[6].SetActive(true);	
			hornEffectText.text = "- Bucked people fly in random directions";
			if(hornUnlocked[_numPressed])
			{
				SaveAndLoadItemsChosen.Horn_Effect(SaveAndLoadItemsChosen.HORN_EFFECT.BUCK_RANDOM_ANGLE);
				SaveAndLoadItemsChosen.HornChosen = 6;
			}
			break;
		case 7:
			horns[7].SetActive(true);
			hornEffectText.text = "'Honk Honk'";	
			if(hornUnlocked[_numPressed])
			{
				SaveAndLoadItemsChosen.Horn_Effect(SaveAndLoadItemsChosen.HORN_EFFECT.BIKE_HONK);
				SaveAndLoadItemsChosen.HornChosen = 7;
			}
			break;
		case 8:
			horns[8].SetActive(true);
			hornEffectText.text = "- Buck Power: +50%";
			if(hornUnlocked[_numPressed])
			{
				SaveAndLoadItemsChosen.Horn_Effect(SaveAndLoadItemsChosen.HORN_EFFECT.BUCK_POWER_50);
				SaveAndLoadItemsChosen.HornChosen = 8;
			}
			break;
		case 9:
			horns[9].SetActive(true);
			hornEffectText.text = "'Brrrrr'\n- Some bucked people get frozen";
			if(hornUnlocked[_numPressed])
			{
				SaveAndLoadItemsChosen.Horn_Effect(SaveAndLoadItemsChosen.HORN_EFFECT.ICE);
				SaveAndLoadItemsChosen.HornChosen = 9;
			}
			break;
		case 10:
			horns[10].SetActive(true);
			hornEffectText.text = "'Brzzzzap'\n- Some bucked people get a shocking suprise";
			if(hornUnlocked[_numPressed])
			{
				SaveAndLoadItemsChosen.Horn_Effect(SaveAndLoadItemsChosen.HORN_EFFECT.ELECTRIC);
				SaveAndLoadItemsChosen.HornChosen = 10;
			}
			break;
		case 11:
			horns[11].SetActive(true);	
			hornEffectText.text = "- Each bucked person gives a coin";
			if(hornUnlocked[_numPressed])
			{
				SaveAndLoadItemsChosen.Horn_Effect(SaveAndLoadItemsChosen.HORN_EFFECT.MIDAS_TOUCH);
				SaveAndLoadItemsChosen.HornChosen = 11;
			}
			break;
		default:
			break;
		}
		
		
		if(hornUnlocked[_numPressed])
		{
			hornEffectText.color = Color.white;
		}
		else
		{
			hornEffectText.color = lockedItemTextColor;
		}
		
		ButtonSoundFX._thisSoundFX.PlayShort();
		
		// A locked horn shows its price from hornsList; an owned one hides the price panel.
		if(!hornUnlocked[_numPressed])
		{
			hornCostText.text = "$"+hornsList[_numPressed].CostInCoins.ToString();
		    if(!hornCostText.transform.parent.gameObject.activeSelf)
			{
				hornCostText.transform.parent.gameObject.SetActive(true);
			}
		}
		else
		{
			hornCostText.transform.parent.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Shows only the accessory object matching the index and fills the shared item title and
	/// detail; nothing is saved.
	/// </summary>
	public void AccessorySelected(int _numPressed)
	{
		for(int i = 0 ; i < accessoryGOs.Length ; i++)
		{
			accessoryGOs[i].SetActive(i == _numPressed);
		}
		
		itemsTitle.text = accessoriesList[_numPressed].ShopItemName;
		itemsDetail.text = accessoriesList[_numPressed].ShopItemDescription;
	}
	
	
	/// <summary>
	/// Hides all vision objects, fills the shared item texts and records ItemChosen; indices 0 and
	/// 1 show vision objects, while 2 to 14 activate entries of the horns array.
	/// </summary>
	public void VisionSelected(int _numPressed)
	{
		for(int i = 0 ; i < visionGOs.Length ; i++)
		{
			visionGOs[i].SetActive(false);
		}
		
		itemsTitle.text = visionItemsList[_numPressed].ShopItemName;
		itemsDetail.text = visionItemsList[_numPressed].ShopItemDescription;
		
		switch(_numPressed)
		{
		case 0:
			visionGOs[0].SetActive(true);
			SaveAndLoadItemsChosen.ItemChosen = 0;
			
			break;
		case 1:
			visionGOs[1].SetActive(true);
			SaveAndLoadItemsChosen.ItemChosen = 1;
			break;
		case 2:
			horns[2].SetActive(true);
			SaveAndLoadItemsChosen.ItemChosen = 2;
			break;
		case 3:
			horns[3].SetActive(true);
			SaveAndLoadItemsChosen.ItemChosen = 3;
			break;
		case 4:
			horns[4].SetActive(true);
			SaveAndLoadItemsChosen.ItemChosen = 4;
			break;				
		case 5:
			horns[5].SetActive(true);
			SaveAndLoadItemsChosen.ItemChosen = 5;
			break;
		case 6:
			horns[6].SetActive(true);
			SaveAndLoadItemsChosen.ItemChosen = 6;
			break;	
		case 7:
			horns[7].SetActive(true);
			SaveAndLoadItemsChosen.ItemChosen = 7;
			break;
		case 8:
			horns[8].SetActive(true);
			SaveAndLoadItemsChosen.ItemChosen = 8;
			break;
		case 9:
			horns[9].SetActive(true);
			SaveAndLoadItemsChosen.ItemChosen = 9;
			break;
		// From index 10 upwards, the horns entry and ItemChosen are one higher than the index (10
		// becomes 11, 14 becomes 15), so horns needs at least 16 entries for these cases.
		case 10:
			horns[11].SetActive(true);
			SaveAndLoadItemsChosen.ItemChosen = 11;
			break;
		case 11:
			horns[12].SetActive(true);
			SaveAndLoadItemsChosen.ItemChosen = 12;
			break;
		case 12:
			horns[13].SetActive(true);
			SaveAndLoadItemsChosen.ItemChosen = 13;
			break;
		case 13:
			horns[14].SetActive(true);
			SaveAndLoadItemsChosen.ItemChosen = 14;
			break;
		case 14:
			horns[15].SetActive(true);
			SaveAndLoadItemsChosen.ItemChosen = 15;
			break;
		default:
			break;
		}
		
	}

	public void PowerUpsBuy(int _buttonPressed)
	{	
        // Re-reads coins so the check uses the current total, not the value cached when the shop
        // opened.
        currentCoints = GameStatsOverall._thisGameStats.SpoolReturnType;
		
		switch (_buttonPressed)
		{
		case 0:
			// The price is taken before the level is raised, so the player pays for the current
			// level; e.g. magnet level 2 with 1200 coins pays 1000, moves to level 3, and
			// PowerUpsInitialise then shows $2500 and stores a 7-second timer.
			if(currentCoints >= MagnetCost() && powerMagnetUpgrade < 5)
			{
				_thisAudioSource.PlayOneShot(kaChing);
				
				GalleryUnlockedItems._thisGalleryUnlockedItems.UpdateCoinsBoughtItem(MagnetCost());
				
				powerMagnetUpgrade++;
				PowerUpsInitialise();
				
				// Only the level is saved here; the new timer has already been stored by the cost
				// method that PowerUpsInitialise called.
				PlayerPrefs.SetInt("PowerMagnetUpdgrade",powerMagnetUpgrade);

                PlayerPrefs.Save();
			}
			else
			{
				// Reached both when coins are short and at level 5, where the cost method returns
				// 10000 and the level check fails anyway.
				ButtonSoundFX._thisSoundFX.PlayErrorSFX();
			}

			break;
		
		case 1:
			if(currentCoints >= SuperCost()&& PowerSuperUpdgrade < 5)
			{
				_thisAudioSource.PlayOneShot(kaChing);
                
                GalleryUnlockedItems._thisGalleryUnlockedItems.UpdateCoinsBoughtItem(SuperCost());

				PowerSuperUpdgrade++;
				PowerUpsInitialise();
				
				PlayerPrefs.SetInt("PowerSuperUpdgrade",PowerSuperUpdgrade);

                PlayerPrefs.Save();
            }
			else
			{
				ButtonSoundFX._thisSoundFX.PlayErrorSFX();
			}
			
			break;
		case 2:
			if(currentCoints >= MagicHayCost() && PowerMagicUpdgrade < 5)
			{
				_thisAudioSource.PlayOneShot(kaChing);
                GalleryUnlockedItems._thisGalleryUnlockedItems.UpdateCoinsBoughtItem(MagicHayCost());
                PowerMagicUpdgrade++;
				PowerUpsInitialise();
				
				PlayerPrefs.SetInt("PowerMagicUpdgrade",PowerMagicUpdgrade);

                PlayerPrefs.Save();
            }
			else
			{
				ButtonSoundFX._thisSoundFX.PlayErrorSFX();
			}
			break;

		default:
			
			break;
		}
	}
	
	/// <summary>
	/// Plays the long click sound on its own.
	/// </summary>
	public void PlayLongClick()
	{
		
		ButtonSoundFX._thisSoundFX.PlayLong();
	}
	
	/// <summary>
	/// Picks one of three save paths: with no "GarmUnlocked0" key it creates entries with only
	/// index 0 unlocked; with the key but no "ShopMenuOldSaveData" marker it converts plain
	/// PlayerPrefs values; otherwise it loads the stored flags.
	/// </summary>
	private void InitialiseSaveData()
	{
		if(!PlayerPrefs.HasKey("GarmUnlocked0"))
		{
			PlayerPrefs.SetInt("GarmUnlocked0",72);
			PlayerPrefs.SetInt("ShopMenuOldSaveData", 1);
			
			for(int i = 0 ; i < garmTextures.Length ; i++)
			{
				// A stored value of 72 marks an unlocked item and 0 a locked one; index 0 of both
				// garms and horns starts unlocked, and Add is safe here because the dictionaries
				// are still empty.
				EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("GarmUnlocked"+i.ToString(),i < 1 ? 72 : 0);
				garmUnlocked.Add(i, i < 1 ? true : false);
			}
			
			for(int i = 0 ; i < horns.Length ; i++)
			{
				EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("HornUnlocked"+i.ToString(),i < 1 ? 72 : 0);
				hornUnlocked.Add(i, i < 1 ? true : false);
			}
		}
		else if(!PlayerPrefs.HasKey("ShopMenuOldSaveData"))
		{
			PlayerPrefs.SetInt("ShopMenuOldSaveData",1);
			
			// In this branch a plain PlayerPrefs value of 1 is re-stored as 72 and anything else
			// as 0; e.g. GarmUnlocked3 = 1 becomes 72 and loads as unlocked.
			for(int i = 0 ; i < garmTextures.Length ; i++)
			{
				EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("GarmUnlocked"+i.ToString(),PlayerPrefs.GetInt ( "GarmUnlocked"+i.ToString() ) == 1 ? 72 : 0); 
			}
			
			for(int i = 0 ; i < horns.Length ; i++)
			{
				EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("HornUnlocked"+i.ToString(), PlayerPrefs.GetInt ( "HornUnlocked"+i.ToString() ) == 1 ?  72: 0); 
			}
			//LOAD
			for(int i = 0 ; i < garmTextures.Length ; i++)
			{
				// Only a fetched value exactly equal to 72 counts as unlocked; any other value,
				// including a missing entry read back as something else, loads as locked.
				garmUnlocked[i] = EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("GarmUnlocked"+i.ToString()) == 72 ? true : false;
			}
			
			for(int i = 0 ; i < horns.Length ; i++)
			{
				hornUnlocked[i] = EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("HornUnlocked"+i.ToString()) == 72 ? true : false;
			}
		}
		else
		{
			//LOAD
			for(int i = 0 ; i < garmTextures.Length ; i++)
			{
				garmUnlocked[i] = EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("GarmUnlocked"+i.ToString()) == 72 ? true : false;
			}
			
			for(int i = 0 ; i < horns.Length ; i++)
			{
				hornUnlocked[i] = EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("HornUnlocked"+i.ToString()) == 72 ? true : false;
			}
		}
		
		// The icons are tinted after the flags are complete, because both methods read every
		// dictionary entry.
		InitialiseHornsGO();
		InitialiseGarmsGO();
	}
	
	/// <summary>
	/// For each locked horn, shows its padlock and greys its inner and outer icons; hornsPadlocks
	/// and both image arrays must hold an entry for every horn index.
	/// </summary>
	void InitialiseHornsGO()
	{
		for(int i = 0 ; i < hornUnlocked.Count ; i++)
		{
			if(!hornUnlocked[i])
			{
				hornsPadlocks[i].SetActive(true);
				hornsImageInline[i].color = lockedColor;
				hornsImageOutline[i].color = lockedColor;
				
			}
		}
	}
	
	/// <summary>
	/// The flag is set before HornSelected runs so that call treats the horn as owned, saves it as
	/// the choice and makes it the fallback; the new flag is then stored as 72.
	/// </summary>
	public void UnlockHorn(int numSelected)
	{
		hornsPadlocks[numSelected].SetActive(false);
		hornsImageInline[numSelected].color = Color.white;
		hornsImageOutline[numSelected].color = Color.white;
		hornUnlocked[numSelected] =true;
		HornSelected(numSelected);
		
		EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("HornUnlocked"+numSelected.ToString(),72);
	}
	
	/// <summary>
	/// Same sequence for garms: padlock off, icons white, flag set before GarmsSelected so it is
	/// saved as the chosen garm, then the unlock stored as 72.
	/// </summary>
	public void UnlockGarm(int numSelected)
	{
		garmsPadlocks[numSelected].SetActive(false);
		GarmsImageInline[numSelected].color = Color.white;
		garmsGreenBG[numSelected].color = Color.white;
		garmUnlocked[numSelected] =true;
		GarmsSelected(numSelected);
		
		EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("GarmUnlocked"+numSelected.ToString(),72);
	}
	
	/// <summary>
	/// For each locked garm, greys its background tile and inner icon and shows its padlock;
	/// unlocked garms keep their inspector colours.
	/// </summary>
	void InitialiseGarmsGO()
	{
		for(int i = 0 ; i < garmUnlocked.Count ; i++)
		{
			if(!garmUnlocked[i])
			{
				garmsGreenBG[i].color = lockedColor;
				GarmsImageInline[i].color = lockedColor;
				garmsPadlocks[i].SetActive(true);
				
			}
		}
	}
    
}
