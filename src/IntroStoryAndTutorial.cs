/*
 * Drives the intro story and the tutorial. A typewriter coroutine reveals the goat's lines, and
 * each tap on the continue buttons (SkipToNextText) moves on to the next story line. After the
 * last story line comes a left/right touch tutorial (TouchTutDone), followed by staged interactive
 * steps. The canSkip flag and the disabled buttons block taps while text is still typing;
 * AnimateText restores both when it finishes. Stages 0 and 1 spawn people or crates for ten
 * seconds, then timed coroutines advance the stage and type the next line. The final stage clears
 * the ViewTut preference and reloads Main.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class IntroStoryAndTutorial : MonoBehaviour {

	//----------------------VARIABLES ------------------------------
	public Text goatTalkingText;
	public Animation _thisAnimation;
	/// <summary>
	/// Set false when a tap is accepted and true when typing ends, so one tap advances only once.
	/// </summary>
	bool canSkip;
	bool leftSideFillAnimated;
	/// <summary>
	/// Makes only the first AnimateText run wait four seconds and raise the goat head first.
	/// </summary>
	bool intro = true;
	//THIS IS THE INTRO STARTING TEXT DISPLAY
	string[] goatText = new string[]{
		"My best friend Billy is missing, time to finally take revenge on this place...              ", 
		"I'm sure the islanders have something to do with it. Make sure you give them a good buck for Billy!              ", 
		"You have to be careful though, the truck up ahead is full of curry goat boxes and those things hurt!              ", 
		"So remember: dodge the boxes, buck the people and survive!              "
	};
	/// <summary>
	/// False while the story lines play; TouchTutDone sets it true, which switches both
	/// SkipToNextText and AnimateText to the interactive stages.
	/// </summary>
	bool introStoryComplete;
	public GameObject continueText;
	public GameObject fullScreenCollisionBox;
	public GameObject leftSide;
	public GameObject rightSide;
	/// <summary>
	/// Interactive stage index from 0 to 5; the stop coroutines advance stages 0 and 1, and
	/// AnimateText advances stages 2 to 4.
	/// </summary>
	int interactiveTutorialCount;
	int currentlyDisplayingText;
	GameStartIntro gameStartIntroCache;
	public Button colliderContinue;
	public Button bgCollider;
	public AudioSource _thisAudioSource;
	public AudioClip longClickSoundFX;
	public AudioClip shortClick;
	/// <summary>
	/// Each trailing space costs one 0.03-second typing step, so the padding delays the continue
	/// prompt after the visible words.
	/// </summary>
	string tryBuckingPeopleNow ="Ok, now let's buck a few people.                                                     ";
	string tryDodgingAFewBoxesNow ="Good. Now let's try dodging a few boxes                                                         ";
	string iThinkWeAreReady ="If you want to, you can view this tutorial again from the settings screen              ";
	string turnOffButtons="You can also turn the red buttons on/off from the settings menu              ";
	string letsGo = "Great! Now it's time to get your revenge for Billy, your 'CURRY GOAT REVENGE'!              ";

	//--------------------AWAKE ----------------
	void Awake()
	{
		StartCoroutine(AnimateText());
		canSkip = true;
		introStoryComplete = false;
		gameStartIntroCache = GameStartIntro._thisGameStartIntro;
		GameObject.Find("Time").gameObject.SetActive(false);
	}

	//------------------INTRO STORY STUFF ----------
	public void SkipToNextText()
	{
		_thisAudioSource.PlayOneShot(longClickSoundFX);
		colliderContinue.enabled = false;
		bgCollider.enabled = false;
		continueText.SetActive(false);
		if(introStoryComplete == false)
		{
			if(canSkip == true)
			{
				canSkip = false;
				currentlyDisplayingText++;
				// The story has four lines (indices 0 to 3); the tap after the fourth makes the
				// index 4 and goes to the touch tutorial instead.
				if(currentlyDisplayingText <= 3)
				{
					continueText.SetActive(false);
					// Stops the typing still running so two coroutines never write the text at
					// once.
					StopAllCoroutines();
					if(currentlyDisplayingText >= goatText.Length)
						currentlyDisplayingText = 0;
					StartCoroutine(AnimateText());
				}
				else
				{
					_thisAnimation.Play("GoatHeadMoveUp4");
					StartCoroutine(DelayedOnScreenTutBeginner(2.0f));
					// Hides the full-screen tap area so touches reach the left and right sides of
					// the touch tutorial.
					fullScreenCollisionBox.SetActive(false);
				}
			}
		}
		else
		{
			if(canSkip == true)
			{
				switch(interactiveTutorialCount)
				{
				case 0:
					fullScreenCollisionBox.SetActive(false);
					_thisAnimation.Play("GoatHeadMoveUp5");
					gameStartIntroCache.StartSpawningMans(true);
					StartCoroutine(StopMansStartNext(10.0f));
					// Arcade buttons are shown only when the ArcadeButtons preference is exactly
					// 1.
					if(PlayerPrefs.GetInt("ArcadeButtons") == 1)
						GameStartIntro._thisGameStartIntro.EnableArcadeButtons();
					break;
				case 1:
					fullScreenCollisionBox.SetActive(false);
					_thisAnimation.Play("GoatHeadMoveUp5");
					gameStartIntroCache.StartSpawningCrates(true);
					StartCoroutine(StopCratesStartNext(10.0f));
					GameObject.Find("Main Camer").transform.parent.GetComponent<CapsuleCollider>().enabled = false;
					break;
				// Stages 2 to 4 only type the next line; AnimateText itself increments the stage,
				// so the next tap picks the following case.
				case 2:
					StartCoroutine(AnimateText());
					break;
				case 3:
					StartCoroutine(AnimateText());
					break;
				case 4:
					StartCoroutine(AnimateText());
					break;
				case 5:
					// Clears ViewTut before the reload.
					PlayerPrefs.SetInt("ViewTut", 0);
					GameObject.Find("LoadingCanvas").transform.FindChild("GameObject").GetComponent<LoadTransition>().ReloadMain();
					break;
				}
			}
		}

	}

	IEnumerator  StopMansStartNext(float delay)
	{
		yield return new WaitForSeconds(delay);
		// Stopping every coroutine on the spawner ends the ten-second spawning phase.
		MansSpawner._thisMansSpawner.StopAllCoroutines();
		interactiveTutorialCount ++;
		StartCoroutine(AnimateText());
		_thisAnimation.Play("GoatHeadMoveUp");
	}

	IEnumerator  StopCratesStartNext(float delay)
	{
		yield return new WaitForSeconds(delay);
		References.gameLogic.GetComponent<ObstacleSpawner>().StopAllCoroutines();
		interactiveTutorialCount ++;
		_thisAnimation.Play("GoatHeadMoveUp");
		StartCoroutine(AnimateText());
	}

	IEnumerator DelayedOnScreenTutBeginner(float delay)
	{
		yield return new WaitForSeconds(delay);
		_thisAnimation.Play("LeftFlash");
	}

	/// <summary>
	/// The first call hides the left side and flashes the right side; the second call ends the
	/// touch tutorial and types the stage 0 line with the tap area shown again.
	/// </summary>
	public void TouchTutDone()
	{
		_thisAudioSource.PlayOneShot(shortClick);
		if(leftSideFillAnimated == false)
		{
			leftSideFillAnimated = true;
			leftSide.SetActive(false);
			_thisAnimation.Stop();
			_thisAnimation.Play("RightFlash");
		}
		else
		{
			rightSide.SetActive(false);
			introStoryComplete = true;
			_thisAnimation.Play("GoatHeadMoveUp");
			StartCoroutine(AnimateText());
			fullScreenCollisionBox.SetActive(true);
		}
	}

	//------------- ANIMATE GOAT TEXT ---------------
	IEnumerator AnimateText()
	{
		// The intro flag is cleared here, so later calls start typing immediately.
		if(intro == true)
		{
			yield return new WaitForSeconds(3.0f);
			_thisAnimation.Play("GoatHeadMoveUp");
			yield return new WaitForSeconds(1.0f);
			intro = false;
		}
		if(currentlyDisplayingText == 1)
			_thisAnimation.Play("GoatHeadMoveUp1");
		else if(currentlyDisplayingText == 2)
			_thisAnimation.Play("GoatHeadMoveUp2");
		else if(currentlyDisplayingText == 3)
			_thisAnimation.Play("GoatHeadMoveUp3");
		
		if(introStoryComplete == false)
		{
			// Runs up to Length inclusive so the last Substring shows the whole line; a
			// 10-character line gives 11 steps, from i = 0 to i = 10.
			for(int i = 0; i < goatText[currentlyDisplayingText].Length+1; i++)
			{
				goatTalkingText.text = goatText[currentlyDisplayingText].Substring(0, i);
				yield return new WaitForSeconds(0.03f);
			}
			canSkip = true;
		}
		else
		{
			continueText.SetActive(false);
			print("Current looking at " + interactiveTutorialCount);
			string tempString = string.Empty;
			// Stages 0 and 1 are not incremented here because the stop coroutines advance them
			// after spawning. For example, after stage 4 types, the count is 5, so the next tap
			// reloads Main.
			switch(interactiveTutorialCount)
			{
			
			case 0:
				goatTalkingText.text = string.Empty;
				yield return new WaitForSeconds(1.0f);
				tempString = tryBuckingPeopleNow;
				break;
			case 1:
				goatTalkingText.text = string.Empty;
				tempString = tryDodgingAFewBoxesNow;
				break;
			case 2:
				goatTalkingText.text = string.Empty;
				yield return new WaitForSeconds(1.0f);
				tempString = iThinkWeAreReady;
				// Relabels the continue prompt for the closing lines.
				continueText.GetComponent<Text>().text = "OK";
				interactiveTutorialCount += 1;
				break;
			case 3:
				tempString = turnOffButtons;
				interactiveTutorialCount += 1;
				break;
			case 4:
				tempString = letsGo;
				continueText.GetComponent<Text>().text = "Start!";
				interactiveTutorialCount += 1;
				break;
			}
			for(int i = 0; i < tempString.Length; i++)
			{
				goatTalkingText.text = tempString.Substring(0, i);
				yield return new WaitForSeconds(0.03f);
			}
			canSkip = true;
		}
		// Re-enables the inputs that SkipToNextText disabled, now that the line has been typed.
		colliderContinue.enabled = true;
		bgCollider.enabled = true;
		continueText.SetActive(true);
	}
}
