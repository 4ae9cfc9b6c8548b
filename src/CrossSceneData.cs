/*
 * Keeps one persistent object across scene loads and delays an additive scene load. LoadLevel
 * stores a scene name and sets a pending flag. When scene index 2 next finishes loading, the named
 * scene is added after a 0.4 second wait. A newer instance destroys the older one's object.
 */
using UnityEngine;
using System.Collections;

public class CrossSceneData : MonoBehaviour
{
	public string SceneToGoTo;
	
	public static CrossSceneData instance;

	public GameObject toDelete;
	bool SceneLoaded = true;
	
	void Awake()
	{
			if (instance != null)
			{
				Destroy(instance.gameObject);
			}
			
			instance = this;
			
			DontDestroyOnLoad(transform.gameObject);
	}
	
	void OnLevelWasLoaded(int level)
	{
		if(!SceneLoaded)
		{
			if(level == 2)
				StartCoroutine(_LoadLevel());
		}
	}
	
	IEnumerator _LoadLevel()
	{
		// Cleared before the wait, so later loads of scene 2 do not start another additive load.
		SceneLoaded = true;
		yield return new WaitForSeconds(0.2f);
		
		yield return new WaitForSeconds(0.2f);
		Application.LoadLevelAdditive(SceneToGoTo);
	}
	
	public void LoadLevel(string levelName)
	{
		SceneToGoTo = levelName;
		SceneLoaded = false;
	}
	
	void ListLoadedTextures()
	{
		Object[] objList = Resources.FindObjectsOfTypeAll(typeof(Texture));
		string str = string.Empty;
		for (int i = 0; i < objList.Length; i ++)
		{
			if(objList[i].name == string.Empty)
				continue;
			
			str += i.ToString() + ". " + objList[i].name + "\n";
			
			if(i == 500)
			{
				Debug.Log(str);
				str = string.Empty;
			}
		}
		
		Debug.Log (str.Length);
	}
}
