/*
 * Forwards ragdoll hits on other characters to the CarHandler on References.goat, with this body's
 * velocity and a chicken flag; fence hits only play a wood-break sound.
 */
using UnityEngine;

public class MansRagdollCollisionAI : MonoBehaviour {

	public Rigidbody _thisRigidbody; //Used to detect preiovus velocity before collision point
	
	private void OnCollisionEnter (Collision other)
	{
		// Comparing roots skips hits between limbs of the same character.
		if (other.gameObject.CompareTag("Mandems") && other.transform.root != this.transform.root) 
        {
            if (other.gameObject.name == "Chicken" || other.gameObject.name == "MissHen")
            {
                References.goat.GetComponent<CarHandler>().MansBruckMans(other.gameObject, true, _thisRigidbody.velocity);
            }
            else
            {
                References.goat.GetComponent<CarHandler>().MansBruckMans(other.gameObject, false, _thisRigidbody.velocity);
            }
		}
		else if(other.gameObject.CompareTag("Fence"))
			References.soundHandler.PlayWoodBreak();
	}
}
