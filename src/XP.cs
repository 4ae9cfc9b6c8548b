/*
 * Tracks the player's level and the experience within it, both kept through EncryptionTelsavan
 * under "CurrentLevel" and "XP". At the end of a run the final score is added and carried over
 * into new levels. AnimationValues reports the last run's earned and prior experience, so it only
 * holds them after ComputationateXPEndOfGayme has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class XP : MonoBehaviour {

	public static XP _thisXP;
	int xpEarned;
	int xpBefore;

	//Experience within the current level
	public int _XP {
		get { return EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("XP"); }
	}

	public int _Level {
		get { return EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("CurrentLevel"); }
	}

	void Awake () {
		_thisXP = this;
	}

	//Experience needed to fill the current level
	public int _NextLevel () {
		// The cost grows as the cube of level plus 20: level 0 needs 8000 and level 1 needs 9261.
		return (_Level + 20) * (_Level + 20) * (_Level + 20);
	}

	public float XPBarFillAmount () {
		return (float)_XP / _NextLevel ();
	}

	//The run's final score is earned as experience
	public void ComputationateXPEndOfGayme () {
		xpBefore = _XP;
		xpEarned = int.Parse (UICurryGoat.FinalScore ());
		int xp = xpBefore + xpEarned;
		int level = _Level;
		// Spends whole levels from the total and keeps the remainder: at level 0, 8500 experience
		// becomes level 1 with 500.
		while (xp >= (level + 20) * (level + 20) * (level + 20)) {
			xp -= (level + 20) * (level + 20) * (level + 20);
			level++;
		}
		EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION ("CurrentLevel", level);
		EncryptionTelsavan._thisEncryption.EncryptThisDataIntLOWENCRYPTION ("XP", xp);
	}

	public Dictionary<string, int> AnimationValues () {
		Dictionary<string, int> values = new Dictionary<string, int> ();
		values.Add ("XPEarned", xpEarned);
		values.Add ("CurrentXP", xpBefore);
		return values;
	}
}
