/*
 * Holds a Cloth reference from the inspector; Start does no work.
 */
using UnityEngine;

public class AttachColliderToCloth : MonoBehaviour
{
	public Cloth cloth;


	void Start ()
	{
		

    }
	
	
}
