/*
 * Spawns pooled obstacles at random points between two spawn markers on a self-restarting
 * coroutine loop whose gap shrinks over time, starting from a gap set by game mode.
 * GameOverStopSpawningCrates ends every loop with one StopAllCoroutines call, and Start, reached
 * again through StartAfterTutorial or RestartSpawningCrates, rebuilds them.
 */
using UnityEngine;
using System.Collections;
using EZ_Pooling;

public class ObstacleSpawner : MonoBehaviour {

	Vector3 left;
	Vector3 right;
	Vector3 newPosition;
	GameObject obstacleInstance;
	public GameObject[] obstacleCache;
	public float timeToWaitForNextSpawn;
	private float minTimeToWaitForNextSpawn = 0.25f;
	private float increaseSpawnRateByThisAmount = 0.005f;

	// Use this for initialization
	void Start () {
		left = References.leftSpawn.transform.position;
		right = References.rightSpawn.transform.position;
		SetUpDifficulty ();
		StartCoroutine (IncreaseSpawnRateOfCrates (0f));
	}

	public void StartAfterTutorial()
	{
		Start ();
	}
	
	void SetUpDifficulty() //TIMETOWAITFORNEXTSPAWN CHANGES
	{
		// Normal starts at 1.0 s and also runs NormalTimerIncrease; Hard starts at 0.5 s and
		// relies only on IncreaseSpawnRateOfCrates, which at 0.005 per second reaches the 0.25
		// floor after about 50 seconds.
		switch (Menu.gameMode) {
		case ENUMS.GAME_MODE.NORMAL:
			timeToWaitForNextSpawn = 1.0f;
			StartCoroutine(NormalTimerIncrease());
			
			if (EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("Mode") == 1)
			{
				StartCoroutine(SpawnHandler());
			}
			else
			{
				StartCoroutine(SpawnHandler());
			}
			break;
		case ENUMS.GAME_MODE.HARD:
			timeToWaitForNextSpawn = 0.5f;
			if (EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("Mode") == 1)
			{
				StartCoroutine(SpawnHandler());
			}
			else
			{
				StartCoroutine(SpawnHandler());
			}
			break;
		default:
			break;
		}
	}

	public void RestartSpawningCrates()
	{
		Start ();
	}

	public void GameOverStopSpawningCrates(){
		StopAllCoroutines ();
	}

	IEnumerator NormalTimerIncrease()
	{
		// Cuts 0.02 every half second while the gap is at least 0.1, so on its own it takes 1.0
		// down to around 0.1 in roughly 22 seconds, below the other coroutine's 0.25 floor.
		if (timeToWaitForNextSpawn >= 0.1f)
		{
			yield return new WaitForSeconds(0.5f); 
			timeToWaitForNextSpawn -= 0.02f;
			StartCoroutine(NormalTimerIncrease());
		}
	}

	IEnumerator SpawnHandlerNightTime()
	{
		EZ_PoolManager.Spawn (obstacleCache [2].transform, RandomPosition (), Quaternion.identity);
		yield return new WaitForSeconds (timeToWaitForNextSpawn);
		StartCoroutine(SpawnHandlerNightTime());
	}

	IEnumerator IncreaseSpawnRateOfCrates(float delay)
	{
		yield return new WaitForSeconds (delay);

		if (timeToWaitForNextSpawn > minTimeToWaitForNextSpawn) {
			timeToWaitForNextSpawn -= increaseSpawnRateByThisAmount;
			StartCoroutine(IncreaseSpawnRateOfCrates (1f));
		}
	}

	IEnumerator SpawnHandler()
	{
		// The integer Random.Range excludes its upper bound, so only obstacleCache[0] and [1] are
		// picked; the wait reads the current gap each round.
		EZ_PoolManager.Spawn (obstacleCache [Random.Range (0, 2)].transform, RandomPosition (), Quaternion.identity);
		yield return new WaitForSeconds (timeToWaitForNextSpawn);
		StartCoroutine(SpawnHandler());
	}
		
	Vector3 RandomPosition(){
		newPosition.x = Random.Range (left.x, right.x);
		newPosition.z = Random.Range (left.z, right.z);
		newPosition.y = Random.Range (1.5f, 4.5f);
		return newPosition;
	}



}
