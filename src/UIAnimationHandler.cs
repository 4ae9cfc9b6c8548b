/*
 * Opens and closes four menu panels by playing their animations forwards or backwards. Each panel
 * has a flag that records whether it is currently open. Opening one panel starts coroutines that
 * reverse the other three, waits half a second, then plays the chosen panel forwards and sets its
 * flag. A reverse request on a panel that is not open does nothing, which makes these calls safe
 * to repeat. PlayHomeScreen reverses all four.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIAnimationHandler : MonoBehaviour 
{
	public Animation shopAnim;
	public Animation settingsAnim;
	public Animation galleryAnim;
	public Animation socialAnim;
	
	public AnimationClip shopClip;
	public AnimationClip settingsClip;
	public AnimationClip galleryClip;
	public AnimationClip socialClip;
	
	/// <summary>
	/// These flags are the only record of which panels are open. Reverse calls read them, and
	/// forward calls set them only after the half-second wait.
	/// </summary>
	private bool shopPlayed;
	private bool settingsPlayed;
	private bool galleryPlayed;
	private bool socialPlayed;
	
	
	void Awake()
	{
		shopPlayed = false;
		settingsPlayed = false;
		socialPlayed = false;
		galleryPlayed = false;
	}
	
	public IEnumerator PlayShop(bool reverseAnim)
	{
		if (reverseAnim)
		{
			if (shopPlayed)
			{
			    shopPlayed = false;
			    // A speed of -1 runs the MENU_Shop state backwards. The state name must match a
			    // clip on shopAnim, or the indexer has no state to return.
			    shopAnim["MENU_Shop"].speed = -1;
			    // If the clip is still playing, reversal continues from its current time.
			    // Otherwise playback jumps to the clip's end so that running backwards rewinds the
			    // whole clip.
			    if (!shopAnim.isPlaying)
			    {
				    shopAnim["MENU_Shop"].time = shopClip.length;
			    }
			    shopAnim.Play();
			}
		}
		else
		{
		
		    StartCoroutine(PlayGallery(true));
		    StartCoroutine(PlaySocial(true));
		    StartCoroutine(PlaySettings(true));


		    shopAnim["MENU_Shop"].speed = 1;
		    // The other panels' reverse coroutines run during this wait, so they have begun
		    // closing before the shop plays.
		    yield return new WaitForSeconds(.5f);
		
		    // The second PlaySettings(true) call closes the settings panel only if it was opened
		    // during the wait. Otherwise its flag is false and the call does nothing.
		    StartCoroutine(PlaySettings(true));
		    shopAnim.Play();
		    shopPlayed = true;
		}
	}
	
	public IEnumerator PlaySettings(bool reverseAnim)
	{
		if (reverseAnim)
		{
			if (settingsPlayed)
			{
			    settingsPlayed = false;
			    settingsAnim["MENU_Settings"].speed = -1;
			    if (!settingsAnim.isPlaying)
			    {
				    settingsAnim["MENU_Settings"].time = settingsClip.length;
			    }
			    settingsAnim.Play();
		    }
		}
		else
		{
		    StartCoroutine(PlayGallery(true));
		    StartCoroutine(PlayShop(true));
		    StartCoroutine(PlaySocial(true));
		    settingsAnim["MENU_Settings"].speed = 1;
		    yield return new WaitForSeconds(.5f);
		
		    // As in PlayShop, this repeat reverse catches a shop panel opened during the
		    // half-second wait.
		    StartCoroutine(PlayShop(true));
		    settingsAnim.Play();
		    settingsPlayed = true;
	    }
	}
	
	public IEnumerator PlayGallery(bool reverseAnim)
	{
		if (reverseAnim)
		{
			if (galleryPlayed)
			{
			    galleryPlayed = false;
			    galleryAnim["MENU_Gallery"].speed = -1;
			    if (!galleryAnim.isPlaying)
			    {
				    galleryAnim["MENU_Gallery"].time = galleryClip.length;
			    }
			    galleryAnim.Play();
		    }
		}
		else
		{
		    StartCoroutine(PlayShop(true));
		    StartCoroutine(PlaySettings(true));
		    StartCoroutine(PlaySocial(true));
		    galleryAnim["MENU_Gallery"].speed = 1;
		    yield return new WaitForSeconds(.5f);
		
		    galleryAnim.Play();
		    galleryPlayed = true;
	    }
	}
	
	public IEnumerator PlaySocial(bool reverseAnim)
	{
		if (reverseAnim)
		{
			if (socialPlayed)
			{
			    socialPlayed = false;
			    socialAnim["MENU_Social"].speed = -1;
			    if (!socialAnim.isPlaying)
			    {
				    socialAnim["MENU_Social"].time = socialClip.length;
			    }
			    socialAnim.Play();
		    }
		}
		else
		{
		    StartCoroutine(PlayShop(true));
		    StartCoroutine(PlaySettings(true));
		    StartCoroutine(PlayGallery(true));
		    socialAnim["MENU_Social"].speed = 1;
		    yield return new WaitForSeconds(.5f);
		
		    socialAnim.Play();
		    socialPlayed = true;
	    }
	}
	
	public IEnumerator PlayHomeScreen()
	{
		StartCoroutine(PlayShop(true));
		StartCoroutine(PlaySettings(true));
		StartCoroutine(PlaySocial(true));
		StartCoroutine(PlayGallery(true));
		// All four reverse coroutines are started without waiting. The single null yield only
		// makes this method a coroutine.
		yield return null;
	}
}
