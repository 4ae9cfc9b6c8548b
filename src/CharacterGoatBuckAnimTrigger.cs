/*
 * After each frame's updates, keeps this transform at the parent's position moved 13 units back
 * along the z axis.
 */
using UnityEngine;

public class CharacterGoatBuckAnimTrigger : MonoBehaviour
{
	public Transform _thisTransform;
	public Transform _parentTransform;
	
	// Update is called once per frame
	void LateUpdate ()
	{
		_thisTransform.position = new Vector3(_parentTransform.position.x, _parentTransform.position.y, _parentTransform.position.z - 13);
	}
}
