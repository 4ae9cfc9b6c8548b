/*
 * Other scripts reach this component through the static instance that Awake sets, then call
 * SpawnSmokePuff to take a smoke effect from the EZ_Pooling pool.
 */
using UnityEngine;
using EZ_Pooling;

public class ParticleEffectsSpawner : MonoBehaviour
{

    //particle FX to spawn
    public GameObject pfxSmoke;

    GameObject instantiatedPFX;
    Transform instantiatedPFXTransform;
    public static ParticleEffectsSpawner _thisParticleFXSpawner;

    void Awake()
    {
        _thisParticleFXSpawner = this;
    }

    public void SpawnSmokePuff(Vector3 _posToSpawn)
    {
        // Keeps the given x and z, fixes the height at 0.3 and rotates -90 degrees about the x
        // axis.
        instantiatedPFXTransform = EZ_PoolManager.Spawn(pfxSmoke.transform, new Vector3(_posToSpawn.x, 0.3f, _posToSpawn.z), Quaternion.Euler(Vector3.left * 90));
    }
}
