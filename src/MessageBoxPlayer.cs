/*
 * Drives one persistent message box and tutorial-tip overlay through an Animator. Layer 1 holds
 * the background, layer 2 the box or tip, and layer 3 the button row. The static Show methods set
 * the label text and store callbacks in static fields. The instance button handlers invoke the
 * stored callback, play the reverse states and clear the callbacks. The waitingMessageShowing flag
 * lets a waiting message turn into a basic or input message by adding only the button row, without
 * replaying the background and box intros.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;
using System;

public class MessageBoxPlayer : MonoBehaviour {
	/// <summary>
	/// Set by Awake; every static method reads it, so an instance must have woken before any of
	/// them is called.
	/// </summary>
	public static MessageBoxPlayer instance;
	public Animator animator;
	/// <summary>
	/// Stored by the Show methods and cleared by the button handlers after they run, so a later box
	/// carries no leftover callback unless its own Show call sets one.
	/// </summary>
	private static System.Action<System.Object> okCallback;
	private static System.Action<System.Object> cancelCallback;
	/// <summary>
	/// Nothing in this class assigns these, so callbacks are invoked with null.
	/// </summary>
	private static System.Object okCallbackParameter1;
	private static System.Object cancelCallbackParameter1;
	/// <summary>
	/// True from ShowWaitingMessage until a basic or input message, or HideWaitingMessage, takes
	/// over; while true the background and box are already on screen.
	/// </summary>
	public static bool waitingMessageShowing = false;
	public Text MessageBox1Label;
	public InputField MessageBox1InputBox;
	public Text MessageBox1InputBoxPlaceholder;
	private static int messageBox1ShowBGHash = Animator.StringToHash ("MessageBox1 - Show BG");
	private static int messageBox1ShowBoxHash = Animator.StringToHash("MessageBox1 - ShowBox" );
	private static int messageBox1ShowOKHash = Animator.StringToHash("MessageBox1 - Show OK" );
	private static int messageBox1ShowCancelOKHash = Animator.StringToHash("MessageBox1 - ShowCancelOK" );
	private static int messageBox1ShowBGReverseHash = Animator.StringToHash("MessageBox1 - Show BG Reverse" );
	private static int messageBox1ShowBoxReverseHash = Animator.StringToHash("MessageBox1 - ShowBox Reverse" );
	private static int messageBox1ShowOKReverseHash = Animator.StringToHash("MessageBox1 - Show OK Reverse" );
	private static int messageBox1ShowCancelOKReverseHash = Animator.StringToHash("MessageBox1 - ShowCancelOK Reverse" );
	private static int tutorialShowShopTipHash = Animator.StringToHash("Tutorial - ShowShopTip");
	private static int tutorialShowShopTipReverseHash = Animator.StringToHash("Tutorial - ShowShopTip Reverse");
	private static int tutorialShowLeaderboardTipHash = Animator.StringToHash("Tutorial - ShowLeaderboardTip");
	private static int tutorialShowLeaderboardTipReverseHash = Animator.StringToHash("Tutorial - ShowLeaderboardTip 0");
	/// <summary>
	/// Reverse state the tutorial buttons play on layer 2; ShowShopTip and ShowLeaderboardTip set
	/// it to match the tip they opened.
	/// </summary>
	private static int tutorialTipReverseHash = tutorialShowShopTipReverseHash;
	
	// Use this for initialization
	void Awake () {
		// A newer copy replaces the old one by destroying the old GameObject, and
		// DontDestroyOnLoad keeps the survivor across scene loads.
		if (instance != null)
		{
			Destroy (instance.gameObject);
		}
		instance = this;
		DontDestroyOnLoad (instance.gameObject);
	}
	
	public static void ShowBasicMessage(string message, Action<System.Object> _okCallback = null)
	{
		instance.MessageBox1Label.text = message;
		okCallback = _okCallback;
		
		// If a waiting message is up, only the OK row is added and the flag is cleared; otherwise
		// the full intro plays, each state from its start at normalized time 0.
		if (waitingMessageShowing ==false) {
			instance.animator.Play (messageBox1ShowBGHash, 1, 0f);
			instance.animator.Play (messageBox1ShowBoxHash, 2, 0f);
			
			instance.animator.Play (messageBox1ShowOKHash, 3, 0f);
		} else {
			instance.animator.Play (messageBox1ShowOKHash, 3, 0f);
			waitingMessageShowing=false;
		}
		
	}
	
	public static void ShowWaitingMessage(string message)
	{
		instance.MessageBox1Label.text = message;
		
		if (waitingMessageShowing == false) {
			instance.animator.Play (messageBox1ShowBGHash, 1, 0f);
			instance.animator.Play (messageBox1ShowBoxHash, 2, 0f);
		}
		
		// Hidden because the same box also hosts the input field used by ShowInputBoxMessage.
		instance.MessageBox1InputBox.gameObject.SetActive (false);
		
		waitingMessageShowing = true;
	}
	
	public static void ShowInputBoxMessage(string message, string inputBoxValue, string inputBoxPlaceholder, Action<System.Object> _okCallback, Action<System.Object> _cancelCallback)
	{
		instance.MessageBox1Label.text = message;
		instance.MessageBox1InputBox.text = inputBoxValue;
		instance.MessageBox1InputBoxPlaceholder.text = inputBoxPlaceholder;
		
		okCallback = _okCallback;
		cancelCallback = _cancelCallback;
		
		if (waitingMessageShowing == false) {
			instance.animator.Play (messageBox1ShowBGHash, 1, 0f);
			instance.animator.Play (messageBox1ShowBoxHash, 2, 0f);
			instance.animator.Play (messageBox1ShowCancelOKHash, 3, 0f);
			
			instance.MessageBox1InputBox.gameObject.SetActive (true);
		} else {
			instance.animator.Play (messageBox1ShowCancelOKHash, 3, 0f);
			instance.MessageBox1InputBox.gameObject.SetActive (true);
			waitingMessageShowing=false;
		}
		
	}

	public static void ShowShopTip()
	{ 
		instance.animator.Play (messageBox1ShowBGHash, 1, 0f);
		instance.animator.Play (tutorialShowShopTipHash, 2, 0f);
		tutorialTipReverseHash = tutorialShowShopTipReverseHash;
	}

	public void GoToShop()
	{
		PostGameStatsScreen._thisPostGameStasScreen.Shop ();
		// Stores -1 under this key and saves at once so the value survives a quit.
		PlayerPrefs.SetInt ("TutorialShopSeen", -1);
		PlayerPrefs.Save ();
	}

	public static void ShowLeaderboardTip()
	{ 
		instance.animator.Play (messageBox1ShowBGHash, 1, 0f);
		instance.animator.Play (tutorialShowLeaderboardTipHash, 2, 0f);
		tutorialTipReverseHash = tutorialShowLeaderboardTipReverseHash;
	}

	public void GoToLeaderboard()
	{
		PostGameStatsScreen._thisPostGameStasScreen.Leaderboard ();
		PlayerPrefs.SetInt ("TutorialLeaderboardSeen", -1);
		PlayerPrefs.Save ();
	}


	public static void HideWaitingMessage()
	{ 
		// Reverses only background and box; ShowWaitingMessage shows no button row, so layer 3 is
		// left alone.
		instance.animator.Play (messageBox1ShowBGReverseHash, 1);
		instance.animator.Play (messageBox1ShowBoxReverseHash, 2);
		
		instance.MessageBox1InputBox.gameObject.SetActive (false);
		
		waitingMessageShowing = false;
	}
	
	public void Run_MessageBox1OKButton()
	{ 
		if (okCallback != null) {
			okCallback (okCallbackParameter1);
		}
		
		// Plays the OK-row reverse on layer 3 to match ShowBasicMessage; Run_MessageBox1OKButton2
		// plays the Cancel-OK reverse instead, for the input box.
		animator.Play (messageBox1ShowBGReverseHash, 1);
		animator.Play (messageBox1ShowBoxReverseHash, 2);
		animator.Play (messageBox1ShowOKReverseHash, 3);
		
		okCallback = null;
	}
	
	public void Run_MessageBox1OKButton2()
	{ 
		if (okCallback != null) {
			okCallback(okCallbackParameter1);
		}
		
		animator.Play (messageBox1ShowBGReverseHash, 1);
		animator.Play (messageBox1ShowBoxReverseHash, 2);
		animator.Play (messageBox1ShowCancelOKReverseHash, 3);
		
		okCallback = null;
	}
	
	public void Run_MessageBox1CancelButton()
	{ 
		if (cancelCallback != null) {
			cancelCallback(cancelCallbackParameter1);
		}
		
		animator.Play (messageBox1ShowBGReverseHash, 1);
		animator.Play (messageBox1ShowBoxReverseHash, 2);
		animator.Play (messageBox1ShowCancelOKReverseHash, 3);
		
		// Clears both callbacks, so choosing Cancel also drops the pending OK callback.
		okCallback = null;
		cancelCallback = null;
	}

	public void Run_TutorialOkButton()
	{ 
		if (okCallback != null) {
			okCallback(cancelCallbackParameter1);
		}
		
		animator.Play (messageBox1ShowBGReverseHash, 1);
		// Plays whichever tip reverse the last ShowShopTip or ShowLeaderboardTip call selected;
		// layer 3 is untouched because the tips never play a button row.
		animator.Play (tutorialTipReverseHash, 2);
		
		okCallback = null;
		cancelCallback = null;
	}
	
	public void Run_TutorialCancelButton()
	{ 
		if (cancelCallback != null) {
			cancelCallback(cancelCallbackParameter1);
		}
		
		animator.Play (messageBox1ShowBGReverseHash, 1);
		animator.Play (tutorialTipReverseHash, 2);
		
		okCallback = null;
		cancelCallback = null;
	}
	
}
