/*
 * When a Goat-tagged object hits it before game over, starts magic hay, despawns its grandparent
 * and counts a powerup.
 */
using UnityEngine;

public class MagicHay : MonoBehaviour {

	void OnCollisionEnter(Collision other)
	{	
		if(other.gameObject.CompareTag("Goat"))
		{
			if(UICurryGoat.gameOver == false)
			{
				References.magnetSpawner.ActivateMagicHayCo();
				EZ_Pooling.EZ_PoolManager.Despawn(transform.parent.transform.parent);
				GameStatsOverall._thisGameStats.TotalPowerupsCollected++;
			}
		}
	}

}
