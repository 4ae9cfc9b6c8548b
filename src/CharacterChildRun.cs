/*
 * Character unlock record: run a distance once or over a lifetime.
 */
using UnityEngine;

public class CharacterChildRun : CharacterParent {
	public enum DistanceToRunType{
		TOTAL_OVER_LIFETIME,
		SINGLE_RUN
	}

	public DistanceToRunType TypeOfDistanceToRun;
	
	public int DistanceToRun{get;set;}
}
