/*
 * Plays button, coin and error clips through one AudioSource. The static reference is set in
 * Awake, so the instance whose Awake ran last is the one reached through it.
 */
using UnityEngine;

public class ButtonSoundFX : MonoBehaviour {
public AudioSource _thisAudioSource;
 
    public AudioClip _shortAC;
    public AudioClip _longAC;
    public AudioClip _coinsSFX;
    public AudioClip _errorSFX;

public static ButtonSoundFX _thisSoundFX;

/// <summary>
/// PlayOneShot layers clips, so rapid presses overlap instead of cutting each other off.
/// </summary>
public void PlayShort()
{
    _thisAudioSource.PlayOneShot(_shortAC);
}

    public void PlayLong() {
        _thisAudioSource.PlayOneShot(_longAC);
    }
    public void PlayCoinsSFX()
    {
        _thisAudioSource.PlayOneShot(_coinsSFX);
    }
    public void PlayErrorSFX()
    {
        _thisAudioSource.PlayOneShot(_errorSFX);
    }
    void Awake()
    {
        _thisSoundFX = this; 
    }
}
