/*
 * Pushes a pooled obstacle along z at -30 minus AreaMovement.speed each physics step, keeping its
 * own vertical velocity, and returns it to the pool three seconds after each enable.
 */
using UnityEngine;
using System.Collections;
using EZ_Pooling;

public class ObstacleAI : MonoBehaviour {

	private Rigidbody _thisRigidbody;
	private float constantVelocity = -30f;

	void OnEnable () {
		_thisRigidbody = GetComponent<Rigidbody> ();
		StartCoroutine(DespawnThis(3f));
	}

	void OnDisable (){
		StopAllCoroutines ();
	}

	IEnumerator DespawnThis(float delay){
		yield return new WaitForSeconds (delay);
		_thisRigidbody.velocity = Vector3.zero;
		EZ_PoolManager.Despawn (transform);
	}

	void FixedUpdate () {
		_thisRigidbody.velocity = new Vector3 (0, _thisRigidbody.velocity.y, constantVelocity - AreaMovement.speed);

	}

}
