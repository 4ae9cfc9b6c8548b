/*
 * Shows the player's current challenge from a fixed table and checks it once a second until it is
 * met. On Start the saved level index is read, or created at 0. If that index is inside the table,
 * the box animation plays and the goal, prize and number texts are filled in. A coroutine then
 * compares the matching live counter with the goal using >=. On success it saves the next level,
 * passes the number, goal text and prize to the unlock cache and plays the completion animation.
 * It restarts itself until a challenge is met or the index is past the end of the table.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using EZ_Pooling;
using UnityEngine;

public class ChallengesInitialiseAndRun : MonoBehaviour
{
	public Animation animateChallengeBox;
	public Text challengeText;
	public Text rewardText;
	public Text challengeNumber;
	
	/// <summary>
	/// Zero-based index into allChallenges, equal to the number of challenges already completed;
	/// the UI shows it plus one.
	/// </summary>
	int challengeLevel;
	/// <summary>
	/// Set once the current challenge is met or no challenge remains. It stops the polling
	/// coroutine from scheduling itself again, and nothing in this component clears it.
	/// </summary>
	bool unlockedOrNotEllegible;
	string tempString = string.Empty;

	public PostGameUnlockChecker _postGameUnlockCache;
	
	/// <summary>
	/// 40 entries in play order. The first 36 cycle score, combo, run and buck with rising goals
	/// and prizes. The last four are score, combo, buck and a final 1,000,000-point score. Run
	/// entries leave challengeType unset, so it takes the enum default RUN.
	/// </summary>
	ChallengesParent[] allChallenges =
	{
		new ChallengesScore() { challengeValue = 5000, prizeValue = 25, challengeType = ChallengesParent.ChallengeType.SCORE},
		new ChallengesCombo() { challengeValue = 10, prizeValue = 35, challengeType = ChallengesParent.ChallengeType.COMBO},
		new ChallengesRun() { challengeValue = 300, prizeValue = 75 },
		new ChallengesBuck() { challengeValue = 30, prizeValue = 125 , challengeType = ChallengesParent.ChallengeType.BUCK},
		
		new ChallengesScore() { challengeValue = 10000, prizeValue = 150, challengeType = ChallengesParent.ChallengeType.SCORE},
		new ChallengesCombo() { challengeValue = 20, prizeValue = 175, challengeType = ChallengesParent.ChallengeType.COMBO},
		new ChallengesRun() { challengeValue = 450, prizeValue = 200},
		new ChallengesBuck() { challengeValue = 60, prizeValue = 225, challengeType = ChallengesParent.ChallengeType.BUCK},
		
		new ChallengesScore() { challengeValue = 20000, prizeValue = 250, challengeType = ChallengesParent.ChallengeType.SCORE},
		new ChallengesCombo() { challengeValue = 35, prizeValue = 275, challengeType = ChallengesParent.ChallengeType.COMBO},
		new ChallengesRun() { challengeValue = 550, prizeValue = 300},
		new ChallengesBuck() { challengeValue = 90, prizeValue = 325 , challengeType = ChallengesParent.ChallengeType.BUCK},
		
		new ChallengesScore() { challengeValue = 50000, prizeValue = 350, challengeType = ChallengesParent.ChallengeType.SCORE},
		new ChallengesCombo() { challengeValue = 55, prizeValue = 375, challengeType = ChallengesParent.ChallengeType.COMBO},
		new ChallengesRun() { challengeValue = 650, prizeValue = 400},
		new ChallengesBuck() { challengeValue = 120, prizeValue = 425 , challengeType = ChallengesParent.ChallengeType.BUCK},
		
		new ChallengesScore() { challengeValue = 100000, prizeValue = 450, challengeType = ChallengesParent.ChallengeType.SCORE},
		new ChallengesCombo() { challengeValue = 75, prizeValue = 475, challengeType = ChallengesParent.ChallengeType.COMBO},
		new ChallengesRun() { challengeValue = 750, prizeValue = 500},
		new ChallengesBuck() { challengeValue = 150, prizeValue = 525 , challengeType = ChallengesParent.ChallengeType.BUCK},
		
		new ChallengesScore() { challengeValue = 200000, prizeValue = 550, challengeType = ChallengesParent.ChallengeType.SCORE},
		new ChallengesCombo() { challengeValue = 100, prizeValue = 575, challengeType = ChallengesParent.ChallengeType.COMBO},
		new ChallengesRun() { challengeValue = 850, prizeValue = 600},
		new ChallengesBuck() { challengeValue = 180, prizeValue = 625, challengeType = ChallengesParent.ChallengeType.BUCK},
		
		new ChallengesScore() { challengeValue = 300000, prizeValue = 650, challengeType = ChallengesParent.ChallengeType.SCORE},
		new ChallengesCombo() { challengeValue = 120, prizeValue = 675, challengeType = ChallengesParent.ChallengeType.COMBO},
		new ChallengesRun() { challengeValue = 950, prizeValue = 700},
		new ChallengesBuck() { challengeValue = 250, prizeValue = 725, challengeType = ChallengesParent.ChallengeType.BUCK},
		
		new ChallengesScore() { challengeValue = 400000, prizeValue = 750, challengeType = ChallengesParent.ChallengeType.SCORE},
		new ChallengesCombo() { challengeValue = 130, prizeValue = 775, challengeType = ChallengesParent.ChallengeType.COMBO},
		new ChallengesRun() { challengeValue = 1150, prizeValue = 800},
		new ChallengesBuck() { challengeValue = 275, prizeValue = 825, challengeType = ChallengesParent.ChallengeType.BUCK},
		
		new ChallengesScore() { challengeValue = 500000, prizeValue = 850, challengeType = ChallengesParent.ChallengeType.SCORE},
		new ChallengesCombo() { challengeValue = 140, prizeValue = 875, challengeType = ChallengesParent.ChallengeType.COMBO},
		new ChallengesRun() { challengeValue = 1250, prizeValue = 900},
		new ChallengesBuck() { challengeValue = 300, prizeValue = 925, challengeType = ChallengesParent.ChallengeType.BUCK},
		
		new ChallengesScore() { challengeValue = 750000, prizeValue = 950, challengeType = ChallengesParent.ChallengeType.SCORE},
		new ChallengesCombo() { challengeValue = 150, prizeValue = 975, challengeType = ChallengesParent.ChallengeType.COMBO},
		new ChallengesBuck() { challengeValue = 350, prizeValue = 1250, challengeType = ChallengesParent.ChallengeType.BUCK},
		new ChallengesScore() { challengeValue = 1000000, prizeValue = 2000, challengeType = ChallengesParent.ChallengeType.SCORE}
	};
	
	void Start()
	{
		InitialiseChallengeData();
	}

	void InitialiseChallengeData()
	{
		// On first launch the key is created and level 0 is stored through the encryption helper.
		// Later launches read the level only through that helper.
		if(!PlayerPrefs.HasKey("ChallengeLevel"))
		{
			PlayerPrefs.SetInt("ChallengeLevel", 1);
			EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("ChallengeLevel" , 0);
			challengeLevel = 0;
		}
		else
		{
			challengeLevel = EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("ChallengeLevel");
		}
		
		// An index of 40 or more means every challenge is done. The box texts are left untouched,
		// and the coroutine stops on its first pass.
		if(challengeLevel < allChallenges.Length)
		{
			animateChallengeBox.Play("NewChallenge");
			// For example, level 0 shows "+25 Coins" and number "1".
			rewardText.text = "+" + allChallenges[challengeLevel].prizeValue.ToString() + " Coins";
			challengeNumber.text = (challengeLevel+1).ToString();
			
			switch (allChallenges[challengeLevel].challengeType)
			{
			case ChallengesParent.ChallengeType.BUCK:
				challengeText.text = "Buck " + allChallenges[challengeLevel].challengeValue.ToString() + " People";
				break;
				
			case ChallengesParent.ChallengeType.COMBO:
				challengeText.text = "Get a " + allChallenges[challengeLevel].challengeValue.ToString() + " Hit Combo";
				break;
				
			case ChallengesParent.ChallengeType.RUN:
				challengeText.text = "Run " + allChallenges[challengeLevel].challengeValue.ToString() + "m";
				break;
				
			case ChallengesParent.ChallengeType.SCORE:
				// The ###,### format adds group separators, so a goal of 5000 shows as "Score
				// 5,000 Points" where the culture uses commas.
				challengeText.text = "Score " + allChallenges[challengeLevel].challengeValue.ToString("###,###") + " Points";
				break;
				
			default:
				break;
			}
		}
		
		// Polling starts even when no challenge is left; the coroutine stops itself in that case.
		StartCoroutine(CheckItConiditionIsMet());
	}
	
	System.Collections.IEnumerator CheckItConiditionIsMet()
	{
		// Each pass starts a fresh coroutine at its end, so only one check is waiting at a time,
		// spaced by this one-second delay.
		yield return new WaitForSeconds(1);
		
		if(challengeLevel < allChallenges.Length)
		{
			switch (allChallenges[challengeLevel].challengeType)
			{
			case ChallengesParent.ChallengeType.BUCK:
				// Each case reads its own live counter. For example, a buck goal of 30 is met once
				// the bucked count reaches 30, because the test is >=.
				if(MansSpawner._thisMansSpawner.ChallengesNumberOfBucked() >= allChallenges[challengeLevel].challengeValue)
				{
					// Saving challengeLevel + 1 moves the player to the next table entry on the
					// next Start. The in-memory challengeLevel is not changed, so this component
					// keeps showing the finished challenge.
					EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("ChallengeLevel" , challengeLevel + 1);
					// The goal text passed here is the one already built and shown by
					// InitialiseChallengeData.
					_postGameUnlockCache.ChallengeCompreted((challengeLevel + 1).ToString(), challengeText.text, allChallenges[challengeLevel].prizeValue);
					
					animateChallengeBox.Play("ChallengeComprete");
					unlockedOrNotEllegible = true;
				}
				break;
				
			case ChallengesParent.ChallengeType.COMBO:
				if(References.ScoreTrackerUI.ChallengesFetchHighestCombo() >= allChallenges[challengeLevel].challengeValue)
				{
					EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("ChallengeLevel" , challengeLevel + 1);
					_postGameUnlockCache.ChallengeCompreted((challengeLevel + 1).ToString(), challengeText.text, allChallenges[challengeLevel].prizeValue);
					
					animateChallengeBox.Play("ChallengeComprete");
					unlockedOrNotEllegible = true;
				}
				break;
				
			case ChallengesParent.ChallengeType.RUN:
				if(References.ScoreTrackerUI.ChallengesDistance() >= allChallenges[challengeLevel].challengeValue)
				{
					EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("ChallengeLevel" , challengeLevel + 1);
					_postGameUnlockCache.ChallengeCompreted((challengeLevel + 1).ToString(), challengeText.text, allChallenges[challengeLevel].prizeValue);
					
					animateChallengeBox.Play("ChallengeComprete");
					unlockedOrNotEllegible = true;
				}
				break;

			case ChallengesParent.ChallengeType.SCORE:
				if(References.ScoreTrackerUI.ChallengesScore() >= allChallenges[challengeLevel].challengeValue)
				{
					EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION("ChallengeLevel" , challengeLevel + 1);
					_postGameUnlockCache.ChallengeCompreted((challengeLevel + 1).ToString(), challengeText.text, allChallenges[challengeLevel].prizeValue);
					
					animateChallengeBox.Play("ChallengeComprete");
					unlockedOrNotEllegible = true;
				}
				break;
				
			default:
				break;
			}
		}
		else
		{
			// No challenge is left, so mark the work as done and let polling stop.
			unlockedOrNotEllegible = true;
		}
		
		if(!unlockedOrNotEllegible)
		{
			// Re-arms the check; the wait at the top of the coroutine spaces the passes one second
			// apart.
			StartCoroutine(CheckItConiditionIsMet());
		}
	}
}
