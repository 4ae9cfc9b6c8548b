/*
 * Holding Up raises the material's "_blurSizeXY" by one per second, capped at 20. Holding Down
 * lowers it, floored at 0, and OnGUI shows the current value.
 */
using UnityEngine;

public class BlurControl : MonoBehaviour {

	float value =  0.0f;
	
	void Start () {
		value =  0.0f;
		transform.GetComponent<Renderer>().material.SetFloat("_blurSizeXY", value);
	}
	

	void Update () {

		if (Input.GetButton("Up")) {
			value += Time.deltaTime ;
			if (value > 20.0f) 
				// it is optional limit the maximum value of the blur parameter
				
				value =  20.0f;
			transform.GetComponent<Renderer>().material.SetFloat("_blurSizeXY", value);
		}
		
		else if(Input.GetButton("Down")) {
			// Below 20, which is every value reachable here, the remainder leaves the value
			// unchanged; negatives are then clamped to 0.
			value = (value - Time.deltaTime)%20.0f; 
			if ( value < 0.0f)
				value = 0.0f;
			transform.GetComponent<Renderer>().material.SetFloat("_blurSizeXY", value);
		}
	}
	
	void OnGUI () {
		GUI.TextArea(new Rect(10, 10, 200, 50), "Press the 'Up' and 'Down' arrows \nto interact with the blur plane\nCurrent value: " + value );
	}
	

}
