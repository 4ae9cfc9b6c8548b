/*
 * Switches a police light object and the siren audio source held by SaveAndLoadItemsChosen on and
 * off together.
 */
using UnityEngine;

public class PoliceGoatSirenAI : MonoBehaviour
{

    bool sirenOff;

    GameObject policeLights;


    // Use this for initialization
    void Start()
    {
        // Finds the child path PoliceLight/A under the audio source's transform.
        policeLights = SaveAndLoadItemsChosen._thisSaveAndLoadItemsChosen.PohLeaseHatAudioSource.transform.FindChild("PoliceLight").FindChild("A").gameObject;
    }



    public void TurnOnOffPoliceSirens()
    {
        // sirenOff starts false, so the first call turns lights and sound off and the next call
        // turns them back on.
        if (sirenOff)
        {
            policeLights.SetActive(true);
            SaveAndLoadItemsChosen._thisSaveAndLoadItemsChosen.PohLeaseHatAudioSource.Play();
        }
        else
        {
            policeLights.SetActive(false);
            SaveAndLoadItemsChosen._thisSaveAndLoadItemsChosen.PohLeaseHatAudioSource.Stop();
        }

        sirenOff = !sirenOff;
    }
}
