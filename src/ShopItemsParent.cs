using UnityEngine;

public class ShopItemsParent {

	public ShopItemType shopItemType;
	public ItemEffect itemEffect;
	public ShopItemPrefab shopItemPrefab;

	public int ShopItemID{get;set;}
	public string ShopItemName{get;set;}
	public string ShopItemDescription{get;set;}
	public int CostInCoins{get;set;}
	public bool ShopItemUnlocked{get;set;}

	public enum ItemEffect {
		DOUBLE_COINS
	};

	// Which prefab should be instantiated. In effect, which 3D model is associated with this shop item
	public enum ShopItemPrefab {
		SUN_GLASSES,
		NIGHT_VISION_GOGGLES,
		RAM_HORNS,
		GOLD_HORNS,
		BIG_HORNS,
		UNICORN_HORN,
		BIKE_HORNS,
		REINDEER_HORNS,
		BUFFALO_HORN,
		SMART_PHONE,
		SMART_WATCH,
		DESIGNER_WATCH,
		HALO_HORNS
	};

    public enum ShopItemType {

		HAT,
        HORN,
        ACCESSORY,
        VISION,
        ETC_ETC
    }

}
