/*
 * Base record for one playable character's unlock state: which character prefab it is, how it is
 * unlocked, and the description and fill shown for progress on a stats screen. Subclasses add the
 * single figure each unlock type needs, such as a level, a coin price, a break count or a run
 * distance. It is a plain class rather than a component, so instances are created with new and not
 * attached to GameObjects.
 */
using UnityEngine;

public class CharacterParent{
	public enum UnlockType{
		LEVEL,
		COINS,
		BUCK,
		BREAK,
		BUCK_ALL,
		RUN,
		/// <summary>
		/// NULL is an ordinary enum member here, not a null reference.
		/// </summary>
		NULL
	}

	public UnlockType unlockType;
	
	public enum CharacterPrefab{
		SONNY_HOLIDAY,
		OL_ZAGGAI,
		DAVINA_BROWN,
		PINKY,
		BIGGA_D,
		PATRICK_PENFOLD,
		PATRICIA_PENFOLD,
		WINSTON_HURST,
		CHEF_DIXON,
		LLOYD_LOVELL,
		BRIAN_SANDAL,
		CROSSY_CHICKEN,
		LEQUISHA_HENRY,
		TANISHA_HENRY,
		CLINTON_BLACK,
		SHIRLEY_ALTIERI,
		MITSY_ANNE_PALMER,
		GORDAN_HACKETT,
		DELROY_D_SILVA,
		NEIL_GOATER,
		OFFICER_B_WOYDEM,
		SHELLY_ANNE_KINGSTON,
		OFFICER_P_A_GUNN,
		RICHIE_RYDER,
		RUFUS_BACARI,
		REGINALD_ROBINSON,
		BOBBY_BARRINGTON,
		DEXTER_ARMSTRONG,
		CURTIS_MILLER,
		ICEBERG,
		JEAN_PAUL,
		VIBES,
		ENERGY_MAN,
		W_YARDIE,
		MARION_TAYLOR,
		VADO,
		B_BATON,
		STEVE_STERLING,
		RIYU,
		GARFIELD_DAVIS,
		MISS_HEN,
		D_WAYNE_THUNDER
	}
	
	public CharacterPrefab characterPrefab;

	public string statsScreenUnlockDescription;
	public float statsScreenUnlockProgressFillAmount;

	public int CharacterID{get;set;}
	public int BonusCoinsEarned{get;set;}
	public int CoinsToBuyNowWith{get;set;}
	public int NumberOfVideosToWatch{get;set;}
	public bool CharacterUnlocked{get;set;}

	public int numberOfTimesBucked;

	void Start () {
	}

	void Awake () {
	}
}
