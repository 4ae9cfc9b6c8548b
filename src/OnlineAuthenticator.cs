/*
 * Logs a player into the game backend with Facebook. Run_ConnectToFacebook shows a waiting
 * message, initializes the Facebook SDK and requests login with the listed permissions. On success
 * it stores the Facebook token and starts _Run_LoginToCurryGoatRevenge, which posts a BSON request
 * and acts on the returned status. When the server wants a username, a username form is shown and
 * Run_RegisterWithFacebook resends the request with the chosen name. Static state (the Facebook
 * token, isTryingToRegister, _AuthResponse) carries the flow between steps, and the coroutine
 * started from the static SDK callback runs on OnlineStatic.instance because that callback has no
 * MonoBehaviour of its own.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook;
using Newtonsoft.Json.Bson;
using Newtonsoft.Json;
using Assets.Scripts.Services.Contracts;

public class OnlineAuthenticator : MonoBehaviour {

	public static System.Action<System.Object> AuthSuccessCallback;
	public static System.Action<System.Object> AuthFailedCallback;
	#region InitVariables 
	/// <summary>
	/// Becomes true after the first username rejection and is reset by a fresh Facebook login; it
	/// is sent with each request and picks the wording of rejection messages.
	/// </summary>
	private static bool isTryingToRegister{get;set;}
	public static string response{get;set;}
	/// <summary>
	/// Set only on a Success status and reset to null for each parsed response, so the login
	/// callback receives null for every other outcome.
	/// </summary>
	protected internal static AuthResponse _AuthResponse{ get; set; }
	private static string _FbToken{ get; set; }
	private static bool isLoggedIn{ get; set; }
	private static string AppID {
		get{ return "YOUR_FACEBOOK_APP_ID"; }
	}
	
	private static string WindowsStoreAppSID {
		get{ return "YOUR_WINDOWS_STORE_APP_SID"; }
	}
	
	private static System.Uri callback{ get; set; }
	
	private static string permissions {
		get{ return "public_profile, user_friends, email, publish_actions, user_photos"; }
	}
	
	public static string fbToken {
		get{ return _FbToken; }
	}
	
	private static System.Uri loginUrl {
		get{ 
			return new System.Uri("https://www.facebook.com/v2.0/dialog/oauth/?client_id="+AppID+"&display=popup&response_type=token&redirect_uri="+callback+"&scope="+permissions);
		}
	}
	#endregion
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void Run_ConnectToFacebook()
	{
		StartCoroutine (_Run_ConnectWithFacebook ());
	}

	public void Run_RegisterWithFacebook()
	{
		string _username = OnlineStatic.instance.Register_FBUsername.text;
		StartCoroutine (_Run_LoginToCurryGoatRevenge (_username, null));
	}

	public static IEnumerator _Run_ConnectWithFacebook()
	{
		// Defers to the end of the frame before showing the waiting box and starting the SDK; the
		// rest of the flow continues in SDK callbacks, not in this coroutine.
		yield return new WaitForEndOfFrame ();

		MessageBoxPlayer.ShowWaitingMessage ("Authenticating...");

		//for normal android/ios apps
		iOSAndroidAuthenticate ();
		
	}

	public static void iOSAndroidAuthenticate()
	{
		string appId = null;
		
		// SetInit runs once the SDK has initialized and starts the login; OnHideUnity does
		// nothing.
		FB.Init(SetInit, OnHideUnity, appId);
	}
	
	public static void SetInit()
	{
		FB.Login(permissions, new FacebookDelegate(_Run_ConnectWithFacebookiOS_Response));
	}
	
	public static void OnHideUnity(bool isGameShown)
	{
	}
	
	#region Logincalls
	
	public static IEnumerator _Run_LoginToCurryGoatRevenge(string desiredUsername, Action<System.Object> callback)
	{
		string url = @"https://game-backend.example/api/me/FbLogin";
		
		Assets.Scripts.Services.Contracts.FacebookLoginRequest _request = new FacebookLoginRequest();
		_request.myKey = GlobalValues.GetOnlinezBRO;
		_request.platform = GlobalFunctions.CurrentPlatform;
		_request.isTryingToRegister = isTryingToRegister;

		// With no stored Facebook token, the fresh SDK token is sent and a long-lived one
		// requested; otherwise the stored token is resent and none is requested.
		if (string.IsNullOrEmpty (OnlineStatic.instance.userDetails.FacebookToken)) {
			_request.needLongLivedAccessToken = true;
			_request.token = _FbToken;
		} else {
			_request.needLongLivedAccessToken = false;
			_request.token = OnlineStatic.instance.userDetails.FacebookToken;		
		}


		// Non-null only on the register path; the plain login passes null, so no username is sent.
		if (desiredUsername != null) {
			MessageBoxPlayer.ShowWaitingMessage ("Please wait...");
			_request.desiredUsername = desiredUsername;
		}
		
		var headers = new Dictionary<string, string>();
		headers.Add("Content-Type", "application/bson");
		headers.Add("Accept", "application/bson");
		
		byte[] serializedData = new byte[0];
		
		using (var stream = new System.IO.MemoryStream())
		{
			using (var writer = new BsonWriter(stream))
			{
				var serializer = new JsonSerializer();
				var jsonObject = Newtonsoft.Json.JsonConvert.SerializeObject(_request);
				serializer.Serialize(writer, _request);
			}
			// Read after the writer is disposed so the BSON document is complete;
			// MemoryStream.ToArray still works on a stream closed along with the writer.
			serializedData = stream.ToArray();
			var serialized = Convert.ToBase64String(serializedData);
			Debug.Log("requesting");
		}
		
		// Passing body bytes makes WWW send a POST; the loop yields until the request finishes.
		WWW client = new WWW(url, serializedData, headers);
		while(!client.isDone)
		{
			yield return client;
		}
		
		if (client.error!=null)
		{
			Debug.Log( String.Format("error not null: {0}",client.error));
		}
		Debug.Log("response");
		
		// The three connection errors show a message and end the coroutine without calling
		// callback; NO_STATUS and any other status go on to parse the body.
		switch (GlobalFunctions.CheckHttpRequestStatus (client)) {
		case ENUMS.WWWStatus.NO_STATUS:
			break;
		case ENUMS.WWWStatus.ERROR_COULD_NOT_RESOLVE_HOST:
			// The waiting message is still up, so ShowBasicMessage only adds the OK row to the
			// same box.
			MessageBoxPlayer.ShowBasicMessage("Unable to connect. Please try again.", null);
			yield break;
		case ENUMS.WWWStatus.ERROR_BAD_REQUEST:
			MessageBoxPlayer.ShowBasicMessage("Something isnt right....", null);
			yield break;
		case ENUMS.WWWStatus.ERROR_COULD_NOT_CONNECT_TO_HOST:
			MessageBoxPlayer.ShowBasicMessage ("Unable to connect. Please try again.", null);
			yield break;
		}
		
		
		FacebookLoginResponse loginResponse = null;
		using (var stream = new System.IO.MemoryStream(client.bytes))
			using (var reader = new BsonReader (stream))
		{
			var serializer = new JsonSerializer ();
			loginResponse =  serializer.Deserialize<FacebookLoginResponse> (reader);
		}
		
		_AuthResponse = null;
		if (loginResponse != null) {
			switch (loginResponse.status) {
			case ENUMS.FacebookLoginStatus.None:
				break;
			case ENUMS.FacebookLoginStatus.Success:
				//we need to check if this is a online user or offline user..
				//currently, offline users will have no facebook token in their userdetails object..


				if (string.IsNullOrEmpty(OnlineStatic.instance.userDetails.FacebookToken))
				{
					_AuthResponse = _Run_LoginToCurryGoatRevenge_FromOffline(loginResponse);
				}
				else
				{
					_AuthResponse = _Run_LoginToCurryGoatRevenge_FromOnline(loginResponse);
				}

				// Runs after either path, so friends' scores load once the service token is set.
				OnlineStatic.instance.SocialMenu5_LoadFriendsScores();
				break;
			case ENUMS.FacebookLoginStatus.NewUsernameRequired:
				if (isTryingToRegister == false)
				{
					MessageBoxPlayer.ShowBasicMessage("Please choose a new username.", null);
				}
				else
				{
					MessageBoxPlayer.ShowBasicMessage("This username isn't available. Please choose another username.", null);
				}
				// ShowNewUsernameSubMenu reads isTryingToRegister before it is set true below, so
				// the username form animation plays only on the first rejection; later ones just
				// refill the suggested name.
				ShowNewUsernameSubMenu(loginResponse.suggestedUsername);
				isTryingToRegister = true;
				break;
			case ENUMS.FacebookLoginStatus.NewUsernameRequired_Suggested:
				if (isTryingToRegister == false)
				{
					MessageBoxPlayer.ShowBasicMessage("Please choose a new username.", null);
				}
				else
				{
					MessageBoxPlayer.ShowBasicMessage("This username isn't available. Please choose another username.", null);
				}
				ShowNewUsernameSubMenu(loginResponse.suggestedUsername);
				isTryingToRegister = true;
				break;
			case ENUMS.FacebookLoginStatus.UsernameExists:
				if (isTryingToRegister == false)
				{
					MessageBoxPlayer.ShowBasicMessage("Please choose a new username.", null);
				}
				else
				{
					MessageBoxPlayer.ShowBasicMessage("This username isn't available. Please choose another username.", null);
				}
				ShowNewUsernameSubMenu(loginResponse.suggestedUsername);
				isTryingToRegister = true;
				break;
			case ENUMS.FacebookLoginStatus.EmailExists:
				MessageBoxPlayer.ShowBasicMessage("An account with your facebook email address already exists. Please log in with your username and password.", null);
				break;
			}
		}
		
		// Reached for every parsed response, including null or non-Success ones, in which case
		// callback receives null.
		if (callback != null) {
			callback(_AuthResponse);
		}
	}

	/// <summary>
	/// Used when no Facebook token was stored: takes the server's suggested username, stores the
	/// extended token and login time, logs the user in, marks the account as a Facebook user,
	/// passes the service token on, fetches the profile picture and saves userDetails.
	/// </summary>
	private static AuthResponse _Run_LoginToCurryGoatRevenge_FromOffline (FacebookLoginResponse loginResponse)
	{
		MessageBoxPlayer.ShowBasicMessage ("Successfully logged in.", null);

		OnlineStatic.instance.userDetails.UserName = loginResponse.suggestedUsername;
		if (string.IsNullOrEmpty (OnlineStatic.instance.userDetails.FacebookToken)) {
			OnlineStatic.instance.userDetails.FacebookToken = loginResponse.extendedFacebookToken;
			OnlineStatic.instance.userDetails.DateLoggedIn = System.DateTime.Now;
		}
		OnlineStatic.LogUserIn (OnlineStatic.instance.userDetails.UserName);

		OnlineStatic.instance.userDetails.LoggedInMethod = ENUMS.LoggedInMethod.FacebookUser;
		AuthResponse resToken = loginResponse.token;
		WARAccountService.SetUserToken(resToken.access_token);
		OnlineStatic.instance.StartCoroutine(OnlineStatic.instance.GetUserProfilePicture(resToken.access_token));
		OnlineStatic.instance.userDetails.SaveData();
		return resToken;
	}

	/// <summary>
	/// Used when a Facebook token was already stored: only passes the new service token on and
	/// fetches the profile picture, leaving the user name and saved data as they are.
	/// </summary>
	private static AuthResponse _Run_LoginToCurryGoatRevenge_FromOnline(FacebookLoginResponse loginResponse)
	{
		if (string.IsNullOrEmpty (OnlineStatic.instance.userDetails.FacebookToken)) 
		{
			OnlineStatic.instance.userDetails.FacebookToken = loginResponse.extendedFacebookToken;
		}
		AuthResponse resToken = loginResponse.token;
		WARAccountService.SetUserToken(resToken.access_token);
		OnlineStatic.instance.StartCoroutine(OnlineStatic.instance.GetUserProfilePicture(resToken.access_token));
		return resToken;
	}

	private static void ShowNewUsernameSubMenu(string suggestedUsername)
	{
		if (!isTryingToRegister)
		{
			OnlineStatic.instance.PlayAnimation_FBnewUsername();
		}
		OnlineStatic.instance.Register_FBUsername.text = suggestedUsername;
	}

	public static void GetPermissionsSuccessResponse(object permissions)
	{
		// An explicit cast, so a non-permissions object throws InvalidCastException while null
		// reaches the early return; one declined permission is enough, and the warning shows once.
		FacebookHelper.FacebookPermissions _permissions = (FacebookHelper.FacebookPermissions)permissions;
		if (_permissions == null) {
			return;
		}
		bool declinedPermissions = false;
		foreach (FacebookHelper.FacebookPermission _permission in _permissions.data) {
			if (_permission.status == "declined") {
				declinedPermissions = true;
			}		
		}
		if (declinedPermissions) {
			MessageBoxPlayer.ShowBasicMessage ("There seems to be an issue with facebook. Anything related to facebook may not work correctly. Please log out and then log in again to fix the issue.", null);		
		}
	}

	public static void GetPermissionsFailedResponse(object error)
	{
		string errorString = (string)error;
		if (errorString == null) {
			return;
		}
		// Only an invalid_token error logs the user out: login method and Facebook token are
		// cleared, the account service is reset and no user is logged in. Other errors are
		// ignored.
		if (errorString == "invalid_token") {
			OnlineStatic.instance.userDetails.LoggedInMethod = ENUMS.LoggedInMethod.None;
			OnlineStatic.instance.userDetails.FacebookToken = string.Empty; 
			WARAccountService.ResetService();
			OnlineStatic.LogUserIn (null);
			MessageBoxPlayer.ShowBasicMessage ("This game doesnt seem to have permission on facebook to log you on. You have been logged out.", null);
		}
	}
	
	public static void _Run_ConnectWithFacebookiOS_Response(FBResult result)
	{
		// Ignores the result object and relies on FB.IsLoggedIn, passing FB.AccessToken on as the
		// token.
		if (FB.IsLoggedIn)
		{
			_Run_ConnectWithFacebook_SuccessResponse(FB.AccessToken);
		}
		else
		{
			_Run_ConnectWithFacebook_FailedResponse(null);
			return;
		}
	}
	
	public static void _Run_ConnectWithFacebook_SuccessResponse(System.Object token)
	{
		string accessToken = (string) token;
		Debug.Log("fbtoken");
		_FbToken = accessToken;
		// Resets the register state so the first rejection after a new login again plays the
		// username form and uses the first-time wording.
		isTryingToRegister = false;
		MessageBoxPlayer.ShowWaitingMessage ("Logging into Curry Goat Revenge...");

		OnlineStatic.instance.StartCoroutine (_Run_LoginToCurryGoatRevenge (null, null));
	}
	
	public static void _Run_ConnectWithFacebook_FailedResponse(System.Object token)
	{
		MessageBoxPlayer.ShowBasicMessage("There was a problem logging into Facebook. Please try again.", null);
	}
	
	private void OKdel(System.Object obj)
	{
		
	}


	#endregion
	

	public void Run_LogutWithFacebook()
	{
		// FacebookToken is left in userDetails, so a later Facebook login resends it and takes the
		// _FromOnline path.
		OnlineStatic.instance.userDetails.UserName = string.Empty;
		OnlineStatic.instance.userDetails.Password = string.Empty;
		WARAccountService.ResetService();
		OnlineStatic.LogUserIn(null);
	}

}
