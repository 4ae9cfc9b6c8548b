/*
 * Keeps six ready-made Midas coin objects split between a free list and a used list. SpawnACoin
 * activates the first free coin, and each coin hands itself back through FreeUpThisCoin when it
 * disables.
 */
using System.Collections.Generic;
using UnityEngine;

public class GoldCoinMidasTouchBounceEffect : MonoBehaviour
{
    public  GameObject        coinPrefab;

    private GameObject        instantiatedCoin;
    private List<GameObject> freeCoins = new List<GameObject>();
    private List<GameObject> usedCoins = new List<GameObject>();

    public static GoldCoinMidasTouchBounceEffect _thisGoldCoinMidasTouchBounceEffect;

    /// <summary>
    /// Must run before any SpawnACoin call, because it sets the static instance and fills the pool.
    /// </summary>
    public void InitialiseThis()
    {
        _thisGoldCoinMidasTouchBounceEffect = this;
        for (int x = 0; x < 6; x++)
        {
            instantiatedCoin = Instantiate(coinPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            freeCoins.Add(instantiatedCoin);
            instantiatedCoin.SetActive(false);
        }
    }

    public void SpawnACoin()
    {
        print("Trying to spawn a coin");
        if (freeCoins.Count > 0)
        {
            // Activating the coin runs its OnEnable, which launches it and schedules its own
            // return.
            freeCoins[0].SetActive(true);
            usedCoins.Add(freeCoins[0]);
            freeCoins.RemoveAt(0);
        }
        else
        {
            // Disabling the oldest coin hands it back to the free list through FreeUpThisCoin, so
            // the spawn sends it again from there.
            usedCoins[0].SetActive(false);
            SpawnACoin();
        }
    }


    /// <summary>
    /// Finds the disabled coin in the used list by reference and moves it back to the free list.
    /// </summary>
    public void FreeUpThisCoin(GameObject _coin)
    {
        int usedNumber = 0;
        for (int x = 0; x < usedCoins.Count; x++)
        {
            if (usedCoins[x] == _coin)
            {
                usedNumber = x;
                break;
            }
        }
        freeCoins.Add(usedCoins[usedNumber]);
        usedCoins.Remove(usedCoins[usedNumber]);
    }
}
