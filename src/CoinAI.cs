/*
 * Runs a pooled coin. A magnet call turns off its area movement for the given number of seconds.
 * The first goat collision earns one coin, plays the collect sound and despawns the coin. OnEnable
 * resets movement and the collected flag so the coin can be reused.
 */
using UnityEngine;
using System.Collections;
using EZ_Pooling;

public class CoinAI : MonoBehaviour
{
	public AreaMovement thisAreaMovement;
	bool collected;

	public void MagnetEnabled(float magnetTimeLeft)
	{
		thisAreaMovement.enabled = false;
		StartCoroutine(MagnetDisabled(magnetTimeLeft));
	}
	
	public System.Collections.IEnumerator MagnetDisabled(float delay)
	{
		yield return new WaitForSeconds (delay);
		thisAreaMovement.enabled = true;
	}
	
	void OnCollisionEnter(Collision other)
	{
		if(other.gameObject.CompareTag("Goat") && !collected)
		{
			// Set before anything else so a second contact before despawn earns nothing.
			collected = true;
			Coins.Earn1Coin();
			
			References.goat.GetComponent<AudioSource>().PlayOneShot(References.coinCollect);
			EZ_PoolManager.Despawn(gameObject.transform);
		}
	}
	
	void OnEnable()
	{
		if(!thisAreaMovement.enabled)
			thisAreaMovement.enabled = true;
		
		collected = false;
	}
}
