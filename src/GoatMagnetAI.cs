/*
 * Pulls coins that enter this trigger toward the goat and banks each one on arrival, passing
 * MagnetSpawner's current strength to the coin first.
 */
using System.Collections;
using UnityEngine;

public class GoatMagnetAI : MonoBehaviour
{
    public MagnetSpawner magnetSpawnerCache;
    private       void   OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Coin"))
        {
            StartCoroutine(MoveToGoat(other.gameObject));
        }
    }

    /// <summary>
    /// Moves the coin at 30 units per second toward this moving object; MoveTowards never
    /// overshoots, so the exact match is reached. The coin then returns to the pool and one coin is
    /// earned.
    /// </summary>
    IEnumerator MoveToGoat(GameObject coinInstance)
    {
        coinInstance.GetComponent<CoinAI>().MagnetEnabled(magnetSpawnerCache.MagnetCurrentValue);
        while (coinInstance.transform.position != transform.position)
        {
            coinInstance.transform.position = Vector3.MoveTowards(coinInstance.transform.position, transform.position, Time.deltaTime*30f);
            yield return null;
        }
        EZ_Pooling.EZ_PoolManager.Despawn(coinInstance.transform);
        Coins.Earn1Coin();
        References.goat.GetComponent<AudioSource>().PlayOneShot(References.coinCollect);
    }
}
