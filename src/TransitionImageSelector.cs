/*
 * Shows a randomly chosen sprite from Resources on an Image each time the object is enabled, and
 * unloads it when the object is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class TransitionImageSelector : MonoBehaviour {

	public Image goToLoadSpriteOnto;
	
	private string[] adNames = new string[24]{"Ads/Armstrong","Ads/BiggaTings","Ads/ChefGoater","Ads/ChineseShop","Ads/Church","Ads/Delroy", "Ads/Didi","Ads/DidiMan","Ads/Fly","Ads/Goatbucks","Ads/GoatMilk","Ads/Gordon","Ads/Hotel","Ads/JerkBox","Ads/Mehico","Ads/NightMode","Ads/PigeonPooper","Ads/Police","Ads/Rampin","Ads/StatsAd","Ads/Sterling","Ads/Stingz","Ads/Thunder","Ads/White"};

	void OnEnable () 
	{	
		InstantiateRandomAd();
	}

	void InstantiateRandomAd()
	{
		// Random.Range with integer arguments excludes the upper bound, so the index runs from 0
		// to 23 and always lands inside adNames.
		goToLoadSpriteOnto.sprite = Resources.Load<Sprite>(adNames[Random.Range(0,adNames.Length)]);			
	}
	
	private void OnDisable()
	{
		// Unloading frees the loaded sprite's memory. Clearing the reference keeps the Image from
		// pointing at the unloaded asset until the next enable loads a new one.
		Resources.UnloadAsset(goToLoadSpriteOnto.sprite); //job done
		goToLoadSpriteOnto.sprite = null;
	}
}
