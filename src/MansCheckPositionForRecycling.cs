/*
 * While the object is enabled, checks every half second whether it has dropped below y -25 or
 * passed z -100. When either happens, it despawns the object's root through EZ_PoolManager.
 */
using UnityEngine;
using System.Collections;
using EZ_Pooling;

public class MansCheckPositionForRecycling : MonoBehaviour {

	public Transform _thisTransform;

	void OnEnable()
	{
		StartCoroutine(CheckPositionRecycling());
	}

	IEnumerator CheckPositionRecycling()
	{
		yield return new WaitForSeconds(0.5f);

		if(_thisTransform.position.y < -25 || _thisTransform.position.z < -100)
		{
			EZ_PoolManager.Despawn(transform.root);
		}
		else
		{
			StartCoroutine(CheckPositionRecycling());
		}
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}
}
