/*
 * Builds the shop catalogue of horns, vision items and accessories as ShopItemsParent entries,
 * kept in three separate lists with one Fetch method each. Awake records this instance in the
 * static field and fills all three lists, and the constructor runs Awake so the lists are ready on
 * construction. The list an entry is added to decides which Fetch method returns it; the
 * shopItemType set on each entry plays no part here. Every entry starts with ShopItemUnlocked
 * false, and costs run from 0 to 8000 coins.
 */
using UnityEngine;
using System.Collections.Generic;

public class InitialiseShopItems : MonoBehaviour {

	Dictionary<int, bool> allShopItemsUnlockStatus;
	/// <summary>
	/// Static handle set by Awake; each instance that runs Awake replaces the previous one.
	/// </summary>
	static public InitialiseShopItems _thisInitialiseShopItems;

	/// <summary>
	/// Horn entries in the order Awake adds them, thirteen in all.
	/// </summary>
	List<ShopItemsParent> AllHorns = new List<ShopItemsParent>();
	/// <summary>
	/// Vision entries: Night Vision Goggles comes first and Sun Glasses second, because the Sun
	/// Glasses entry is appended only after the accessories have been added.
	/// </summary>
	List<ShopItemsParent> AllVision = new List<ShopItemsParent>();
	/// <summary>
	/// Accessory entries in this order: Smart Phone, Apple Watch, Gold Watch.
	/// </summary>
	List<ShopItemsParent> AllAccessories = new List<ShopItemsParent>();

	public InitialiseShopItems () {

		// Runs the same setup as Awake, so the three lists are filled at construction time.
		Awake();
	}

