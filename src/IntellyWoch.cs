/*
 * Shows the live distance as metres on a watch text every 0.2 seconds, and shows a game object
 * with its animation from time to time. Both coroutine chains keep running until OnDisable stops
 * them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class IntellyWoch : MonoBehaviour {

	//-------------------VARIABLES --------------------------
	public Text disRan;
	public GameObject lolGO;
	public Animation lolAnim;

	void Start () 
	{
		StartCoroutine(UpdateWatchDistance());
		// Integer Random.Range excludes the upper bound, so the first appearance waits 3 to 29
		// whole seconds.
		StartCoroutine(PlayLolAnimation(Random.Range(3, 30)));
	}

	IEnumerator UpdateWatchDistance()
	{
		while(true == true)
		{
			yield return new WaitForSeconds(0.2f);
			disRan.text = UICurryGoat.FinalDistance() + "m";
		}
	}

	IEnumerator PlayLolAnimation(float delay)
	{
		yield return new WaitForSeconds(delay);
		lolGO.SetActive(true);
		lolAnim.Play();
		StartCoroutine(DrizzableLolGO(3.2f));
	}

	IEnumerator DrizzableLolGO(float delay)
	{
		yield return new WaitForSeconds(delay);
		lolGO.SetActive(false);
		StartCoroutine(PlayLolAnimation(Random.Range(15, 25)));
	}

	void OnDisable() 
	{
		StopAllCoroutines();
	}

}
