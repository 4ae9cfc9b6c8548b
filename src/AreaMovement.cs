/*
 * Moves the object along negative z every frame at the shared static speed.
 */
using UnityEngine;

public class AreaMovement : MonoBehaviour
{
    public float tempSpeed;
    public static float speed = 24.5f;
    private Vector3 worldPosition;

    public static float OriginalSpeed
    {
        get
        {
            return 24.5f;
        }
    }

	void OnEnable () {
	    worldPosition = transform.position;
	}
	
	void Update () {
	    // A Lerp from z toward z−speed with t=deltaTime steps by speed×deltaTime, so at 24.5 the
	    // object moves 24.5 units per second.
	    transform.position =new Vector3(transform.position.x, transform.position.y, Mathf.Lerp(transform.position.z, transform.position.z - speed, Time.deltaTime));
	}

   
        
}
