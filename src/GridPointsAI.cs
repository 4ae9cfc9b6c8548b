/*
 * Fades a UI Text popup and then hides it. Each enable resets the text to opaque white and holds
 * it for one second. After that, Update lowers alpha by 0.03 per frame until a two-second
 * coroutine deactivates the object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GridPointsAI : MonoBehaviour
{
    bool aboutToDrizzable = false;
    void Awake()
    {
        thisText = gameObject.GetComponent<Text>();
    }

    bool holdTight = false;
    Text thisText;
    Color clearColor;
    void OnEnable()
    {
        // A re-enable before the two-second timer fires stops that timer, so the old timer cannot
        // hide the new popup early.
        if (aboutToDrizzable)
        {
            StopAllCoroutines();
            holdTight = false;
        }

        holdTight = true;
        clearColor = Color.white;
        thisText.color = clearColor;
        StartCoroutine(UnHoldTight(1f));
        StartCoroutine(DrizzableMe(2f));

        aboutToDrizzable = true;
    }

    IEnumerator UnHoldTight(float delay)
    {
        yield return new WaitForSeconds(delay);
        holdTight = false;
    }

    void Update()
    {
        if (!holdTight)
        {
            // At 0.03 per frame, alpha goes from 1 to at or below zero in 34 frames. After that it
            // keeps dropping below zero until the object is deactivated.
            clearColor.a -= 0.03f;
            thisText.color = clearColor;
        }
    }

    IEnumerator DrizzableMe(float delay)
    {
        yield return new WaitForSeconds(delay);
        aboutToDrizzable = false;
        gameObject.SetActive(false);
    }

}
