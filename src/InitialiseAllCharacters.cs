/*
 * Builds the game's fixed catalogue of 42 unlockable characters and marks which ones the player
 * has already unlocked. In Awake it exposes itself through a static field, then adds one entry per
 * character to a list in CharacterID order, using a subclass of CharacterParent for each unlock
 * rule (level, buck, break, run or coins). It then reads a lock-status dictionary from
 * GalleryUnlockedItems and copies each flag onto the entry at the same list position. Other code
 * reads the finished list through FetchAllCharacters, so it is only complete after this Awake has
 * run.
 */
using UnityEngine;
using System.Collections.Generic;

public class InitialiseAllCharacters : MonoBehaviour
{
	/// <summary>
	/// Unlock flags keyed by int, filled from GalleryUnlockedItems in Awake; the copy loop uses
	/// keys 0 to 41, matching the list positions of the characters.
	/// </summary>
	private Dictionary<int, bool> allCharsLockStatus;
	/// <summary>
	/// Static handle to the instance, set in Awake, so other scripts can reach the catalogue
	/// without a scene lookup; if several instances run Awake, the last one to run is the one
	/// stored.
	/// </summary>
	public static InitialiseAllCharacters _thisInitialiseAllChars;

	/// <summary>
	/// The catalogue itself, typed as the base class so every unlock rule fits in one list; an
	/// entry's position here is the key used to read its unlock flag.
	/// </summary>
	private List<CharacterParent> AllCharacters = new List<CharacterParent>();

