/*
 * Each enable sets up one of two UI effects. A coin cycles sprite frames, spins, is launched by a
 * random 2D force and turns itself off after two seconds. A sparkle gets a random square size that
 * keeps pulsing while it orbits its parent. Update applies each frame's rotation for both, and
 * OnDisable stops every coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIParticleEffectCUSTOM : MonoBehaviour {
	public Image imageToAnimate;
	public AnimationType animationType;
		
	public enum AnimationType{
		COIN,
		SPARKLE
	}
		
	public Sprite[] animatedSprites;
	int spriteCount;
	float animationSpeed;
	public Rigidbody2D _thisRigidbody2D;
	
	
	void OnEnable(){
		switch(animationType){
			case AnimationType.COIN:
				spriteCount = animatedSprites.Length;
				// For coins this is both the frame delay, 0 to 0.01 seconds, and, times 1000 in
				// Update, the spin in degrees per frame.
				animationSpeed = Random.Range(0, 0.01F);
				StartCoroutine("AnimateSprite");
				transform.Rotate(new Vector3(0, 0, Random.Range(0, 1F)));
				StartCoroutine(StopAnimation(2F));
				break;
			case AnimationType.SPARKLE:
				// Integer Random.Range excludes the maximum, so sides are 3 to 9 and orbit speed
				// is 5 to 7 degrees per frame.
				Vector2 sparkleSize = new Vector2(Random.Range(3, 10), 0);
				sparkleSize.y = sparkleSize.x;
				imageToAnimate.rectTransform.sizeDelta = sparkleSize;
				animationSpeed = Random.Range(5, 8);
				StartCoroutine("AnimateSparkle");
				StartCoroutine(StopAnimationSparkle(2F));
				break;
		}
		if(animationType == AnimationType.COIN){
			// Integer ranges give x from -3000 to 2999 and y from 4000 to 6999, always upward.
			_thisRigidbody2D.AddForce(new Vector2(Random.Range(-3000, 3000),Random.Range(4000, 7000)));
		}
	}
		
	void OnDisable(){
		StopAllCoroutines();
	}
	
		
	IEnumerator StopAnimation(float delay){
		yield return new WaitForSeconds(delay);
		_thisRigidbody2D.velocity = Vector2.zero;
		StopAllCoroutines();
		gameObject.SetActive(false);
	}

	IEnumerator StopAnimationSparkle(float delay){
		yield return new WaitForSeconds(delay);
		// Stops the pulsing, but the sparkle stays active and Update keeps it orbiting.
		StopAllCoroutines();
	}


	void Start () {
		
	}
		
	void Update () {
		if(animationType == AnimationType.SPARKLE){
			transform.RotateAround(transform.parent.transform.position, Vector3.forward, -animationSpeed);
		}else{
			transform.RotateAround(transform.position, Vector3.forward, animationSpeed * 1000);
		}
	}
		
	IEnumerator AnimateSprite(){
		for(int i = 0; i < spriteCount; i ++){
			imageToAnimate.sprite = animatedSprites[i];
			yield return new WaitForSeconds(animationSpeed);
			if(i == spriteCount-1){
				// Setting -1 makes the increment return to frame 0, so frames loop until stopped.
				i = -1;
			}
		}
	}
		
	IEnumerator AnimateSparkle(){
		// Grows to four times the start size and back at 200 units per second; a size of 5 pulses
		// between 5 and 20.
		Vector2 tempHigh = imageToAnimate.rectTransform.sizeDelta * 4;
		Vector2 tempOriginal = tempHigh/4;
		for(int i = 0; i < 2; i ++){
			while(imageToAnimate.rectTransform.sizeDelta.y != tempHigh.y){
				imageToAnimate.rectTransform.sizeDelta = Vector2.MoveTowards(imageToAnimate.rectTransform.sizeDelta, tempHigh, Time.deltaTime * 200);
				yield return null;
			}
			while(imageToAnimate.rectTransform.sizeDelta.y != tempOriginal.y){
				imageToAnimate.rectTransform.sizeDelta = Vector2.MoveTowards(imageToAnimate.rectTransform.sizeDelta, tempOriginal, Time.deltaTime * 200);
				yield return null;
			}
			yield return new WaitForSeconds(0.1F);
			// Resetting i to 0 before the increment keeps it below 2, so pulses repeat until
			// stopped.
			i = 0;
		}
	}
}
