/*
 * Returns area segments to the AreaSpawner found on GameLogic when a Recycle-tagged collider
 * enters, passing the collider's parent object.
 */
using UnityEngine;

public class RecycleArea : MonoBehaviour {

    public GameObject GameLogic;
    private AreaSpawner _areaSpawner;
    void Start()
    {
        _areaSpawner = GameLogic.GetComponent<AreaSpawner>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Recycle"))
        {
            _areaSpawner.RecycleThisArea(other.gameObject.transform.parent.gameObject);
        }
    }

}
