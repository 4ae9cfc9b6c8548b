/*
 * Turns its object 3 degrees about the vertical axis each physics step.
 */
using UnityEngine;

public class GallerySpin : MonoBehaviour {

	void FixedUpdate () {
		
		transform.Rotate(Vector3.up * 3.0f);
	
	}
}
