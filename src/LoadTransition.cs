/*
 * Runs loading-screen transitions between scenes. One path loads Title additively, after checking
 * Android expansion files. Another loads Main additively from the title, and a third reloads Main
 * behind a retry fade. Each public entry starts a coroutine that waits for the async load, then
 * sets the skybox and plays a fade animation. The static field keeps the instance that started
 * gameplay.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using UnityEngine.UI;

public class LoadTransition : MonoBehaviour {

	//--------------VARIABLES--------------
	public static LoadTransition gameplayLoadTransitionCache;
	public Animation fadeOutAnimation;
	public Material skyboxToLoad;
	public AnimateAlpha animateAlphaCache;
	public GameObject[] destroyBeforeLoadObjects;
	public GameObject AndroidOBBError;
	public GameObject AndroidDownloadingExpansionFiles;
	public Text AndroidErrorMessage;

	//---------------- FIRST CALL------------
	public void LoadTitle()
	{
		StartCoroutine(_LoadTitle());
	}

	void Start()
	{
		// Records scene 1 as current, both on start and again after the title load.
		SaveLoadedLevel.UpdateCurrentScene(1);
	}

	IEnumerator _LoadTitle()
	{
		// On Android, the title loads only if an expansion path exists and a main OBB can be found
		// or fetched.
		if(GooglePlayDownloader.RunningOnAndroid())
		{
			string expPath = GooglePlayDownloader.GetExpansionFilePath();
			if(expPath == null)
			{
				AndroidOBBError.SetActive(true);
				AndroidErrorMessage.gameObject.SetActive(true);
				AndroidErrorMessage.text = "Error: No External Path";
				fadeOutAnimation.Play();
				yield break;
			}
			else
			{
				string mainPath =  GooglePlayDownloader.GetMainOBBPath(expPath);
				string patchPath =  GooglePlayDownloader.GetPatchOBBPath(expPath);
				string mainPathText = string.Empty;
				string patchPathText = string.Empty;
				if(mainPath == null)
					mainPathText = "No main path.";

				if(patchPath == null)
					patchPathText = "No patch path.";

					
				// When either OBB is missing, deletes any main OBB files numbered 1 to 7 under the
				// expansion path, then requests a download. Only a main path still missing after
				// that is treated as an error.
				if(mainPath == null || patchPath == null)
				{
					AndroidDownloadingExpansionFiles.SetActive(true);
					yield return new WaitForSeconds(1.0f);

					//First remove the expansion file if it exists
					for (int i = 1; i < 8; i ++)
					{
						string obbFile = string.Format("{0}/main.{1}.{2}.obb", expPath, i, "com.example.CurryGoatRevenge");
						if (File.Exists(obbFile))
						{
							File.Delete(obbFile);
						}
					}

					GooglePlayDownloader.FetchOBB();

					AndroidDownloadingExpansionFiles.SetActive(false);
					mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
					patchPath = GooglePlayDownloader.GetPatchOBBPath(expPath);

					if(mainPath == null)
					{
						AndroidOBBError.SetActive(true);
						AndroidErrorMessage.gameObject.SetActive(true);
						AndroidErrorMessage.text = "Error: No resources";
						fadeOutAnimation.Play();
						yield break;
					}
				}
			}
		}

		AsyncOperation op = Application.LoadLevelAdditiveAsync("Title");
		// Yields the operation until it reports done, so the skybox and fade wait for the scene to
		// be present.
		while(op.isDone == false)
			yield return op;
		RenderSettings.skybox = skyboxToLoad;
		yield return new WaitForSeconds(1.0f);
		SaveLoadedLevel.UpdateCurrentScene(1);
		// Fades the alpha overlay, then destroys its object two seconds later.
		animateAlphaCache.BeginAlphaLerpingUNINTERRUPTED(0);
		fadeOutAnimation.Play();
		Destroy(animateAlphaCache.gameObject, 2.0f);
	}

	public void GoToContactPage()
	{
		Application.OpenURL("http://gamesite.example/contact");
	}

	//--------------- GO TO GAMEPLAY
	public void LoadMain()
	{
		// Cached before loading so other code can reach the instance that started gameplay.
		gameplayLoadTransitionCache = this;
		StartCoroutine(_LoadMain());
	}

	IEnumerator _LoadMain()
	{
		// Destroys the listed objects before Main loads additively beside the current scene.
		foreach (GameObject toDestroy in destroyBeforeLoadObjects)
			Destroy(toDestroy);

		AsyncOperation op = Application.LoadLevelAdditiveAsync("Main");
		while(op.isDone == false)
			yield return op;
		RenderSettings.skybox = skyboxToLoad;
		// Keeps this object's parent alive across later scene loads, such as the non-additive
		// reload in _ReloadMain.
		DontDestroyOnLoad(transform.parent.gameObject);
		yield return new WaitForSeconds(1.0f);
		fadeOutAnimation.Play("LoadingUI - Play Game Reverse");
	}

	public void ReloadMain()
	{
		// Resets the intro animation start and destroys the area spawner before Main is loaded
		// again.
		GameStartIntro.AnimRange_Start = 1;
		Destroy(AreaSpawner.instance.gameObject);
		StartCoroutine(_ReloadMain());
	}

	IEnumerator _ReloadMain()
	{
		fadeOutAnimation.Play("LoadingUI - Retry Game");
		// Waits for the retry fade to finish so the scene swap happens behind it.
		while(fadeOutAnimation.isPlaying == true)
			yield return fadeOutAnimation;
		// Non-additive, so this replaces the loaded scenes instead of stacking another Main.
		AsyncOperation op = Application.LoadLevelAsync("Main");
		while(op.isDone == false)
			yield return op;
		fadeOutAnimation.Play("LoadingUI - Play Game Reverse");
	}

	public void DisablePostGameStats()
	{
		MansSpawner._thisMansSpawner.postGameStatsScreen.gameObject.SetActive(false);
	}

}
