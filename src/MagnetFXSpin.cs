/*
 * Rotates this object by spinDirection times spinValue on every physics step.
 */
using UnityEngine;

public class MagnetFXSpin : MonoBehaviour {

	public Vector3 spinDirection;
	public float spinValue = 1.0f;

	void FixedUpdate () 
	{
		transform.Rotate(spinDirection * spinValue);
	}

}
