/*
 * Fades the alpha of either an Image or a RawImage using one of several indexed presets. Start
 * picks the target: the Image if it is set, otherwise the RawImage. A fade runs in a coroutine,
 * and new requests are ignored until that fade finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI; 
public class AnimateAlpha : MonoBehaviour
{

    /// <summary>
    /// All four arrays are read at the same index, so each one needs an entry for every animation
    /// number passed in.
    /// </summary>
    public float[] delay;
    public float[] duration; 
    public float[] startValue;
    public float[] endValue;
    public Image imageToAnimateAlpha;
    public RawImage rawImageToAnimateAlpha; 
    private int animNumber;
    private bool currentlyAnimating;
    private Color colorToChange;
    private bool animateRegularImage = true;

    public void Start()
    {
        if (imageToAnimateAlpha != null)
        {
            colorToChange = imageToAnimateAlpha.color;
        }
        else
        {
            colorToChange = rawImageToAnimateAlpha.color;
        }

        animateRegularImage = imageToAnimateAlpha != null ? true : false; 
    }

    /// <summary>
    /// While a fade runs, calls are dropped, not queued.
    /// </summary>
    public void BeginAlphaLerpingUNINTERRUPTED(int _animNum)
    {
        if (currentlyAnimating == false)
        {
            animNumber = _animNum; 
            StopAllCoroutines();
            currentlyAnimating = true;
            StartCoroutine(AlphaLerp());
        }
   
    }

    public IEnumerator AlphaLerp()
    {
     
        yield return new WaitForSeconds(delay[animNumber]);
    
        Color tempColor = colorToChange;
    
        tempColor.a = startValue[animNumber];
    
        colorToChange = tempColor;

        // The rate is the full 0→1 range per duration. With a duration of 0.5, alpha moves 2 per
        // second, so a fade from 0.2 to 0.8 takes 0.3 s.
        float tempDuration = 1 / duration[animNumber];


        // MoveTowards clamps at endValue, so the loop ends on an exact match. If start equals end,
        // the loop never runs and the graphic keeps its old alpha.
        while (colorToChange.a != endValue[animNumber])
        {

            tempColor.a = Mathf.MoveTowards(tempColor.a, endValue[animNumber], Time.deltaTime * tempDuration);
    
            colorToChange = tempColor;

            if (animateRegularImage)
            {

                imageToAnimateAlpha.color = colorToChange;
            }
            else
            {
                rawImageToAnimateAlpha.color = colorToChange;
            }
            yield return null;
        }
        currentlyAnimating = false; 
    
    }

}
