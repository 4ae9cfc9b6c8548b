/*
 * Turns horizontal touch swipes near the bottom of the screen into screen changes. On a long
 * enough swipe it shifts every menu button's position index by one. It also eases the camera
 * toward a target transform. Static fields expose the instance, the button anchor transforms and
 * five animation-finished flags to other scripts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MenuSwipe : MonoBehaviour
{
    Touch touch;
    public Vector2 startPos;
    public Vector2 direction;
    public bool directionChosen;

    public Transform[] _menuButtonPositions;
    public static Transform[] menuButtonPositions;
    /// <summary>
    /// Awake sets all five flags to true, and CanWeAnimateButtons requires every one of them to be
    /// true.
    /// </summary>
    public static bool[] allMenuButtonsFinishedAnimating = new bool[5];

    public GameObject[] menuButtons;
    public ButtonEnums[] menuButtonScripts;


    public Camera _thisCam;

    public Transform _camPositionsHOME;
    public Transform _camPositionsGALLERY;
    public Transform _camPositionsSETTINGS;
    public Transform _camPositionsSHOP;
    public Transform _camPositionsSOCIAL;
    private float timeEnded;
    private float timeNow;

    public static MenuSwipe _thisMenuSwipe;

    private bool reverseDirection;

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount > 0)
        {
            touch = Input.GetTouch(0);

            switch (touch.phase)
            {
                // A new touch records its origin. Direction is recomputed from that origin on each
                // move.
                case TouchPhase.Began:
                    startPos = touch.position;
                    directionChosen = false;
                    break;

                case TouchPhase.Moved:
                    direction = touch.position - startPos;
                    break;

                case TouchPhase.Ended:
                    // Swipes count only when they start in the bottom eighth of the height, using
                    // integer division. For example, a height of 1920 gives 240 pixels.
                    if (startPos.y < Screen.currentResolution.height / 8)
                    {
                        directionChosen = true;
                        if(direction.x < 0)
                        {
                            reverseDirection = true;
                        }
                        else
                        {
                            reverseDirection = false;
                        }
                        // The absolute value is compared against 10% of the width, and the sign is
                        // restored afterward. For example, with a width of 1080 the threshold is
                        // 108. A swipe of -150 passes the check and goes back to -150, so
                        // DetermineDirectionMoved adds 1.
                        direction.x = direction.x < 0 ? direction.x * -1 : direction.x;
                        if (direction.x > Screen.width*0.1f)
                        {
                            print(direction.x);
                            if(reverseDirection)
                            {
                                reverseDirection = false;
                                direction.x = -direction.x;
                            }
                            DetermineDirectionMoved();
                        }
                    }
                    break;
            }
        }
        else
        {
            // Clears x while no finger is down, so a later tap with no Moved phase does not reuse
            // the previous swipe's vector.
            direction.x = 0;
        }
    }

    /// <summary>
    /// Returns false if any button still reports that it is animating.
    /// </summary>
    public static bool CanWeAnimateButtons()
    {
        bool allFinished = true;
        for (int i = 0; i < allMenuButtonsFinishedAnimating.Length; i++)
        {
            if (allMenuButtonsFinishedAnimating[i] == false)
                allFinished = false;
        }
        return allFinished;
    }

    /// <summary>
    /// For n steps, the first n-1 add to CurrentPositionMulti and the last adds to CurrentPosition
    /// on every button. For example, n = 3 adds 2 to CurrentPositionMulti and 1 to CurrentPosition.
    /// An n of zero or less changes nothing.
    /// </summary>
    public void MenuButtonChangeScreen(int numOfPositionsToMove)
    {
        for (int i = 0; i < numOfPositionsToMove; i++)
        {
            for (int x = 0; x < menuButtonScripts.Length; x++)
            {
                if(i<numOfPositionsToMove-1)
                {
                    menuButtonScripts[x].CurrentPositionMulti += 1;
                }
                else
                {
                    menuButtonScripts[x].CurrentPosition += 1;
                }
            }
        }
    }

    /// <summary>
    /// A leftward swipe (negative x) adds one to every button's CurrentPosition, and a rightward
    /// swipe subtracts one. An x of exactly 0 does nothing.
    /// </summary>
    private void DetermineDirectionMoved()
    {
        if (direction.x < 0)
        {
            for (int x = 0; x < menuButtonScripts.Length; x++)
            {
                menuButtonScripts[x].CurrentPosition += 1;
            }

        }
        else if (direction.x > 0)
        {
            for (int x = 0; x < menuButtonScripts.Length; x++)
            {
                menuButtonScripts[x].CurrentPosition -= 1;
            }
        }
    }


    void Awake()
    {
        _thisMenuSwipe = this;
        reverseDirection = false;
        for (int i = 0; i < allMenuButtonsFinishedAnimating.Length; i++)
        {
            allMenuButtonsFinishedAnimating[i] = true;
        }

        timeEnded = Time.time;
        // Copies the inspector array into the static field so other scripts can reach the anchors.
        menuButtonPositions = _menuButtonPositions;
    }

    void HandleInput()
    {
        if (Input.touchCount == 0)
            return;
    }

    public void StartMoveCamAnimation(Transform camTransform)
    {

        // Cancels both the position and rotation coroutines of any earlier move, so two targets do
        // not fight over the camera.
        StopAllCoroutines();
        StartCoroutine(MoveCam(camTransform));
    }

    public IEnumerator MoveCam(Transform camMoveTo)
    {
        StartCoroutine(MoveCamRot(camMoveTo.transform.rotation));
        while (_thisCam.transform.position != camMoveTo.position)
        {
            // Moves a 3×deltaTime share of the remaining distance each frame. The loop ends once
            // Unity's approximate Vector3 equality treats the positions as equal.
            _thisCam.transform.position = Vector3.Lerp(_thisCam.transform.position, camMoveTo.transform.position, Time.deltaTime * 3f);
            yield return null;
        }
    }

    public IEnumerator MoveCamRot(Quaternion rot)
    {
        while (_thisCam.transform.rotation != rot)
        {
            // Rotation eases more slowly than position, at 2×deltaTime. The loop ends when the
            // rotations compare equal under Quaternion's approximate equality.
            _thisCam.transform.rotation = Quaternion.Lerp(_thisCam.transform.rotation, rot, Time.deltaTime * 2f);
            yield return null;
        }
    }



}