	/// <summary>
	/// Creates every entry with ShopItemUnlocked false. No entry sets itemEffect, so each one keeps
	/// that enum's default, DOUBLE_COINS, which is the first ItemEffect member.
	/// </summary>
	public void Awake () {

		_thisInitialiseShopItems = this;

		// Petite Horns ***************************************************************
		AllHorns.Add (new ShopItemsParent { ShopItemID = 13, shopItemType = ShopItemsParent.ShopItemType.HORN, shopItemPrefab = ShopItemsParent.ShopItemPrefab.BIG_HORNS, CostInCoins = 0, ShopItemUnlocked = false, ShopItemName = "Petite Horns",
			ShopItemDescription = "Goat feels insecure with these small horns on display"});
		// Average Horns ***************************************************************
		AllHorns.Add (new ShopItemsParent { ShopItemID = 14, shopItemType = ShopItemsParent.ShopItemType.HORN, shopItemPrefab = ShopItemsParent.ShopItemPrefab.BUFFALO_HORN, CostInCoins = 150, ShopItemUnlocked = false, ShopItemName = "Average Horns",
			ShopItemDescription = "These horns let goat feel normal among his friends"});
		// Big Horns ***************************************************************
		AllHorns.Add (new ShopItemsParent { ShopItemID = 15, shopItemType = ShopItemsParent.ShopItemType.HORN, shopItemPrefab = ShopItemsParent.ShopItemPrefab.BUFFALO_HORN, CostInCoins = 250, ShopItemUnlocked = false, ShopItemName = "Big Horns",
			ShopItemDescription = "These big boys allow you to knock your foes further increasing your chance of a combo"});
		// Ram Horns ***************************************************************
		AllHorns.Add (new ShopItemsParent { ShopItemID = 1, shopItemType = ShopItemsParent.ShopItemType.HORN, shopItemPrefab = ShopItemsParent.ShopItemPrefab.RAM_HORNS, CostInCoins = 750, ShopItemUnlocked = false, ShopItemName = "Ram Horns",
			ShopItemDescription = "These powerful horns pack a real punch"});
		// Unique-Horn ***************************************************************
		AllHorns.Add (new ShopItemsParent { ShopItemID = 5, shopItemType = ShopItemsParent.ShopItemType.HORN, shopItemPrefab = ShopItemsParent.ShopItemPrefab.UNICORN_HORN, CostInCoins = 7500, ShopItemUnlocked = false, ShopItemName = "Unique-Horn",
			ShopItemDescription = "Goat feels real fancy sporting the unique-horn"});
		// Angel Horns ***************************************************************
		AllHorns.Add (new ShopItemsParent { ShopItemID = 4, shopItemType = ShopItemsParent.ShopItemType.HORN, shopItemPrefab = ShopItemsParent.ShopItemPrefab.HALO_HORNS, CostInCoins = 8000, ShopItemUnlocked = false, ShopItemName = "Angel Horns",
			ShopItemDescription = "Sinner or Saint, this halo gives you a second chance"});
		// Reindeer Horns ***************************************************************
		AllHorns.Add (new ShopItemsParent { ShopItemID = 7, shopItemType = ShopItemsParent.ShopItemType.HORN, shopItemPrefab = ShopItemsParent.ShopItemPrefab.REINDEER_HORNS, CostInCoins = 1000, ShopItemUnlocked = false, ShopItemName = "Reindeer Horns",
			ShopItemDescription = "These awkward horns pack a real punch, but in a random direction each time"});
		// Bike Horns ***************************************************************
		AllHorns.Add (new ShopItemsParent { ShopItemID = 6, shopItemType = ShopItemsParent.ShopItemType.HORN, shopItemPrefab = ShopItemsParent.ShopItemPrefab.BIKE_HORNS, CostInCoins = 350, ShopItemUnlocked = false, ShopItemName = "Bike Horns",
			ShopItemDescription = "Because why not!"});
		// Buffalo Horns ***************************************************************
		AllHorns.Add (new ShopItemsParent { ShopItemID = 8, shopItemType = ShopItemsParent.ShopItemType.HORN, shopItemPrefab = ShopItemsParent.ShopItemPrefab.BUFFALO_HORN, CostInCoins = 2250, ShopItemUnlocked = false, ShopItemName = "Buffalo Horns",
			ShopItemDescription = "Buffalo soldier, but not quite a dreadlock rasta"});
		// Freeze Horns ***************************************************************
		AllHorns.Add (new ShopItemsParent { ShopItemID = 16, shopItemType = ShopItemsParent.ShopItemType.HORN, shopItemPrefab = ShopItemsParent.ShopItemPrefab.BUFFALO_HORN, CostInCoins = 3500, ShopItemUnlocked = false, ShopItemName = "Freeze Horns",
			ShopItemDescription = "Some call this the 'Mr. Freeze', but then they get bucked for it. Bucking people with this freezes them."});
		// Electric Horns ***************************************************************
		AllHorns.Add (new ShopItemsParent { ShopItemID = 16, shopItemType = ShopItemsParent.ShopItemType.HORN, shopItemPrefab = ShopItemsParent.ShopItemPrefab.BUFFALO_HORN, CostInCoins = 2500, ShopItemUnlocked = false, ShopItemName = "Electric Horns",
			ShopItemDescription = "A jolt of super-fun* passes through people when they get bucked. *Shocking-Current-of-Electricity"});
		// Gold Horns ***************************************************************
		AllHorns.Add (new ShopItemsParent { ShopItemID = 2, shopItemType = ShopItemsParent.ShopItemType.HORN, shopItemPrefab = ShopItemsParent.ShopItemPrefab.GOLD_HORNS, CostInCoins = 5000, ShopItemUnlocked = false, ShopItemName = "Gold Horns",
			ShopItemDescription = "These golden horns give you the midas touch. Gives you a coin everytime you buck someone"});
		// Big Horns ***************************************************************
		AllHorns.Add (new ShopItemsParent { ShopItemID = 3, shopItemType = ShopItemsParent.ShopItemType.ETC_ETC, shopItemPrefab = ShopItemsParent.ShopItemPrefab.BIG_HORNS, CostInCoins = 1500, ShopItemUnlocked = false, ShopItemName = "Big Horns",
			ShopItemDescription = "These big boys allow you to kniock your foes further increasing your chance of a combo"});

		// Night Vision ***************************************************************
		AllVision.Add (new ShopItemsParent { ShopItemID = 9, shopItemType = ShopItemsParent.ShopItemType.VISION, shopItemPrefab = ShopItemsParent.ShopItemPrefab.NIGHT_VISION_GOGGLES, CostInCoins = 750, ShopItemUnlocked = false, ShopItemName = "Night Vision Goggles",
			ShopItemDescription = "Use this special goggles to see as clear as day in the dark... Perfect for night mode"});

		// Smart Phone ***************************************************************
		AllAccessories.Add (new ShopItemsParent { ShopItemID = 10, shopItemType = ShopItemsParent.ShopItemType.ACCESSORY, shopItemPrefab = ShopItemsParent.ShopItemPrefab.SMART_PHONE, CostInCoins = 500, ShopItemUnlocked = false, ShopItemName = "Smart Phone",
			ShopItemDescription = "A mobile phone the perfect modern day accessory"});
		// Apple Watch ***************************************************************
		AllAccessories.Add (new ShopItemsParent { ShopItemID = 11, shopItemType = ShopItemsParent.ShopItemType.ACCESSORY, shopItemPrefab = ShopItemsParent.ShopItemPrefab.SMART_WATCH, CostInCoins = 1500, ShopItemUnlocked = false, ShopItemName = "Apple Watch",
			ShopItemDescription = ""});
		// Gold Watch ***************************************************************
		AllAccessories.Add (new ShopItemsParent { ShopItemID = 12, shopItemType = ShopItemsParent.ShopItemType.ACCESSORY, shopItemPrefab = ShopItemsParent.ShopItemPrefab.DESIGNER_WATCH, CostInCoins = 500, ShopItemUnlocked = false, ShopItemName = "Gold Watch",
			ShopItemDescription = ""});

		// Cool Shades ***************************************************************
		AllVision.Add (new ShopItemsParent { ShopItemID = 0, shopItemType = ShopItemsParent.ShopItemType.VISION, CostInCoins = 550, ShopItemUnlocked = false, ShopItemName = "Sun Glasses",
			ShopItemDescription = "Make sure you look goood while you run through town"});

	}

	/// <summary>
	/// Returns the horn list itself, not a copy. An entry is here only because Awake added it to
	/// AllHorns: the last Big Horns entry has shopItemType ETC_ETC and is still returned.
	/// ShopItemID 16 is used by both Freeze Horns and Electric Horns, so that ID alone does not
	/// single out one horn.
	/// </summary>
	public List<ShopItemsParent> FetchHorns () {
		return AllHorns;
	}

	/// <summary>
	/// Returns the vision list itself. The Sun Glasses entry sets no shopItemPrefab, so it carries
	/// the enum default SUN_GLASSES, the first ShopItemPrefab member.
	/// </summary>
	public List<ShopItemsParent> FetchVision () {
		return AllVision;
	}

	/// <summary>
	/// Returns the accessory list itself. Both watch entries carry an empty description.
	/// </summary>
	public List<ShopItemsParent> FetchAccessory () {
		return AllAccessories;
	}
}
