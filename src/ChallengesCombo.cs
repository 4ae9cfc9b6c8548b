/*
 * Challenge passes only when the highest combo strictly exceeds challengeValue.
 */
using UnityEngine;

public class ChallengesCombo : ChallengesParent
{
	
	protected internal override bool ConditionMet()
	{
		if(References.ScoreTrackerUI.ChallengesFetchHighestCombo() > challengeValue)
		{
			return true;
		}
		else return false;
	}
}
