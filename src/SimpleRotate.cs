using UnityEngine;

public class SimpleRotate : MonoBehaviour {

	public float rotateSpeed;

	void Update ()
	{
		// rotate around the up axis with the rotate speed modifier
		transform.Rotate (Vector3.up * rotateSpeed);
	}
}
