/*
 * Spins a halo every frame. After 2 seconds it unparents the halo, stops its animation and lifts
 * it at one unit per second to height 10, then destroys it.
 */
using System.Collections;
using UnityEngine;

public class HaloRingMoveUp : MonoBehaviour
{
    public Transform thisTransform;
    public Animation drizzableThisAnim;
    private float    tempYPos;

	// Use this for initialization
	void Start ()
	{
	    StartCoroutine(MoveHaloUp());
	}

    void Update()
    {
        thisTransform.Rotate(new Vector3(3f, 3f, 0f));
    }

    private IEnumerator MoveHaloUp()
    {
        yield return new WaitForSeconds(2f);
        // Unparenting first makes the rise happen in world space, separate from whatever the halo
        // was attached to.
        thisTransform.SetParent(null);
        drizzableThisAnim.enabled = false;
        tempYPos = thisTransform.position.y;
        while (thisTransform.position.y < 10)
        {
            tempYPos = Mathf.MoveTowards(tempYPos, 10, Time.deltaTime);
            thisTransform.position = new Vector3(thisTransform.position.x, tempYPos, thisTransform.position.z);
            yield return null;
        }
        Destroy(gameObject);
    }
}
