/*
 * 0.1 s after each enable, switches the canvas and its overrideSorting off and back on, leaving
 * both true.
 */
using UnityEngine;

public class CanvasBugFix : MonoBehaviour {

    public Canvas thisCanvas;

    void OnEnable()
    {
        Invoke("Fix", 0.1f);
    }
    void Fix()
    {
        thisCanvas.enabled = false;
        thisCanvas.enabled = true;
        thisCanvas.overrideSorting = false;
        thisCanvas.overrideSorting = true;
    }


}
