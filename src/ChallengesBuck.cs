/*
 * Challenge passes only when the bucked count strictly exceeds challengeValue.
 */
using UnityEngine;

public class ChallengesBuck : ChallengesParent
{
	
	protected internal override bool ConditionMet()
	{
		if(MansSpawner._thisMansSpawner.ChallengesNumberOfBucked() > challengeValue)
		{
			return true;
		}
		else return false;
	}
}
