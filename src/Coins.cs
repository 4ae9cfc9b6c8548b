using UnityEngine;
using System.Collections;
using EZ_Pooling;

public class Coins : MonoBehaviour {

	public static Coins _thisCoins;
	Vector3 left;
	Vector3 right;
	public GameObject[] coinCache;
	//Random wait between coin spawns, set by the area being run through
	private Vector2 timerCoin = new Vector2 (0.75f, 1.75f);

	public void UpdateAllSpawnTimers(int _frequency)
	{
		switch (_frequency)
		{
			//goes from 0-4, 0 being the least amount of coins, 4 being the most
			case 0:
				timerCoin = new Vector2(1.25f, 2.5f);
				break;
			case 1:
				timerCoin = new Vector2(1f, 2f);
				break;
			case 2:
				timerCoin = new Vector2(.75f, 1.75f);
				break;
			case 3:
				timerCoin = new Vector2(.5f, 1.25f);
				break;
			case 4:
				timerCoin = new Vector2(.35f, .85f);
				break;
			default:
				break;
		}
	}

	void Awake () {
		_thisCoins = this;
	}

	void Start () {
		left = References.leftSpawn.transform.position;
		right = References.rightSpawn.transform.position;
		StartCoroutine (SpawnHandler ());
	}

	public void RestartSpawningCrates()
	{
		Start ();
	}

	public void GameOverStopSpawningCrates(){
		StopAllCoroutines ();
	}

	public static void Earn1Coin(){
		UICurryGoat.CoinEarnedCounter ();
	}

	IEnumerator SpawnHandler()
	{
		yield return new WaitForSeconds (Random.Range (timerCoin.x, timerCoin.y));
		EZ_PoolManager.Spawn (coinCache [Random.Range (0, coinCache.Length)].transform, RandomPosition (), Quaternion.identity);
		StartCoroutine(SpawnHandler());
	}

	//A random point on the line between the left and right spawns
	Vector3 RandomPosition(){
		return Vector3.Lerp (left, right, Random.value);
	}
}
