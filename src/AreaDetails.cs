/*
 * Holds fixed lookup tables for the game's areas, all indexed by one area number in the same
 * order: name, description, distance to unlock, bonus coins, coin spawn rate and people spawn
 * rate. The public tables are serialized fields, so values set on the component in the scene
 * replace these initializers. Each accessor reads one entry by index with no range check, so an
 * index outside a table throws IndexOutOfRangeException.
 */
using UnityEngine;

public class AreaDetails : MonoBehaviour 
{
	/// <summary>
	/// One unlock flag per area, sized to 18 to match AreaCount rather than the 20-entry tables
	/// below.
	/// </summary>
	public bool[] areaUnlocked = new bool[18];

	/// <summary>
	/// Twenty display names; entry i here lines up with entry i of every other table, and the last
	/// two entries share one name.
	/// </summary>
	private string[] areaNames = new string[]
	{
	"Baa Baa Farm",
	"Blue River Falls",
	"Spring Hills",
	"Town Market",
	"Wilderness",
	"Sunshine Beach",
	"Puma Stadium",
	"Ray's Farmland",
	"Buffalo Bridge",
	"De Mirage",
	"River Crossing",
	"Drench Town",
	"Mountain Gully",
	"Gaza Fields",
	"Ridgeway Tunnel",
	"Hollow Rock Way",
	"Mardville",
	"Queenston",
	"Soon Come",
	"Soon Come"
	};

	private string[] areaDescription = new string[]
	{
		"The local rascals love racing their go-karts through this area, disturbing all the goats",
		"National heritage site. Visitors flock here by the thousands to see the mystical Blue falls",
		"Richie and Rufus love riding fast through this area on their blue motorbike. All that bystanders see is a blue blur",
		"This bustling market sells hot spices from all over the island",
		"Be careful not to get lock out in the Wilderness",
		"This beach plays host to the fabulous 5 star sunshine yard hotel",
		"The stadium where Dwayne Thunder broke the 100m world record in the island games",
		"Ray and his nephews own this farm land area. Be careful running through his corn field",
		"It has been know for migrating buffalos to use this bridge to get from one end of the island to the other",
		"With many appartments and even a fancy appartment called 'Palace', Mirage is one of the more nicer areas to live on the island, although it does get dusty",
		"Turbulent river that has knocked many off their feet and got them soaking wet. Only a Fishermen and a Fisherwoman can cross it. Truss me!",
		"Don’t be fooled by the name, Drench town is one of the hottest places of the island",
		"This mountainous area has a huge ravine on the right hand side. Be careful not to trip",
		"Gaza Fields is well known on the island for its incredibly fertile farmland",
		"Leaky ridgeway tunnel has an infamous leak that often splashes commuters as they pass through",
		"Bored through the red-rock mountains Hollow Rock way is the main tunnel that passes through the Island",
		"A strange air of craziness hangs over this place. Perfect for a good time revenging.",
		"Capital city of the island and birthplace of dancehall, bashment and reggae.",
		"Hold tight bredrin, more is on the way",
		"Hold tight bredrin, more is on the way"
	};

	/// <summary>
	/// Ordered from lowest to highest, so the underlying values run from 0 (VERY_LOW) to 4
	/// (VERY_HIGH) and can be compared numerically.
	/// </summary>
	public enum AreaCoinsRate{
		VERY_LOW,
		LOW,
		MEDIUM,
		HIGH,
		VERY_HIGH
	};

	/// <summary>
	/// Uses the same 0 to 4 scale as AreaCoinsRate but is a separate type, so the two per-area
	/// tables cannot be assigned to each other.
	/// </summary>
	public enum AreaPeopleSpawnRate{
		VERY_LOW,
		LOW,
		MEDIUM,
		HIGH,
		VERY_HIGH
	};
	
	/// <summary>
	/// Thresholds per area in ascending order, with the first four entries at 0. Only
	/// areaUnlockDistanceToRun reads this array; for example, index 6 gives 5000.
	/// </summary>
	private int[] AreaUnlockDistanceToRun = new int[]
	{
		000, // BaaBaa
		000, // Blue
		000, // Spring
		000, // Town
		1000, // Wilderness
		2500, // Sunshine
		5000, // Puma
		10000, // Rays
		15000, // Buffalo
		25000, // De Mirage
		35000, // River
		45000, // Drench
		60000, // Mountain
		70000, // Gaza
		90000, // Ridgeway
		100000, // Hollow
		125000, // Mardville
		150000, // Queenston
		850000, // Soon Come
		1000000 // Soon Come
	};
	
