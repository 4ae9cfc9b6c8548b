/*
 * Floating bonus-coin label: each enable puts it back at its parent's origin with opaque text,
 * then it rises and fades toward a transparent copy of its colour until it passes y 222, where it
 * turns itself off.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CharacterUnlockBonusCoinAI : MonoBehaviour {
	public Transform thisTransform;
	public Color thisColorWithAlpha;
	public Text thisText;
	float tempYPos;
	
	void OnEnable(){
		// An alpha of 2 makes the Lerp toward 0 take longer to drop below 1.
		thisColorWithAlpha.a = 2F;
		thisText.color = thisColorWithAlpha;
		thisColorWithAlpha.a = 0F;
		thisTransform.localPosition = Vector3.zero;
		tempYPos = 0;
		StopAllCoroutines();
		StartCoroutine(MoveUpAndAlphaOut());
	}
	
	public void SetNewCoinValue(string newValue){
		thisText.text = newValue;
	}
	
	IEnumerator MoveUpAndAlphaOut(){
		// The target is 240, but the loop stops once y passes 222.
		while(thisTransform.localPosition.y < 222){
			tempYPos = Mathf.MoveTowards(tempYPos, 240, Time.deltaTime * 150);
		    thisText.color = Color.Lerp(thisText.color, thisColorWithAlpha, Time.deltaTime*3);
			thisTransform.localPosition = new Vector3(thisTransform.localPosition.x, tempYPos, 0);
			yield return null;
		}
		gameObject.SetActive(false);
	}
}
