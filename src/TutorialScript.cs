/*
 * Reacts to the first touch only: moveLeft starts false, so a touch on the right half is awaited
 * first, then one on the left, alternating and logging each.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialScript : MonoBehaviour {

	public Image leftHand;
	public Image rightHand;

	public Sprite leftBlack;
	public Sprite rightBlack;

	bool moveLeft;
	
	// Update is called once per frame
	void Update () {

		if (Input.touchCount !=0) {

			if (moveLeft) {//Tutorial part1
							
				if (Input.GetTouch (0).position.x < Screen.currentResolution.width / 2) {
					print ("Left touched");
					moveLeft = false;
				}
			} else {
				if (Input.GetTouch (0).position.x > Screen.currentResolution.width / 2) {
					print ("Right touched");
					moveLeft = true;
				}
			}
		}
	}
}
