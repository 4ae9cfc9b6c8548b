/*
 * Plays the stadium crowd audio whenever a collider tagged Goat enters this trigger.
 */
using UnityEngine;

public class PumaStadiumCheer : MonoBehaviour
{
    public AudioSource stadiumAudioSource;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Goat"))
        {
            stadiumAudioSource.Play();
        }
    }
}
