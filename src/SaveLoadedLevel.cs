/*
 * Stores and reads the scene number under the PlayerPrefs key Level, and a key that was never
 * saved reads back as 0.
 */
using UnityEngine;

public class SaveLoadedLevel
{
	public static void UpdateCurrentScene(int _newScene)
	{
		PlayerPrefs.SetInt("Level", _newScene);
		PlayerPrefs.Save();
	}

	public static int GetCurrentScene()
	{
		return PlayerPrefs.GetInt("Level");
	}
}
