using UnityEngine;
using System.Collections;
using UnityEngine.UI; //for referencing on screen buttons

public class PostGameSpriteAI : MonoBehaviour
{
    bool startMoving;
    Vector3 positionToMoveTo;
    float timeToSpawn;
    Image imageCache;
    Canvas tempCanvas;
    int newLayer;

    public void Initialiser(float _timeToSpawn, Vector3 _positionToMoveTo
        )
    {
        tempCanvas = GetComponent<Canvas>();

        timeToSpawn = _timeToSpawn;
        positionToMoveTo = _positionToMoveTo;
        transform.localPosition = _positionToMoveTo;

        newLayer = (int)_positionToMoveTo.z;

        if (gameObject.activeSelf)
            StartCoroutine(DelayedSpriteEnabler(_timeToSpawn));
    }

    IEnumerator DelayedSpriteEnabler(float delayThyme)
    {
        yield return new WaitForSeconds(delayThyme);
        StartCoroutine(EnableSpriteAndStartMoving(0));
    }

    IEnumerator EnableSpriteAndStartMoving(float delay)
    {
        yield return new WaitForSeconds(delay);
        imageCache = GetComponent<Image>();
        //Hack to change the layer of rendering from the script (always rendered behind when I pass a new value)
        tempCanvas.overrideSorting = true;
        tempCanvas.sortingOrder = newLayer;
        imageCache.enabled = true;
        tempCanvas.overrideSorting = false;
    }
}
