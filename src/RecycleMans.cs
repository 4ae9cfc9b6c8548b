/*
 * Despawns pooled people and pickups through EZ_PoolManager when their colliders, tagged Mandems,
 * Coin, Magnum or Magnet, enter this trigger.
 */
using UnityEngine;
using EZ_Pooling;

public class RecycleMans : MonoBehaviour {

    public GameObject GameLogic;
    private AreaSpawner _areaSpawner;
    void Start()
    {
        _areaSpawner = GameLogic.GetComponent<AreaSpawner>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Mandems"))
        {
            // Despawning the root returns the whole pooled hierarchy, not only the child collider.
            EZ_PoolManager.Despawn(other.transform.root);
        }
        else if (other.CompareTag("Coin") || other.CompareTag("Magnum") || other.CompareTag("Magnet"))
        {
            EZ_PoolManager.Despawn(other.transform.root);
        }
    }
}
