/*
 * Orbits this object around its parent about world up, 0.3 degrees per physics step.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleCamAnimation : MonoBehaviour {

	Transform _parent;

	private void Start () {
		_parent = transform.parent.transform;
	}

	void FixedUpdate () {
		transform.RotateAround (_parent.position, Vector3.up, 0.3f);
	}
}
