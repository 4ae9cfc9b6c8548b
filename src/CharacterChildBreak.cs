/*
 * Character unlock record: breaks a number of one kind of object.
 */
using UnityEngine;

public class CharacterChildBreak : CharacterParent {
	public enum ObjectToBreak{
		CRATE,
		FENCE_WOOD,
		FENCE_METAL
	}

	public ObjectToBreak objectToBreak;
	public int NumberToBreak{get;set;}
}
