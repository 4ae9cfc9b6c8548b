/*
 * Spins a model's rigidbody about the vertical axis with horizontal drags. Drags take effect only
 * after BeginUpdating is called, and lifting the finger turns this off again.
 */
using UnityEngine;

public class Rotate3DModel : MonoBehaviour
{
    bool beginUpdating;

    private Vector2 startPos;
    public Rigidbody goatRigidbodyCache;
    void Awake()
    {
        beginUpdating = false;
    }

    void Update()
    {

        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    startPos = touch.position;
                    break;
                case TouchPhase.Moved:
                    if (beginUpdating)
                    {
                        // A drag of 40 pixels to the right applies -20 torque about Y.
                        goatRigidbodyCache.AddTorque(0,-touch.deltaPosition.x/2f,0);
                        // Zeroes the X and Z rotation so the model can only turn about its
                        // vertical axis.
                        goatRigidbodyCache.transform.eulerAngles = new Vector3(0, goatRigidbodyCache.transform.eulerAngles.y, 0);
                    }
                    break;
                case TouchPhase.Ended:
                    beginUpdating = false;
                    break;
            }
        }
    }

    void LateUpdate()
    {

    }

    public void BeginUpdating()
    {
        beginUpdating = true;
    }

}
