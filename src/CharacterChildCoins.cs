/*
 * Character unlock record holding the coin price to purchase it.
 */
using UnityEngine;

public class CharacterChildCoins : CharacterParent {
	public int CoinsToPurchase{get;set;}
}
