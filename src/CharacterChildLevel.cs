/*
 * Character unlock record holding the level that unlocks it.
 */
using UnityEngine;

public class CharacterChildLevel : CharacterParent {
	public int LevelUnlockedAt {get;set;}
}
