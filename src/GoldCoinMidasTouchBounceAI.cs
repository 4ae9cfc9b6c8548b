/*
 * Drives one pooled Midas coin: each activation snaps it to the goat, flings and spins it, and
 * disables it after 2 seconds, which hands it back to the pool.
 */
using System.Collections;
using UnityEngine;

public class GoldCoinMidasTouchBounceAI : MonoBehaviour
{
    public Rigidbody thisRigidbody;

	// Use this for initialization
    void Awake()
    {
        // Parented to the goat, so a localPosition of zero in OnEnable places the coin on the
        // goat.
        transform.parent = References.goat.transform;
    }

    void OnEnable()
    {
        thisRigidbody.velocity = Vector3.zero;
        transform.localPosition = Vector3.zero;
        thisRigidbody.AddForce(new Vector3(Random.Range(20, 25), Random.Range(200, 450), Random.Range(-100, -150)));
        thisRigidbody.AddTorque(new Vector3(Random.Range(200, 2500), Random.Range(200, 2500), Random.Range(-100, 2500)));

        StartCoroutine(DisableThis(2f));
    }

    private IEnumerator DisableThis(float delay)
    {
        yield return new WaitForSeconds(delay);
        gameObject.SetActive(false);
    }

    void OnDisable()
    {
        GoldCoinMidasTouchBounceEffect._thisGoldCoinMidasTouchBounceEffect.FreeUpThisCoin(gameObject);
    }
}
