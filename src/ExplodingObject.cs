/*
 * Turns a barrel into a one-shot explosion when a ragdoll hits it. The effect object is detached
 * and shown at the barrel, a sound plays, and every collider within exRadius is checked, so
 * enemies die into ragdolls and fracturable scenery breaks. After three seconds the effect is
 * re-attached and the barrel can explode again.
 */
using UnityEngine;
using System.Collections;

public class ExplodingObject : MonoBehaviour
{
    public float exRadius;
    public float exForce;
    public Rigidbody _thisRigidbody;
    public GameObject explosionFX;
    bool hasExploded;
    void Awake()
    {
        hasExploded = false;
    }
    void OnCollisionEnter(Collision other)
    {
        // hasExploded blocks repeat triggers until ResetExplosion clears it.
        if (!hasExploded && other.gameObject.CompareTag("MansRagdoll"))
        {
            ExplodeNow();
            hasExploded = true;
        }
    }

    private void ExplodeNow()
    {
        // An effect still active from an earlier blast is switched off and on again so that it
        // restarts.
        if (explosionFX.activeSelf)
        {
            explosionFX.SetActive(false);
            explosionFX.transform.position = transform.position;
            explosionFX.transform.rotation = Quaternion.identity;
            explosionFX.SetActive(true);
        }
        // Unparenting keeps the effect where it is even if the barrel moves or is disabled.
        explosionFX.transform.SetParent(null, true);
        explosionFX.transform.position = new Vector3(transform.position.x, transform.position.y+2, transform.position.z);
        explosionFX.transform.rotation = Quaternion.identity;
        explosionFX.SetActive(true);
        References.soundHandler.PlayBarrellHexplojun();
        Vector3 explosionPos = transform.position;
        Collider[] colliders = Physics.OverlapSphere(explosionPos, exRadius);
        foreach (Collider hit in colliders)
        {
            // Because of the else, a collider with MandemsAI is never also fractured.
            if (hit && hit.GetComponent<MandemsAI>())         
            {
                hit.GetComponent<MandemsAI>().MansDead();
                hit.GetComponent<MandemsAI>().EnabledRagdollExplosion();
            }
            else if(hit && hit.GetComponent<FractureAI>())
            {
                hit.GetComponent<FractureAI>().EnableFracturing(Vector3.one);
            }
        }
        StartCoroutine(ResetExplosion(3f));
    }

    IEnumerator ResetExplosion(float delay)
    {
        yield return new WaitForSeconds(delay);
        explosionFX.transform.SetParent(transform, false);
        explosionFX.transform.localPosition = Vector3.zero;
        hasExploded = false;
    }

}
