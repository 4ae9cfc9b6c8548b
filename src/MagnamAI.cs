/*
 * When a Goat-tagged object hits it before game over, triggers the Magnam super effect, plays the
 * coin sound, despawns this object and counts a powerup.
 */
using UnityEngine;

public class MagnamAI : MonoBehaviour {

	void OnCollisionEnter(Collision other)
	{	
		if(other.gameObject.CompareTag("Goat"))
		{
			if(UICurryGoat.gameOver == false)
			{
				References.gameLogic.GetComponent<UICurryGoat>().MagnamSuperEngage();
				References.goat.GetComponent<AudioSource>().PlayOneShot(References.coinCollect);
				EZ_Pooling.EZ_PoolManager.Despawn(gameObject.transform);
				GameStatsOverall._thisGameStats.TotalPowerupsCollected++;
			}
		}
	}
}
