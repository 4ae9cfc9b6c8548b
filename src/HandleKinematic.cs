/*
 * Keeps a scenery prop frozen until the goat or a flying body reaches it, then lets physics throw
 * it; disabling the object puts it back where it started.
 */
using UnityEngine;

public class HandleKinematic : MonoBehaviour
{
    private Rigidbody     _thisRigidbody;
    private Quaternion    _thisRotation;
    private Vector3       _thisPosition;

    void Awake()
    {
        _thisRigidbody = GetComponent<Rigidbody>();
        _thisRotation = transform.rotation;
        _thisPosition = transform.localPosition;
    }

    void OnDisable()
    {
        if (!_thisRigidbody.isKinematic)
        {
            _thisRigidbody.isKinematic = true;
            transform.localPosition = _thisPosition;
            transform.rotation = _thisRotation;
            // The ExKinematic tag lets a freed prop knock others loose, so chain reactions spread;
            // the tag is cleared on reset.
            tag = "Untagged";
        }
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.CompareTag("MansRagdoll") || other.gameObject.CompareTag("ExKinematic"))
        {
            _thisRigidbody.isKinematic = false;
            tag = "ExKinematic";
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Goat"))
        {
            _thisRigidbody.isKinematic = false;
            // Launched with the goat's horizontal speed plus a random 5 to 9 upward and 15 to 29
            // along z, because integer Random.Range excludes its maximum.
            _thisRigidbody.velocity = new Vector3(References.goatRigidbody.velocity.x, Random.Range(5, 10), Random.Range(15, 30));
        }
    }
}
