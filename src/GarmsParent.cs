/*
 * Data holder for one unlockable outfit: its id, name, description, coin cost, unlock flag, and
 * which GarmPrefab variant it shows.
 */
using UnityEngine;

public class GarmsParent
{
    public GarmsParent(){}

    public GarmPrefab garmPrefab;
    
	public int GarmID{get;set;}
    public string GarmName {get; set;}
    public string GarmDescription { get; set; }
    public int CostInCoins { get; set; }
    public bool GarmUnlocked { get; set; }
   

    /// <summary>
    /// Names the outfit variants; a garment's garmPrefab field picks one of these.
    /// </summary>
    public enum GarmPrefab
    {
        BAT_GOAT,
        SPIDER_GOAT,
        SUPER_GOAT,
        IRON_GOAT,
        REGULAR_BROWN,
        REGULAR_BLACK,
        REGULAR_BROWN_WHITE,
        GOLDEN_FLEECE,
        AMERICAN_FOOTBALL_GOAT,
        POLICE_GOAT,
        ARMY_GOAT,
        RASTA_GOAT,
        RAINBOW
    }

}
