/*
 * Drives one menu button in a carousel of seven slots (0 to 6), whose screen positions come from
 * MenuSwipe.menuButtonPositions. Setting CurrentPosition or CurrentPositionMulti wraps the slot,
 * records the direction of the move and runs MovePosition. MovePosition tints the button, reports
 * its animating state to MenuSwipe and, when the button lands in slot 5, asks MenuSwipe to move
 * the camera to this button's menu. A press shifts the carousel so that this button lands in slot
 * 5, and a static lock shared by all buttons blocks further presses for 0.7 s. Start also acts on
 * PlayerPrefs flags that ask to open the shop or the leaderboard.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ButtonEnums : MonoBehaviour {

	public enum MENU
	{
		HOME,
		SETTINGS,
		GALLERY,
		SHOP,
		SOCIAL
	};
	
	private bool firstMove = true;
	
	public int currentPosition;
	private Vector3 tempV3;
	private bool moveLeft;
	public RectTransform _thisRectTransform;
	public MENU menuTypeThis;
	public MenuSwipe menuSwipe;
	public Image thisImage;
	private Color tempColor;
	private Color tempColorSeeThrough;
	private float fillAmountOriginal;
	public Image thisFillImage;
	public Animation canvasAnimation;
	public UIAnimationHandler uiAnimHandler;
	/// <summary>
	/// Static, so every button shares it: one press locks all of them until ResetCamMove clears it.
	/// </summary>
	public static bool canMoveCam;
	public static string animationName = "N";
	
	void Start()
	{
		StartCoroutine(Initialize(0.2f));
	}
	
	/// <summary>
	/// Runs 0.2 s after Start. Assigning CurrentPosition its own value runs the setter, which sets
	/// moveLeft to true for an equal value and then places the button.
	/// </summary>
	IEnumerator Initialize(float delay)
	{
		yield return new WaitForSeconds(delay);

		CurrentPosition = currentPosition;

		// Each flag is cleared before it is acted on, so the jump happens once per setting. The
		// ads path also calls NavButtonPressed(3) and, one second later, PurchaseItem(5).
		if((name == "Shop") && (PlayerPrefs.GetInt("GoToShop") == 1))
		{
			PlayerPrefs.SetInt("GoToShop", 0);
			MenuButtonPressed();
		}
		if((name == "Shop") && (PlayerPrefs.GetInt("GoToShopAds") == 1))
		{
			PlayerPrefs.SetInt("GoToShopAds", 0);
			MenuButtonPressed();
			Shop._thisShop.NavButtonPressed(3);
			StartCoroutine(LoadRemoveAdsFromMainScene());
		}
		if((name == "Social") && (PlayerPrefs.GetInt("GoToLeaderboard") == 1))
		{
			PlayerPrefs.SetInt("GoToLeaderboard", 0);
			// Delayed by 0.5 s through Invoke, which calls the method by name.
			Invoke("MenuButtonPressed", 0.5f);
		}
	}
	
	IEnumerator LoadRemoveAdsFromMainScene()
	{
		yield return new WaitForSeconds(1);
		Shop._thisShop.PurchaseItem(5);
	}
	
	/// <summary>
	/// Caches the original colour, a copy of it at alpha 0.6 and the original fill amount before
	/// Start's delayed positioning uses them, and reopens the shared press lock.
	/// </summary>
	void Awake()
	{
		moveLeft = false;
		firstMove = true;
		
		tempColor = thisImage.color;
		tempColorSeeThrough = tempColor;
		tempColorSeeThrough.a = 0.6f;
		fillAmountOriginal = thisFillImage.fillAmount;
		canMoveCam = true;
	}
	
	public int CurrentPosition
	{
		// moveLeft is false only when the new value is below the current slot; an equal or higher
		// value sets it to true. Out-of-range values wrap: 7 becomes 0 and -1 becomes 6.
		set { 
			if(currentPosition > value)
			{
				moveLeft = false;
			}
			else
			{
				moveLeft = true;
			}
			int MaskNumber = value;
			if(value > 6)
			{
				MaskNumber = 0;
			}
			if(value < 0)
			{
				MaskNumber = 6;
			}
			currentPosition = MaskNumber;
			StartCoroutine(MovePosition(false));
			
		}
		
		get { return currentPosition; }
	}
	
	public int CurrentPositionMulti
	{
		// Same as CurrentPosition, except that it passes true to MovePosition, so the camera move
		// skips the UI animation for every menu except HOME.
		set { 
			if(currentPosition > value)
			{
				moveLeft = false;
			}
			else
			{
				moveLeft = true;
			}
			int MaskNumber = value;
			if(value > 6)
			{
				MaskNumber = 0;
			}
			if(value < 0)
			{
				MaskNumber = 6;
			}
			currentPosition = MaskNumber;
			StartCoroutine(MovePosition(true));
			
		}
		
		get { return currentPosition; }
	}
	
	/// <summary>
	/// Indexes MenuSwipe's shared array by GameObject name in the order Home, Gallery, Settings,
	/// Shop, Social, which differs from the MENU enum order; any other name writes nothing.
	/// </summary>
	void CurrentlyAnimating(bool canWe)
	{
		switch (name)
		{
		case "Home":
			MenuSwipe.allMenuButtonsFinishedAnimating[0] = canWe;
			break;
		case "Gallery":
			MenuSwipe.allMenuButtonsFinishedAnimating[1] = canWe;
			break;
		case "Settings":
			MenuSwipe.allMenuButtonsFinishedAnimating[2] = canWe;
			break;
		case "Shop":
			MenuSwipe.allMenuButtonsFinishedAnimating[3] = canWe;
			break;
		case "Social":
			MenuSwipe.allMenuButtonsFinishedAnimating[4] = canWe;
			break;
		}
	}
	
	/// <summary>
	/// Chooses camera positions by menuTypeThis. HOME plays its animation even on a fake move, and
	/// SOCIAL always requests friends' scores.
	/// </summary>
	void SendCamMoveRequest(bool isThisFake)
	{
		switch (menuTypeThis)
		{
		case MENU.GALLERY:
			menuSwipe.StartMoveCamAnimation(menuSwipe._camPositionsGALLERY);
			if(!isThisFake)
			{  PlayQueuedDelayedAnimation(2); }
			break;
		case MENU.HOME:
			menuSwipe.StartMoveCamAnimation(menuSwipe._camPositionsHOME);
			PlayQueuedDelayedAnimation(4);
			break;
		case MENU.SETTINGS:
			menuSwipe.StartMoveCamAnimation(menuSwipe._camPositionsSETTINGS);
			if(!isThisFake)
			{  PlayQueuedDelayedAnimation(1); }
			break;
		case MENU.SHOP:
			menuSwipe.StartMoveCamAnimation(menuSwipe._camPositionsSHOP);
			if(!isThisFake)
			{  PlayQueuedDelayedAnimation(0); }
			break;
		case MENU.SOCIAL:
			menuSwipe.StartMoveCamAnimation(menuSwipe._camPositionsSOCIAL);
			if(!isThisFake)
			{  PlayQueuedDelayedAnimation(3); }
			OnlineStatic.instance.SocialMenu5_LoadFriendsScores();
			break;
		}
	}
	
	/// <summary>
	/// The argument is an animation id, not a MENU value: 0 is shop, 1 settings, 2 gallery, 3
	/// social and 4 home; any other value does nothing.
	/// </summary>
	public void PlayQueuedDelayedAnimation(int _animNum)
	{
		switch (_animNum)
		{
		case 1:
			StartCoroutine(uiAnimHandler.PlaySettings(false)); break;
		case 0:
			StartCoroutine(uiAnimHandler.PlayShop(false)); break;
		case 2:
			StartCoroutine(uiAnimHandler.PlayGallery(false)); break;
		case 3:
			StartCoroutine(uiAnimHandler.PlaySocial(false)); break;
		case 4:
			StartCoroutine(uiAnimHandler.PlayHomeScreen()); break;
		}
	}
	
	public void MenuButtonPressed()
	{
		if(canMoveCam)
		{
			// The lock is taken at once, so a second press within 0.7 s is ignored, even on
			// another button.
			canMoveCam = false;
			//if it's not the shop button
			if(name != "Shop")
			{
				//if they moved away from the shop button with an item selected that isn't allowed
				if(Shop._thisShop.IllegalItemSelected())
				{
					//reset it back to the default
					Shop._thisShop.CheckCorrectTextureIsSetOnGoatPreStart();
				}
			}//otherwise they DID press the shop button, so update all prices to be localised strings
			else
			{
				Shop._thisShop.SetLocalisedShopPrices();
			}
			// The shift is 5 - currentPosition, so this button ends in slot 5; for example, slot 3
			// gives 2 and slot 6 gives -1.
			MenuSwipe._thisMenuSwipe.MenuButtonChangeScreen(PlacesItNeedsMoving());
			StartCoroutine(ResetCamMove(0.7f));
		}
	}
	
	IEnumerator ResetCamMove(float delay)
	{
		yield return new WaitForSeconds(delay);
		canMoveCam = true;
	}
	
	bool CurrentPositionNeedsMoving()
	{
		return currentPosition == 5 ? false : true;
	}
	
	int PlacesItNeedsMoving()
	{
		return 5 - currentPosition;
	}
	
	/// <summary>
	/// After 0.35 s, raises the fill toward 1.0 by 2 units per second of frame time, one step per
	/// frame.
	/// </summary>
	IEnumerator ExtendFillAmount()
	{
		yield return new WaitForSeconds(0.35f);
		while(thisFillImage.fillAmount != 0.95f)
		{
			thisFillImage.fillAmount = Mathf.MoveTowards(thisFillImage.fillAmount, 1.0f, Time.deltaTime * 2.0f);
			yield return null;
		}
	}
	
	IEnumerator MovePosition(bool isThisFakes)
	{
		// Slots 0 and 5 use the 0.6-alpha colour, and every other slot uses the original colour.
		if(currentPosition == 5 || currentPosition == 0)
		{
			thisImage.color = tempColorSeeThrough;
		}
		else
		{
			thisImage.color = tempColor;
		}
		// Set back to true before this coroutine's only yield, so the flag is false only while the
		// steps below run.
		CurrentlyAnimating(false);
		if(currentPosition != 5)
		{
			thisFillImage.fillAmount = fillAmountOriginal;
			StopCoroutine("ExtendFillAmount");
		}
		// A camera request is sent only from slot 5, or from slot 0 when it was reached by a
		// decreasing value.
		switch (currentPosition)
		{
		case 0:
			if(!moveLeft)
			{
				SendCamMoveRequest(isThisFakes);
			}
			break;
		case 1:
			break;
		case 2:
			break;
		case 3:
			break;
		case 4:
			break;
		case 5:
			SendCamMoveRequest(isThisFakes);
			break;
		case 6:
			break;
		}
		// Wraps the carousel: slot 0 reached by a decrease becomes 5, and slot 6 reached by an
		// increase becomes 1. For example, a move from 1 to 0 sends the camera request above, then
		// moves the button to slot 5.
		if(currentPosition == 0 && !moveLeft)
		{
			currentPosition = 5;
			tempV3 = MenuSwipe.menuButtonPositions[5].position;
		}
		if(currentPosition == 6 && moveLeft)
		{
			currentPosition = 1;
			tempV3 = MenuSwipe.menuButtonPositions[1].position;
		}
		tempV3 = MenuSwipe.menuButtonPositions[currentPosition].position;
		if(firstMove)
		{
			firstMove = false;
			// Slot 1 pivots on its right edge and slots 2 to 5 on the centre; slots 0 and 6 are
			// neither moved nor re-pivoted.
			switch (currentPosition)
			{
			case 0:
				break;
			case 1:
				_thisRectTransform.pivot = new Vector2(1.0f, 0.5f);
				transform.position = tempV3;
				break;
			case 2:
				transform.position = tempV3;
				_thisRectTransform.pivot = new Vector2(0.5f, 0.5f);
				break;
			case 3:
				transform.position = tempV3;
				_thisRectTransform.pivot = new Vector2(0.5f, 0.5f);
				break;
			case 4:
				_thisRectTransform.pivot = new Vector2(0.5f, 0.5f);
				transform.position = tempV3;
				break;
			case 5:
				_thisRectTransform.pivot = new Vector2(0.5f, 0.5f);
				transform.position = tempV3;
				break;
			}
		}
		CurrentlyAnimating(true);
		// Makes the image take part in masking and refreshes its mask state.
		thisImage.maskable = true;
		thisImage.ParentMaskStateChanged();
		yield return null;
	}
}
