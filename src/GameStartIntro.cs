/*
 * Plays a random intro clip when the scene starts and waits for it to finish. Outside the tutorial
 * it then reveals the spinning coin and challenges and enables the four spawners after a delay. In
 * the tutorial the spawners stay off until TutorialCompreteBeginGayme or the two StartSpawning
 * methods switch them on.
 */
using UnityEngine;
using System.Collections;

//FOR DOING INTRO ANIMATIONS AND LOOPING THEM UNTIL LEVEL IS DONE. - ALSO FOR SPAWNING IN OBSTACLES WTIH A PAUSE AT THE SAME TIME

public class GameStartIntro : MonoBehaviour {

    public Animation introAnimationComponent;
    public AnimationClip[] animations;

    public ObstacleSpawner obstacleSpawner;
    public Coins coins;
    public MansSpawner mansSpawner;
    public MagnetSpawner magnetSpawner;
    private int AnimationToPlay;
    public static int AnimRange_Start = 0;
    public static int AnimRange_End = 1;

    public static GameStartIntro _thisGameStartIntro;
    public GameObject coin3DSpinning;
    public GameObject arcadeButtons;

	public GameObject challengesGO;

    private void Awake()
    {
        _thisGameStartIntro = this;
		// Only scene index 2 sets up arcade buttons and ads. The ViewTut check runs after the
		// ArcadeButtons check, so a ViewTut of 1 hides the buttons even when they were just
		// enabled. A ViewTut of 0 shows a banner ad.
		if (SaveLoadedLevel.GetCurrentScene() == 2) {

			if( PlayerPrefs.GetInt ("ArcadeButtons") == 1){
				arcadeButtons.SetActive(true);
			}

			if(PlayerPrefs.GetInt("ViewTut") == 1)
			{
				arcadeButtons.SetActive(false);
			}

			if (PlayerPrefs.GetInt ("ViewTut") == 0) {
				AdHandler._thisAdHandler.ShowBannerAd ();
			}
		}

    }

    public void EnableArcadeButtons()
    {
        arcadeButtons.gameObject.SetActive(true);
    }

    IEnumerator Coin3DAwake(float delay)
    {
        yield return new WaitForSeconds(delay);
        coin3DSpinning.SetActive(true);
    }

    void Start ()
    {
        // The integer overload excludes the upper bound, so the default range of 0 to 1 always
        // picks clip 0.
        AnimationToPlay = Random.Range(AnimRange_Start, AnimRange_End);

        introAnimationComponent.Play(animations[AnimationToPlay].name);
        StartCoroutine(waitForIntroAnimation());
	}

    IEnumerator waitForIntroAnimation()
    {
        while (introAnimationComponent.isPlaying)
        {
            // Yielding a plain object waits one frame, so this polls until the clip stops.
            yield return introAnimationComponent;
        }

		if (!References.tutorialPlay) {

			// The coin appears 3.5 seconds from now and the spawners after 2 seconds, both timed
			// from the end of the intro.
			StartCoroutine (Coin3DAwake (3.5f));

			challengesGO.SetActive (true);

			yield return new WaitForSeconds (2.0f);
			

			obstacleSpawner.enabled = true;
			coins.enabled = true;
			mansSpawner.enabled = true;
			magnetSpawner.enabled = true;
		} 
    }

    public void StartSpawningMans(bool startNow)
    {
        mansSpawner.enabled = startNow ? true : false;
    }

    public void StartSpawningCrates(bool startNow)
    {
        obstacleSpawner.enabled = startNow ? true : false;
    }

    public void TutorialCompreteBeginGayme()
    {
        obstacleSpawner.enabled = true;
        coins.enabled = true;
        mansSpawner.enabled = true;
        magnetSpawner.enabled = true;
    }
}
