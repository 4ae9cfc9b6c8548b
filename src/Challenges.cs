/*
 * Challenge records, each holding a goal, a coin prize and a kind, with a virtual ConditionMet
 * check. The base check always passes; the run and score versions need the live value to be
 * strictly above the goal.
 */
using UnityEngine;

public class ChallengesParent : MonoBehaviour
{
	/// <summary>
	/// RUN is the first member, so a challenge made without setting challengeType reports RUN.
	/// </summary>
	internal enum ChallengeType { RUN, SCORE, BUCK, COMBO}
	internal int challengeValue;
	internal int prizeValue;
	internal ChallengeType challengeType;

	protected internal virtual bool ConditionMet()
	{
		return true;
	}
}

public class ChallengesRun : ChallengesParent
{
	protected internal override bool ConditionMet()
	{
		if(References.ScoreTrackerUI.ChallengesDistance() > challengeValue)
			return true;
		else
			return false;
	}
}

public class ChallengesScore : ChallengesParent
{
	protected internal override bool ConditionMet()
	{
		if(References.ScoreTrackerUI.ChallengesScore() > challengeValue)
			return true;
		else
			return false;
	}
}
