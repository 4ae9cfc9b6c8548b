/*
 * Plays a randomly chosen idle animation on the menu goat, first after 5 seconds and then every 10
 * to 30 seconds.
 */
using System.Collections;
using UnityEngine;

public class GoatMenuIdleAnimationRotator : MonoBehaviour
{
    public Animator      amimator;
    private float delayTillNextAnimation = 5f;

    private int[] AnimHashs = new int[]
    {
        Animator.StringToHash("Look Right Stump"),
        Animator.StringToHash("Pick Up Grass")
    };

	// Use this for initialization
	void Start () {
		StartCoroutine(AnimLoop());
	}

    IEnumerator AnimLoop()
    {
        while (true)
        {
            yield return new WaitForSeconds(delayTillNextAnimation);
            delayTillNextAnimation = Random.Range(10f, 30f);
            // Integer Random.Range excludes its maximum, so 0 to 2 picks index 0 or 1 of the two
            // clips.
            amimator.Play(AnimHashs[Random.Range(0, 2)]);
        }
    }
}
