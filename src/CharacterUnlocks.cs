/*
 * Lists the kinds of prerequisite a character unlock can require.
 */
using UnityEngine;

public class CharacterUnlocks : MonoBehaviour {

	public enum UnlockPrerequisites
	{
		LEVEL,
		BUCK,
		COINS,
		BREAK
	};
}
