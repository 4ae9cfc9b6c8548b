/*
 * Plays a named clip on the attached Animation, either forward from its start or backward from its
 * end.
 */
using UnityEngine;

public class PlayAnimationHelper : MonoBehaviour
{

    Animation animComponent;
    void Start()
    {
        animComponent = GetComponent<Animation>();
    }

    void Update()
    {

    }

    public void PlayAnimation(string clip)
    {
        animComponent[clip].speed = 1;

        animComponent[clip].time = 0;
        animComponent.Play(clip);

    }

    public void PlayAnimationReverse(string clip)
    {
        // A negative speed makes time count down, so time is set to the clip's length first.
        // Starting at 0 would end the clip at once.
        animComponent[clip].speed = -1;

        animComponent[clip].time = animComponent[clip].length;
        animComponent.Play(clip);

    }

}
