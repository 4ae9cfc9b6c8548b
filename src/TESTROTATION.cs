/*
 * Each frame, turns this object smoothly to face qwedfs across the horizontal plane, ignoring any
 * difference in height.
 */
using UnityEngine;

public class TESTROTATION : MonoBehaviour {

	public Transform qwedfs;
	Vector3 spareVector;
	Quaternion _lookRotation;
	Vector3 _direction;

	void Update () {
		_direction = (qwedfs.position - transform.position).normalized;
		_direction.y = 0;

		_lookRotation = Quaternion.LookRotation (_direction);

		transform.rotation = Quaternion.Slerp (transform.rotation, _lookRotation, Time.deltaTime * 10);
	}
}
