/*
 * Builds the fixed catalogue of playable goat characters and hands it out as one list. Each entry
 * is a GarmsParent with an ID, a prefab choice, a coin cost, an unlock flag, a name and a
 * description. Awake records this instance in the static field and then fills the list, and
 * FetchAllGarms returns that same list. The constructor also runs Awake, so the catalogue is ready
 * as soon as an instance is constructed. Entries stay in the order they are added here, which is
 * not GarmID order.
 */
using UnityEngine;
using System.Collections.Generic;

public class InitialiseGarms : MonoBehaviour {

	Dictionary<int, bool> allGarmsUnlockStatus;
	/// <summary>
	/// Static handle set by Awake; each instance that runs Awake replaces the one stored before it.
	/// </summary>
	static public InitialiseGarms _thisInitialiseGarms;
	/// <summary>
	/// The catalogue in insertion order. Only Awake adds to it, and FetchAllGarms hands out this
	/// same list object rather than a copy, so any change a caller makes is seen by every other
	/// caller.
	/// </summary>
	List<GarmsParent> AllGarms = new List<GarmsParent>();

	// Constructor
	public InitialiseGarms () {

		// Runs the same setup as Awake, so AllGarms is filled at construction time.
		Awake();
	}

	/// <summary>
	/// Adds one GarmsParent per character, and every entry has GarmUnlocked set to true. Costs run
	/// from 100 coins for the first entry up to 10000 for the costliest.
	/// </summary>
	public void Awake () {

		// Stored before any entry is added, so the static field already points at this instance
		// while its list is being built.
		_thisInitialiseGarms = this;

		// Standard Goat ****************************************************************
		AllGarms.Add (new GarmsParent { GarmID = 0, garmPrefab = GarmsParent.GarmPrefab.REGULAR_BLACK, CostInCoins = 100, GarmUnlocked = true, GarmName = "Sylvannus",
			GarmDescription = "The road for Billy's redemtion begins with Sylvannus"});
		// Focus Goat ****************************************************************
		AllGarms.Add (new GarmsParent { GarmID = 2, garmPrefab = GarmsParent.GarmPrefab.REGULAR_BROWN, CostInCoins = 250, GarmUnlocked = true, GarmName = "Gary",
			GarmDescription = "G'day mate. Gary loves a party and doesn't take kindly to the islanders. Gary does what Gary wants"});
		// Speed Goat ****************************************************************
		AllGarms.Add (new GarmsParent { GarmID = 1, garmPrefab = GarmsParent.GarmPrefab.REGULAR_BROWN_WHITE, CostInCoins = 400, GarmUnlocked = true, GarmName = "Zeus",
			GarmDescription = "When Billy's not in town, Zeus can usually be found hanging around his friend Zarien"});
		// Army Goat ****************************************************************
		AllGarms.Add (new GarmsParent { GarmID = 10, garmPrefab = GarmsParent.GarmPrefab.ARMY_GOAT, CostInCoins = 4500, GarmUnlocked = true, GarmName = "Army Goat",
			GarmDescription = "Army Goat... well at least you look the part"});
		// Rasta Goat ****************************************************************
		AllGarms.Add (new GarmsParent { GarmID = 8, garmPrefab = GarmsParent.GarmPrefab.RASTA_GOAT, CostInCoins = 3000, GarmUnlocked = true, GarmName = "Rasta Goat",
			GarmDescription = "Chill man Rasta Goat takes the game at his own pace"});
		// Bat Goat ****************************************************************
		AllGarms.Add (new GarmsParent { GarmID = 7, CostInCoins = 2500, GarmUnlocked = true, GarmName = "Bat Goat",
			GarmDescription = "The Goat dons this suit because he secretly thinks he's fighting crime"});
		// Police Goat ****************************************************************
		AllGarms.Add (new GarmsParent { GarmID = 11, garmPrefab = GarmsParent.GarmPrefab.POLICE_GOAT, CostInCoins = 1250, GarmUnlocked = true, GarmName = "Police Goat",
			GarmDescription = "Since he was a kid, police goat dreamt of being an officer of the law. When he was rejected, he acquired a police uniform and likes to role-play as an officer"});
		// Super Goat ****************************************************************
		AllGarms.Add (new GarmsParent { GarmID = 5, garmPrefab = GarmsParent.GarmPrefab.SUPER_GOAT, CostInCoins = 3250, GarmUnlocked = true, GarmName = "Super Goat",
			GarmDescription = "Goat just wanted an excuse to wear his underwear in public"});
		// Bill Zarien ****************************************************************
		AllGarms.Add (new GarmsParent { GarmID = 12, garmPrefab = GarmsParent.GarmPrefab.RAINBOW, CostInCoins = 4000, GarmUnlocked = true, GarmName = "Bill Zarien",
			GarmDescription = "Zarian is a doe's man. The attraction of females extends beyond his genus"});
		// Spider Goat ****************************************************************
		AllGarms.Add (new GarmsParent { GarmID = 6, garmPrefab = GarmsParent.GarmPrefab.SPIDER_GOAT, CostInCoins = 2750, GarmUnlocked = true, GarmName = "Spider Goat",
			GarmDescription = "For some strange reason Spider Goat's web has a magnetic attraction to coins"});
		// Track Goat ****************************************************************
		AllGarms.Add (new GarmsParent { GarmID = 12, garmPrefab = GarmsParent.GarmPrefab.RAINBOW, CostInCoins = 500, GarmUnlocked = true, GarmName = "Track",
			GarmDescription = "This goat loves to keep fit. You can usually find him running laps around the local herb field"});
		// Iron Goat ****************************************************************
		AllGarms.Add (new GarmsParent { GarmID = 4, garmPrefab = GarmsParent.GarmPrefab.IRON_GOAT, CostInCoins = 9500, GarmUnlocked = true, GarmName = "Iron Goat",
			GarmDescription = "Iron goat feels like a superhero goat with his home-made iron suit on. His father helped him make this costume, it's mostly painted cardboard"});
		// Steven Gates ****************************************************************
		AllGarms.Add (new GarmsParent { GarmID = 12, garmPrefab = GarmsParent.GarmPrefab.RAINBOW, CostInCoins = 750, GarmUnlocked = true, GarmName = "Steven Gates",
			GarmDescription = "Steve loves to keep up with technology. He's proud of his new intelligent watch. Never leaves the pen without his phone on his hips, and his watch on his leg"});
		// GFL Goat  ****************************************************************
		AllGarms.Add (new GarmsParent { GarmID = 9, garmPrefab = GarmsParent.GarmPrefab.AMERICAN_FOOTBALL_GOAT, CostInCoins = 10000, GarmUnlocked = true, GarmName = "GFL Goat",
			GarmDescription = "It's draft day in the Goat Football League so get your game face on!"});
		// Golden Fleece ****************************************************************
		AllGarms.Add (new GarmsParent { GarmID = 3, garmPrefab = GarmsParent.GarmPrefab.GOLDEN_FLEECE, CostInCoins = 5000, GarmUnlocked = true, GarmName = "Golden Fleece",
			GarmDescription = "Goat found this mystical golden fleece hanging off a herb bush. All his friends are jealous of his sparkly fleece"});
		// Devil Goat ****************************************************************
		AllGarms.Add (new GarmsParent { GarmID = 10, garmPrefab = GarmsParent.GarmPrefab.POLICE_GOAT, CostInCoins = 666, GarmUnlocked = true, GarmName = "Devil Goat",
			GarmDescription = "This goat turned into pure evil when he found out Billy was made into a curry. He's out to take revenge on everyone!"});
		// Secret Agent ****************************************************************
		AllGarms.Add (new GarmsParent { GarmID = 12, garmPrefab = GarmsParent.GarmPrefab.RAINBOW, CostInCoins = 7500, GarmUnlocked = true, GarmName = "Secret Agent",
			GarmDescription = "Self-proclaimed Secret Agent Goat bought all of his gadgets online. His friends aren't sure if his hobby has gone too far"});
	}

	/// <summary>
	/// Returns the live list, so position follows the insertion order above: index 0 has GarmID 0,
	/// index 1 has GarmID 2 and index 2 has GarmID 1. GarmID values also repeat, with 12 on four
	/// entries and 10 on two, so within those groups only the list index tells entries apart. The
	/// Bat Goat entry sets no garmPrefab and keeps that enum's default value.
	/// </summary>
	public List<GarmsParent> FetchAllGarms () {
		return AllGarms;
	}
}
