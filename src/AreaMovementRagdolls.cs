/*
 * Moves the object along negative z at AreaMovement.speed scaled by a multiplier, which ramps from
 * 0 to 1 after every enable so the object eases up to full speed.
 */
using UnityEngine;
using System.Collections;

public class AreaMovementRagdolls : MonoBehaviour
{

    public static float OriginalSpeed
    {
        get
        {
            return 26;
        }
    }

    private float dragMultiplier = 0;

	void OnAwake ()
	{
	
	}

	void OnEnable ()
	{
	    // Resetting here makes each reactivation start again from standstill.
	    dragMultiplier = 0;
	    StartCoroutine(DragSmoothIncrementor());
	}

	void Update ()
	{
        transform.position =new Vector3(transform.position.x, transform.position.y, Mathf.Lerp(transform.position.z, transform.position.z - AreaMovement.speed * dragMultiplier, Time.deltaTime));
	}

    IEnumerator DragSmoothIncrementor()
    {
        
      
        while (dragMultiplier != 1)
        {
            // At 0.8 per second the ramp takes 1.25 s. MoveTowards lands exactly on 1, which ends
            // the loop.
            dragMultiplier = Mathf.MoveTowards(dragMultiplier, 1, Time.deltaTime * 0.8f);
            yield return null;
        }
    }

   
}
