/*
 * Tags a spawned figure with its character type and gives it speed and point values.
 * InitialiseMans sets those values once in Awake from mansType, while OnEnable clears the hit
 * flags on each activation so the same object can be reused after being disabled. MansTypeGetter
 * hands out the type only on the first call per activation, whereas CharacterTypeGetter reads it
 * with no side effect.
 */
using UnityEngine;

public class TypeOfMans : MonoBehaviour {

	/// <summary>
	/// NULL is last and also serves as MansTypeGetter's "already hit" answer. Inserting values
	/// before it shifts every underlying number, which changes the meaning of any mansType already
	/// stored as a number.
	/// </summary>
	public enum TypesOfMans
	{
		SONNY_HOLIDAY,
		OL_ZAGGAI,
		DAVINA_BROWN,
		PINKY,
		BIGGA_D,
		PATRICK,
		PATRICIA,
		WINSTON_HURST,
		CHEF_DIXON,
		LLOYD_LOVELL,
		BRIAN_SANDAL,
		CROSSY_CHICKEN,
		LEQUISHA_HENRY,
		TANISHA_HENRY,
		CLINTON_BLACK,
		SHIRLEY_ALTIERI,
		MISTY_ANNE_PALMER,
		GORDON_HACKETT,
		DELROY_DESILVA,
		NEIL_GOATER,
		OFFICER_B_WOYDEM,
		SHELLY_ANNE_KINGSTON,
		OFFICER_P_A_GUNN,
		RICHIE_RYDER,
		RUFUS_BACARI,
		REGINAL_ROBINSON,
		BARRINGTON,
		DEXTER_ARMSTRONG,
		CURTIS_MILLER,
		ICENBERG,
		JEAN_PAUL,
		VIBES,
		ENERGY_MAN,
		WHITE_YARDIE,
		MARION_TAYLOR,
		VADO,
		B_BANTON,
		STEVE_STERLING,
		RYE_YOU,
		GARFIELD_DAVIS,
		MISS_HEN,
		DWAYNE_THUNDER,
		X,
		XX,
		XXX,
		XXXX,
		XXXXX,
		XXXXXX,
		NULL
	}

	/// <summary>
	/// Only InitialiseMans reads this, and only during Awake, so changing it later leaves speed and
	/// points unchanged.
	/// </summary>
	public TypesOfMans mansType;

	/// <summary>
	/// Hit flag for the current activation; OnEnable resets it to false.
	/// </summary>
	bool mansDead;

	/// <summary>
	/// Tells the mans they've been hit and identifies the mans.
	/// Returns NULL if the mans was already hit.
	/// </summary>
	public TypesOfMans MansTypeGetter()
	{
		// The first call after each enable returns mansType and sets the flag. Later calls return
		// NULL until the object is disabled and enabled again.
		if(!mansDead)
		{
			mansDead = true;
			return mansType;
		}
		else
		{
			return TypesOfMans.NULL;
		}
	}
	
	/// <summary>
	/// Has no side effect, so unlike MansTypeGetter it can be called any number of times and
	/// returns NULL only when mansType is NULL.
	/// </summary>
	public TypesOfMans CharacterTypeGetter()
	{
		return mansType;
	}

	/// <summary>
	/// Reset to false on every enable; nothing in this class sets it to true.
	/// </summary>
	public bool MansBruckedMansAlready
	{
		get; set;
	}

	/// <summary>
	/// Awake runs once per object, so speed and points are not recomputed when the object is
	/// re-enabled.
	/// </summary>
	void Awake()
	{
		InitialiseMans();
	}

	void OnEnable()
	{
		mansDead = false;

		MansBruckedMansAlready = false;
	}
	
	/// <summary>
	/// Set by InitialiseMans: 20 for every named type and 15 otherwise.
	/// </summary>
	public float MansSpeed
	{
		get; set;
	}
	public int MansWorthPoints
	{
		get; set;
	}

	/// <summary>
	/// Every named type, NULL included, gets speed 20 and 20 points. Only the X to XXXXXX values,
	/// or a number cast outside the enum, fall through to the default.
	/// </summary>
	void InitialiseMans()
	{
		switch (mansType)
		{
		case TypesOfMans.B_BANTON:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.BARRINGTON:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.BIGGA_D:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.BRIAN_SANDAL:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.CHEF_DIXON:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.CLINTON_BLACK:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.CROSSY_CHICKEN:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.CURTIS_MILLER:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.DAVINA_BROWN:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.DELROY_DESILVA:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.DEXTER_ARMSTRONG:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.DWAYNE_THUNDER:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.ENERGY_MAN:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.GARFIELD_DAVIS:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.GORDON_HACKETT:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.ICENBERG:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.JEAN_PAUL:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.LEQUISHA_HENRY:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.LLOYD_LOVELL:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.MARION_TAYLOR:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.MISS_HEN:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.MISTY_ANNE_PALMER:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.NEIL_GOATER:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.NULL:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.OFFICER_B_WOYDEM:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.OFFICER_P_A_GUNN:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.OL_ZAGGAI:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.PATRICIA:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.PATRICK:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.PINKY:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.REGINAL_ROBINSON:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.RICHIE_RYDER:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.RUFUS_BACARI:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.RYE_YOU:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.SHELLY_ANNE_KINGSTON:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.SHIRLEY_ALTIERI:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.SONNY_HOLIDAY:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.STEVE_STERLING:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.TANISHA_HENRY:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.VADO:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.VIBES:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.WHITE_YARDIE:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
		case TypesOfMans.WINSTON_HURST:
			MansSpeed = 20.0f;
			MansWorthPoints = 20;
			break;
			// Reached by the six X-named values, which get speed 15 and 5 points (05 is just 5).
			default:
			MansSpeed = 15.0f;
			MansWorthPoints = 05;
			break;
		}
	}
}
