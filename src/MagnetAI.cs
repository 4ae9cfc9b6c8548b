/*
 * On Goat contact before game over, starts the magnet powerup, despawns its parent and counts a
 * powerup.
 */
using UnityEngine;
public class MagnetAI : MonoBehaviour {

	void OnCollisionEnter(Collision other)
	{	
		if(other.gameObject.CompareTag("Goat"))
		{
			if(UICurryGoat.gameOver == false)
			{
				References.magnetSpawner.ActivateMagnetCo();
				EZ_Pooling.EZ_PoolManager.Despawn(transform.parent.transform);
				GameStatsOverall._thisGameStats.TotalPowerupsCollected++;
			}
		}
	}

}
