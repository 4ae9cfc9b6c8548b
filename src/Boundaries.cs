/*
 * A trigger volume that teleports the goat to a reset point whenever anything enters it.
 */
using UnityEngine;

public class Boundaries : MonoBehaviour {

    public Transform _left;
    public Transform _right;

    private Vector3 positionToReset;



    void Awake()
    {
        // An object named "LeftBarrier" uses _left and any other name uses _right. The position is
        // captured only once, so later moves of those transforms have no effect.
        if (name == "LeftBarrier")
        {
            positionToReset = _left.position;
        }
        else {

            positionToReset = _right.position;
        }
    }



    void OnTriggerEnter(Collider other)
    {
        
        
        References.goat.transform.position = positionToReset;

    }


}