	/// <summary>
	/// Bonus coin amount per area index: 0 for the first four entries, rising to 500 at index 19.
	/// </summary>
	public int[] areaUnlockBonusCoins = new int[]
	{
		000, // BaaBaa
		000, // Blue
		000, // Spring
		000, // Town
		100, // Wilderness
		100, // Sunshine
		100, // Puma
		100, // Rays
		200, // Buffalo
		200, // De Mirage
		200, // River
		200, // Drench
		300, // Mountain
		300, // Gaza
		300, // Ridgeway
		300, // Hollow
		350, // Mardville
		400, // Queenston
		450, // Soon Come
		500 // Soon Come
	};

	/// <summary>
	/// The numbers in the trailing comments are 1-based positions, so "Spring 3" is index 2.
	/// </summary>
	public AreaCoinsRate[] areaCoinsSpawnRate= new AreaCoinsRate[]
	{
		AreaCoinsRate.VERY_LOW, // BaaBaa 1
		AreaCoinsRate.LOW, // Blue
		AreaCoinsRate.VERY_LOW, // Spring 3
		AreaCoinsRate.LOW, // Town
		AreaCoinsRate.MEDIUM, // Wilderness 5
		AreaCoinsRate.LOW, // Sunshine
		AreaCoinsRate.MEDIUM, // Puma 7
		AreaCoinsRate.HIGH, // Rays
		AreaCoinsRate.LOW, // Buffalo 9
		AreaCoinsRate.HIGH, // De Mirage
		AreaCoinsRate.MEDIUM, // River 11
		AreaCoinsRate.HIGH, // Drench
		AreaCoinsRate.VERY_HIGH, // Mountain 13
		AreaCoinsRate.MEDIUM, // Gaza
		AreaCoinsRate.HIGH, // Ridgeway 15
		AreaCoinsRate.MEDIUM, // Hollow
		AreaCoinsRate.VERY_HIGH, // Mardville 17
		AreaCoinsRate.VERY_HIGH, // Queenston
		AreaCoinsRate.VERY_HIGH, // Soon Come 19
		AreaCoinsRate.VERY_HIGH // Soon Come
	};

	/// <summary>
	/// Same index order as the coin table, and the same 1-based numbering in the comments.
	/// </summary>
	public AreaPeopleSpawnRate[] areaPeopleSpawnRate= new AreaPeopleSpawnRate[]
	{
		AreaPeopleSpawnRate.VERY_LOW, // BaaBaa
		AreaPeopleSpawnRate.VERY_LOW, // Blue
		AreaPeopleSpawnRate.LOW, // Spring 3
		AreaPeopleSpawnRate.LOW, // Town
		AreaPeopleSpawnRate.LOW, // Wilderness 5
		AreaPeopleSpawnRate.MEDIUM, // Sunshine
		AreaPeopleSpawnRate.MEDIUM, // Puma
		AreaPeopleSpawnRate.LOW, // Rays
		AreaPeopleSpawnRate.HIGH, // Buffalo
		AreaPeopleSpawnRate.MEDIUM, // De Mirage
		AreaPeopleSpawnRate.HIGH, // River
		AreaPeopleSpawnRate.MEDIUM, // Drench
		AreaPeopleSpawnRate.LOW, // Mountain 13
		AreaPeopleSpawnRate.HIGH, // Gaza
		AreaPeopleSpawnRate.HIGH, // Ridgeway 15
		AreaPeopleSpawnRate.VERY_HIGH, // Hollow
		AreaPeopleSpawnRate.HIGH, // Mardville 17
		AreaPeopleSpawnRate.VERY_HIGH, // Queenston
		AreaPeopleSpawnRate.VERY_HIGH, // Soon Come 19
		AreaPeopleSpawnRate.VERY_HIGH // Soon Come
	};
	
	/// <summary>
	/// Fixed at 18, so a loop from 0 to AreaCount() - 1 covers indices 0 to 17 and never reaches
	/// the last two table entries.
	/// </summary>
	public int AreaCount()
	{
		return 18;
	}

	/// <summary>
	/// Direct array read: indices 0 to 19 are valid, and anything else throws.
	/// </summary>
	public string AreaNames(int _num)
	{
		return areaNames[_num];
	}
	
	public string AreaDescription(int _num)
	{
		return areaDescription[_num];
	}
	
	/// <summary>
	/// Forwards to areaUnlockDistanceToRun; for example, AreaUnlock(4) returns 1000.
	/// </summary>
	public int AreaUnlock(int _num)
	{
		return areaUnlockDistanceToRun(_num);
	}

	/// <summary>
	/// Differs from the private array AreaUnlockDistanceToRun only in the case of its first letter,
	/// and reads that array with no range check.
	/// </summary>
	public int areaUnlockDistanceToRun(int areaNum)
	{
		return AreaUnlockDistanceToRun[areaNum];
	}
}
