/*
 * Spawns chickens from the pool in repeating waves. After a random wait of 2 to 4 seconds, 1 to 4
 * random prefabs appear at a random x between the left and right spawn markers, at y 0.5 and the
 * left marker's z. Then the next wave is scheduled.
 */
using UnityEngine;
using System.Collections;
using EZ_Pooling;

public class ChickenSpawner : MonoBehaviour
{
	public Transform[] chicken;
	
	void Awake ()
	{
		StartCoroutine(SpawnChicken(Random.Range(2,5)));
	}
	
	System.Collections.IEnumerator SpawnChicken(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		int chickenCount =  Random.Range(1, 5);
		for(int i = 0; i < chickenCount; i++)
		{
			EZ_PoolManager.Spawn(chicken[Random.Range(0, chicken.Length)], RandomPosition(), Quaternion.identity);
		}

		StartCoroutine(SpawnChicken(Random.Range(2,5)));
	}
	
	Vector3 RandomPosition()
	{
		return new Vector3(Random.Range(References.leftSpawn.transform.position.x, References.rightSpawn.transform.position.x), 0.5f, References.leftSpawn.transform.position.z);
	}
}
