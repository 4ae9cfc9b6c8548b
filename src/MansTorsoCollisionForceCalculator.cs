/*
 * Spawns a smoke puff where this body part hits the ground hard enough.
 */
using UnityEngine;
using System.Collections;

public class MansTorsoCollisionForceCalculator : MonoBehaviour {

	public Rigidbody _thisRigidbody; //Used to detect preiovus velocity before collision point
	
	private void OnCollisionEnter(Collision collision) 
	{
		if (collision.gameObject.CompareTag("OptimisedGround"))
		{
			StartCoroutine("OnImpulse");
		}
	}
	
	/// <summary>
	/// Compares the velocity at contact with the velocity three frames later, so a drop from
	/// (0,-3,0) to (0,-1.5,0) gives 1.5, which is above 0.8 and spawns smoke.
	/// </summary>
	IEnumerator OnImpulse()
	{
		Vector3 initialVelocity = _thisRigidbody.velocity;
		
		yield return null;
		yield return null;
		yield return null;
		
		Vector3 newVelocity = _thisRigidbody.velocity;
		Vector3 result = initialVelocity - newVelocity;
		
		if (result.magnitude > 0.8f)
		{
			//Spawn enviro smoke
			ParticleEffectsSpawner._thisParticleFXSpawner.SpawnSmokePuff(this.transform.position);
		}
	}
}