	/// <summary>
	/// Assigns the static handle, fills the catalogue, then applies unlock flags; the flags can
	/// only be applied after every entry is added, because the loop walks the list.
	/// </summary>
	void Awake ()
	{
		// Set before anything else so the handle exists even if a later step in this method
		// throws.
		_thisInitialiseAllChars = this;

		// Entries are added with CharacterID equal to their list index (0, 1, 2, ...); the unlock
		// loop below matches by index, not by CharacterID, so inserting, removing or reordering an
		// entry shifts which flag each character receives. Any field an initialiser leaves out,
		// such as characterPrefab here, keeps the default from its class.
		AllCharacters.Add 
		(new CharacterChildLevel()
			{
				CharacterID = 0,
				unlockType = CharacterParent.UnlockType.NULL,
				LevelUnlockedAt = 5,
				CoinsToBuyNowWith = 100
			});
		// A buck entry with characterToBuck names one target character, and NumberToBuck (10 here)
		// is the count required against that target.
		AllCharacters.Add 
		(new CharacterChildBuck()
			{
				CharacterID = 1,
				characterPrefab = CharacterParent.CharacterPrefab.OL_ZAGGAI,
				unlockType = CharacterParent.UnlockType.NULL,
				characterToBuck = CharacterChildBuck.CharacterToBuck.BIGGA_D,
				NumberToBuck = 10
			});
		AllCharacters.Add 
		(new CharacterChildLevel()
			{
				CharacterID = 2,
				characterPrefab = CharacterParent.CharacterPrefab.DAVINA_BROWN,
				unlockType = CharacterParent.UnlockType.NULL,
				LevelUnlockedAt = 20
			});
		// Break entries give a NumberToBreak count; objectToBreak is set only on some entries, and
		// the others keep their class default.
		AllCharacters.Add 
		(new CharacterChildBreak()
			{
				CharacterID = 3,
				characterPrefab = CharacterParent.CharacterPrefab.PINKY,
				unlockType = CharacterParent.UnlockType.NULL,
				NumberToBreak = 50
			});
		// Run entries give DistanceToRun; TypeOfDistanceToRun is left at its class default here
		// and is set to SINGLE_RUN only on IDs 9, 35 and 41.
		AllCharacters.Add 
		(new CharacterChildRun()
			{
				CharacterID = 4,
				characterPrefab = CharacterParent.CharacterPrefab.BIGGA_D,
				unlockType = CharacterParent.UnlockType.RUN,
				DistanceToRun = 5000,
				BonusCoinsEarned = 25
			});
		AllCharacters.Add 
		(new CharacterChildBuck()
			{
				CharacterID = 5,
				characterPrefab = CharacterParent.CharacterPrefab.PATRICK_PENFOLD,
				unlockType = CharacterParent.UnlockType.BUCK,
				characterToBuck = CharacterChildBuck.CharacterToBuck.PINKY,
				NumberToBuck = 50,
				BonusCoinsEarned = 25
			});
		AllCharacters.Add 
		(new CharacterChildBreak()
			{
				CharacterID = 6,
				characterPrefab = CharacterParent.CharacterPrefab.PATRICIA_PENFOLD, 
				unlockType = CharacterParent.UnlockType.BREAK,
				NumberToBreak = 25,
				BonusCoinsEarned = 25
			});
		// This level entry, and the later level entries for IDs 11, 12, 22, 29, 30, 31 and 37,
		// omit unlockType, so it keeps whatever default CharacterChildLevel or CharacterParent
		// gives it.
		AllCharacters.Add 
		(new CharacterChildLevel()
			{
				CharacterID = 7,
				characterPrefab = CharacterParent.CharacterPrefab.W_YARDIE, 
				LevelUnlockedAt = 8,
				BonusCoinsEarned = 25
			});
		AllCharacters.Add 
		(new CharacterChildBreak()
			{
				CharacterID = 8,
				characterPrefab = CharacterParent.CharacterPrefab.CHEF_DIXON, 
				unlockType = CharacterParent.UnlockType.BREAK,
				objectToBreak = CharacterChildBreak.ObjectToBreak.FENCE_WOOD,
				NumberToBreak = 40,
				BonusCoinsEarned = 50
			});
		// SINGLE_RUN pairs with a much shorter DistanceToRun (1500) than the other run entries
		// (5000 to 100000), which leave the distance type at its default.
		AllCharacters.Add 
		(new CharacterChildRun()
			{
				CharacterID = 9,
				characterPrefab = CharacterParent.CharacterPrefab.LLOYD_LOVELL, 
				unlockType = CharacterParent.UnlockType.RUN,
				DistanceToRun = 1500,
				TypeOfDistanceToRun = CharacterChildRun.DistanceToRunType.SINGLE_RUN,
				BonusCoinsEarned = 350
			});
		AllCharacters.Add 
		(new CharacterChildBuck()
			{
				CharacterID = 10,
				characterPrefab = CharacterParent.CharacterPrefab.BRIAN_SANDAL, 
				unlockType = CharacterParent.UnlockType.BUCK,
				NumberToBuck = 150,
				BonusCoinsEarned = 50
			});
		AllCharacters.Add 
		(new CharacterChildLevel()
			{
				CharacterID = 11,
				characterPrefab = CharacterParent.CharacterPrefab.CROSSY_CHICKEN, 
				LevelUnlockedAt = 128,
				BonusCoinsEarned = 50
			});
		AllCharacters.Add 
		(new CharacterChildLevel()
			{
				CharacterID = 12,
				characterPrefab = CharacterParent.CharacterPrefab.OFFICER_B_WOYDEM, 
				LevelUnlockedAt = 13,
				BonusCoinsEarned = 50
			});
		AllCharacters.Add 
		(new CharacterChildBreak()
			{
				CharacterID = 13,
				characterPrefab = CharacterParent.CharacterPrefab.TANISHA_HENRY, 
				unlockType = CharacterParent.UnlockType.BREAK,
				objectToBreak = CharacterChildBreak.ObjectToBreak.FENCE_WOOD,
				NumberToBreak = 100,
				BonusCoinsEarned = 50
			});
		AllCharacters.Add 
		(new CharacterChildBreak()
			{
				CharacterID = 14,
				characterPrefab = CharacterParent.CharacterPrefab.VADO, 
				unlockType = CharacterParent.UnlockType.BREAK,
				NumberToBreak = 500,
				BonusCoinsEarned = 50
			});
		// BUCK_ALL entries set no characterToBuck; their NumberToBuck values (5000, 7500, 10000,
		// and 50 for ID 39) are set far apart from the single-target buck counts.
		AllCharacters.Add 
		(new CharacterChildBuck()
			{
				CharacterID = 15,
				characterPrefab = CharacterParent.CharacterPrefab.SHIRLEY_ALTIERI, 
				unlockType = CharacterParent.UnlockType.BUCK_ALL,
				NumberToBuck = 5000,
				BonusCoinsEarned = 100
			});
		AllCharacters.Add 
		(new CharacterChildBreak()
			{
				CharacterID = 16,
				characterPrefab = CharacterParent.CharacterPrefab.MITSY_ANNE_PALMER, 
				unlockType = CharacterParent.UnlockType.BREAK,
				NumberToBreak = 150,
				BonusCoinsEarned = 100
			});
		AllCharacters.Add 
		(new CharacterChildBreak()
			{
				CharacterID = 17,
				characterPrefab = CharacterParent.CharacterPrefab.VIBES, 
				unlockType = CharacterParent.UnlockType.BREAK,
				objectToBreak = CharacterChildBreak.ObjectToBreak.FENCE_WOOD,
				NumberToBreak = 400,
				BonusCoinsEarned = 100
			});
		AllCharacters.Add 
		(new CharacterChildBreak()
			{
				CharacterID = 18,
				characterPrefab = CharacterParent.CharacterPrefab.DELROY_D_SILVA, 
				unlockType = CharacterParent.UnlockType.BREAK,
				objectToBreak = CharacterChildBreak.ObjectToBreak.FENCE_WOOD,
				NumberToBreak = 190,
				BonusCoinsEarned = 100
			});
		AllCharacters.Add 
		(new CharacterChildRun()
			{
				CharacterID = 19,
				characterPrefab = CharacterParent.CharacterPrefab.NEIL_GOATER, 
				unlockType = CharacterParent.UnlockType.RUN,
				DistanceToRun = 25000,
				BonusCoinsEarned = 100
			});
		// Coins entries carry CoinsToPurchase, here 500, rising to 750 and 1250 for IDs 25 and 36;
		// BonusCoinsEarned is 0 here and for ID 25, but 250 for ID 36.
		AllCharacters.Add 
		(new CharacterChildCoins()
			{
				CharacterID = 20,
				characterPrefab = CharacterParent.CharacterPrefab.LEQUISHA_HENRY, 
				unlockType = CharacterParent.UnlockType.COINS,
				CoinsToPurchase = 500,
				BonusCoinsEarned = 0
			});
		AllCharacters.Add 
		(new CharacterChildBreak()
			{
				CharacterID = 21,
				characterPrefab = CharacterParent.CharacterPrefab.SHELLY_ANNE_KINGSTON, 
				unlockType = CharacterParent.UnlockType.BREAK,
				NumberToBreak = 280,
				BonusCoinsEarned = 100
			});
		AllCharacters.Add 
		(new CharacterChildLevel()
			{
				CharacterID = 22,
				characterPrefab = CharacterParent.CharacterPrefab.OFFICER_P_A_GUNN, 
				LevelUnlockedAt = 23,
				BonusCoinsEarned = 150
			});
		AllCharacters.Add 
		(new CharacterChildBreak()
			{
				CharacterID = 23,
				characterPrefab = CharacterParent.CharacterPrefab.RICHIE_RYDER, 
				unlockType = CharacterParent.UnlockType.BREAK,
				objectToBreak = CharacterChildBreak.ObjectToBreak.FENCE_WOOD,
				NumberToBreak = 250,
				BonusCoinsEarned = 150
			});
		AllCharacters.Add 
		(new CharacterChildBuck()
			{
				CharacterID = 24,
				characterPrefab = CharacterParent.CharacterPrefab.RUFUS_BACARI, 
				unlockType = CharacterParent.UnlockType.BUCK,
				characterToBuck = CharacterChildBuck.CharacterToBuck.WINSTON_HURST,
				NumberToBuck = 150,
				BonusCoinsEarned = 150
			});
		AllCharacters.Add 
		(new CharacterChildCoins()
			{
				CharacterID = 25,
				characterPrefab = CharacterParent.CharacterPrefab.REGINALD_ROBINSON, 
				unlockType = CharacterParent.UnlockType.COINS,
				CoinsToPurchase = 750,
				BonusCoinsEarned = 0
			});
		AllCharacters.Add 
		(new CharacterChildBuck()
			{
				CharacterID = 26,
				characterPrefab = CharacterParent.CharacterPrefab.BOBBY_BARRINGTON, 
				unlockType = CharacterParent.UnlockType.BUCK_ALL,
				NumberToBuck = 7500,
				BonusCoinsEarned = 150
			});
		AllCharacters.Add 
		(new CharacterChildBuck()
			{
				CharacterID = 27,
				characterPrefab = CharacterParent.CharacterPrefab.DEXTER_ARMSTRONG, 
				unlockType = CharacterParent.UnlockType.BUCK,
				characterToBuck = CharacterChildBuck.CharacterToBuck.MITSY_ANNE_PALMER,
				NumberToBuck = 200,
				BonusCoinsEarned = 150
			});
		AllCharacters.Add 
		(new CharacterChildBreak()
			{
				CharacterID = 28,
				characterPrefab = CharacterParent.CharacterPrefab.CURTIS_MILLER, 
				unlockType = CharacterParent.UnlockType.BREAK,
				NumberToBreak = 360,
				BonusCoinsEarned = 200
			});
		AllCharacters.Add 
		(new CharacterChildLevel()
			{
				CharacterID = 29,
				characterPrefab = CharacterParent.CharacterPrefab.ICEBERG, 
				LevelUnlockedAt = 25,
				BonusCoinsEarned = 0
			});
		AllCharacters.Add 
		(new CharacterChildLevel()
			{
				CharacterID = 30,
				characterPrefab = CharacterParent.CharacterPrefab.JEAN_PAUL, 
				LevelUnlockedAt = 31,
				BonusCoinsEarned = 200
			});
		AllCharacters.Add 
		(new CharacterChildLevel()
			{
				CharacterID = 31,
				characterPrefab = CharacterParent.CharacterPrefab.GORDAN_HACKETT, 
				LevelUnlockedAt = 35,
				BonusCoinsEarned = 200
			});
		AllCharacters.Add 
		(new CharacterChildRun()
			{
				CharacterID = 32,
				characterPrefab = CharacterParent.CharacterPrefab.ENERGY_MAN, 
				unlockType = CharacterParent.UnlockType.RUN,
				DistanceToRun = 50000,
				BonusCoinsEarned = 200
			});
		AllCharacters.Add 
		(new CharacterChildBuck()
			{
				CharacterID = 33,
				characterPrefab = CharacterParent.CharacterPrefab.WINSTON_HURST, 
				unlockType = CharacterParent.UnlockType.BUCK,
				characterToBuck = CharacterChildBuck.CharacterToBuck.LEQUISHA_HENRY,
				NumberToBuck = 300,
				BonusCoinsEarned = 200
			});
		AllCharacters.Add 
		(new CharacterChildBuck()
			{
				CharacterID = 34,
				characterPrefab = CharacterParent.CharacterPrefab.MARION_TAYLOR, 
				unlockType = CharacterParent.UnlockType.BUCK_ALL,
				NumberToBuck = 10000,
				BonusCoinsEarned = 250
			});
		AllCharacters.Add 
		(new CharacterChildRun()
			{
				CharacterID = 35,
				characterPrefab = CharacterParent.CharacterPrefab.CLINTON_BLACK, 
				unlockType = CharacterParent.UnlockType.RUN,
				DistanceToRun = 750,
				TypeOfDistanceToRun = CharacterChildRun.DistanceToRunType.SINGLE_RUN,
				BonusCoinsEarned = 150
			});
		AllCharacters.Add 
		(new CharacterChildCoins()
			{
				CharacterID = 36,
				characterPrefab = CharacterParent.CharacterPrefab.B_BATON, 
				unlockType = CharacterParent.UnlockType.COINS,
				CoinsToPurchase = 1250,
				BonusCoinsEarned = 250
			});
		AllCharacters.Add 
		(new CharacterChildLevel()
			{
				CharacterID = 37,
				characterPrefab = CharacterParent.CharacterPrefab.STEVE_STERLING, 
				LevelUnlockedAt = 28,
				BonusCoinsEarned = 300
			});
		AllCharacters.Add 
		(new CharacterChildRun()
			{
				CharacterID = 38,
				characterPrefab = CharacterParent.CharacterPrefab.RIYU, 
				unlockType = CharacterParent.UnlockType.RUN,
				DistanceToRun = 100000,
				BonusCoinsEarned = 300
			});
		AllCharacters.Add 
		(new CharacterChildBuck()
			{
				CharacterID = 39,
				characterPrefab = CharacterParent.CharacterPrefab.GARFIELD_DAVIS, 
				unlockType = CharacterParent.UnlockType.BUCK_ALL,
				NumberToBuck = 50,
				BonusCoinsEarned = 300
			});
		AllCharacters.Add 
		(new CharacterChildBuck()
			{
				CharacterID = 40,
				characterPrefab = CharacterParent.CharacterPrefab.MISS_HEN, 
				unlockType = CharacterParent.UnlockType.BUCK,
				characterToBuck = CharacterChildBuck.CharacterToBuck.CROSSY_CHICKEN,
				NumberToBuck = 400,
				BonusCoinsEarned = 300
			});
		AllCharacters.Add 
		(new CharacterChildRun()
			{
				CharacterID = 41,
				characterPrefab = CharacterParent.CharacterPrefab.D_WAYNE_THUNDER, 
				unlockType = CharacterParent.UnlockType.RUN,
				DistanceToRun = 1000,
				TypeOfDistanceToRun = CharacterChildRun.DistanceToRunType.SINGLE_RUN,
				BonusCoinsEarned = 300
			});

		// GalleryUnlockedItems._thisGalleryUnlockedItems must already be assigned when this line
		// runs, or the call throws a NullReferenceException; Unity does not fix the Awake order
		// between different objects unless script execution order is configured.
		allCharsLockStatus = GalleryUnlockedItems._thisGalleryUnlockedItems.FetchListOfUnlockedCharacters ();
		// Walks the list by position, so it always covers exactly the entries added above, 42 of
		// them with indices 0 to 41.
		for (int i = 0; i < AllCharacters.Count; i++) 
		{
			// Indexing a Dictionary with a missing key throws KeyNotFoundException, so the
			// returned dictionary needs an entry for every index from 0 to 41; any extra keys are
			// ignored. For example, when i is 4, the entry with CharacterID 4 receives
			// allCharsLockStatus[4].
			AllCharacters [i].CharacterUnlocked = allCharsLockStatus [i];
		}
	}

	/// <summary>
	/// Returns the same list object that this class fills, not a copy, so adding, removing or
	/// editing entries through the result changes the catalogue for every other caller as well;
	/// before Awake has run, the list is still empty.
	/// </summary>
	public List<CharacterParent> FetchAllCharacters ()
	{
		return AllCharacters;
	}
}
