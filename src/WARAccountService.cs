/*
 * Talks to the game's web service for player accounts and leaderboards. Each public method builds
 * a request object stamped with GlobalValues.GetOnlinezBRO, encodes it as BSON, and posts it with
 * the stored access token. The reply goes to a matching private callback, which checks the HTTP
 * status, reports failures through OnlineStatic.instance, decodes the BSON reply and hands it to
 * the caller's delegate. Sign-in is the exception: it posts form data and reads a JSON token that
 * later requests carry. The token and the caller's delegate live in static fields, so every
 * instance shares them.
 */
using System;
using System.IO;
using Assets.Scripts.Services.Contracts;
using Newtonsoft.Json;
using UnityEngine;
using Newtonsoft.Json.Bson;
using System.Text;

public class WARAccountService : ServiceBase
{
    /// <summary>
    /// Only one delegate is kept for all pending requests: each public method overwrites it, and
    /// every response callback invokes whatever delegate is stored when its reply arrives.
    /// </summary>
    private static Action<object> callback;
    /// <summary>
    /// Holds the last sign-in response that reached the token-decoding step; the other callbacks
    /// never set it.
    /// </summary>
    protected internal WWW wwwClient; 
    /// <summary>
    /// When false, AuthenticationResponse skips every status check and decodes the reply whatever
    /// it is.
    /// </summary>
    protected internal bool handleResponseErrors = true;

    /// <summary>
    /// Bearer token sent with every request. It is set from a sign-in reply or through
    /// SetUserToken, and cleared by ResetService; until then requests go out with null.
    /// </summary>
    private static string userToken = null;

    /// <summary>
    /// True exactly when a token has been stored and it is not empty; both null and "" count as
    /// signed out.
    /// </summary>
    public static bool Authenticated
    {
        get
        {
            if (!string.IsNullOrEmpty(userToken))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    } 

    /// <summary>
    /// Lets other code install a token obtained elsewhere, such as through the social login path,
    /// so later requests carry it.
    /// </summary>
    internal static void SetUserToken(string userToken)
    {
        WARAccountService.userToken = userToken;
    }


    /// <summary>
    /// Clears the shared token so Authenticated reads false. The stored delegate is left as it is.
    /// </summary>
    public static void ResetService()
    {
        WARAccountService.userToken = null;
    } 

    /// <summary>
    /// Sends the caller's filled request to the register endpoint. The caller's object is changed,
    /// because its myKey is overwritten before encoding.
    /// </summary>
    public void RegisterNewUser(RegisterNewUserRequest request)
    {
        // Post url
        string strUrl = "https://game-service.example/api/me/register/";

        // Set values
        request.myKey = GlobalValues.GetOnlinezBRO;

        // The empty array is replaced below by the serialized request bytes.
        byte[] data_bytes = new byte[0];

        #region Convert Request to bytes

        // The request is written as a BSON document into an in-memory buffer.
        using (MemoryStream ms = new MemoryStream())
        {
            using (Newtonsoft.Json.Bson.BsonWriter writer = new Newtonsoft.Json.Bson.BsonWriter(ms))
            {
                JsonSerializer serializer = new JsonSerializer();
                serializer.Serialize(writer, request);
            }

            // Copied out after the writer's block ends, so the writer has flushed everything into
            // the buffer; MemoryStream.ToArray also works on a stream the writer has closed.
            data_bytes = ms.ToArray();
        }

        #endregion

        // Do request
        this.JsonRequestAsync(strUrl, data_bytes, userToken, HttpVerb.POST, this.RegisterNewUserCallback);
    }

    /// <summary>
    /// Turns the registration reply into a user message and, on success, signs the new player in
    /// locally. It does not call the stored delegate.
    /// </summary>
    private void RegisterNewUserCallback(object obj)
    {
        #region Validate Response

        WWW response = (WWW)obj;

        // Connection failures show a message but do not return, so the status checks below still
        // run against the same response.
        if (response.error != null)
        {
            if (GlobalFunctions.CheckHttpRequestStatus(response) == ENUMS.WWWStatus.ERROR_COULD_NOT_RESOLVE_HOST || GlobalFunctions.CheckHttpRequestStatus(response) == ENUMS.WWWStatus.ERROR_COULD_NOT_CONNECT_TO_HOST)
            {
                // SHOW MESSAGE 
                MessageBoxPlayer.ShowBasicMessage("Unable to connect. Please ensure you are connected to the internet.");
            }
        }

        // A bad request is the only failure here that ends the method early.
        if (GlobalFunctions.CheckHttpRequestStatus(response) == ENUMS.WWWStatus.ERROR_BAD_REQUEST)
        {
            // SHOW MESSAGE 
            MessageBoxPlayer.ShowBasicMessage("Unable to register. Please check boxes.");
            return; 
        }

        // A taken name or email shows its message; the method then ends because only the
        // REGISTERED branch below does any more work.
        if (GlobalFunctions.CheckHttpRequestStatus(response) == ENUMS.WWWStatus.ERROR_IS_ALREADY_TAKEN)
        {
            // SHOW MESSAGE 
            MessageBoxPlayer.ShowBasicMessage("The username and/or email address is not available.");
        }

        #endregion


        // The success path runs only for the REGISTERED status.
        if (GlobalFunctions.CheckHttpRequestStatus(response) == ENUMS.WWWStatus.REGISTERED)
        {
            RegisterNewUserResponse result;
            using (MemoryStream ms = new MemoryStream(response.bytes))
            {
                using (BsonReader reader = new BsonReader(ms))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    result = serializer.Deserialize<RegisterNewUserResponse>(reader);
                }
            }

            // The message box runs the menu change passed with it, presumably once the player
            // dismisses the message.
            MessageBoxPlayer.ShowBasicMessage("Registered. You can now post scores. Happy bucking!", OnlineStatic.instance.SocialMenu1_Screen1_ToMenu4);

            // Credentials are stored before the login state and user data are saved below.
            OnlineStatic.instance.StoreUserAndPassCredentials();
            OnlineStatic.instance.userDetails.LoggedInMethod = ENUMS.LoggedInMethod.LocalUser;

            // Default view to see highscores
            OnlineStatic.instance.FriendScores_CurrentToggleSelection = ENUMS.ToggleGlobalFriendsOptions.Global;

            // Log-in, save, then load scores. LoadScores reads the toggle set just above, so the
            // first leaderboard shown is the global one.
            OnlineStatic.LogUserIn(OnlineStatic.instance.userDetails.UserName);
            OnlineStatic.instance.userDetails.SaveData();
            OnlineStatic.instance.SocialMenu5_LoadFriendsScores();
        }
    }

    /// <summary>
    /// How sign-in happens depends on the login method already recorded on the user details, not on
    /// the arguments. For None, nothing is sent and the delegate is never called.
    /// </summary>
    public void AuthenticateUser(string username, string password, Action<object> callback)
    {
        switch (OnlineStatic.instance.userDetails.LoggedInMethod)
        {
            case ENUMS.LoggedInMethod.None:
                break;
            
            case ENUMS.LoggedInMethod.LocalUser:
                // The caller's delegate is stored first so that AuthenticationResponse can pass it
                // the decoded token.
                WARAccountService.callback = callback;
                    
                // Post url
                string strUrl = "https://game-service.example/Token";

                // Post data
                string data = string.Format("userName={0}&password={1}&grant_type=password", Uri.EscapeDataString(username ?? string.Empty), Uri.EscapeDataString(password ?? string.Empty));

                // Convert data string to byte[]
                UTF8Encoding encoding = new UTF8Encoding();
                // Form-encoded body for the token endpoint. Both fields are URL-escaped and null
                // becomes empty, so the name "a b" with password "x&y" is sent as
                // userName=a%20b&password=x%26y&grant_type=password.
                byte[] data_bytes = encoding.GetBytes(data);

                // Do request
                this.RequestAsync(strUrl, data_bytes, userToken, HttpVerb.POST, this.AuthenticationResponse);
                break;


            case ENUMS.LoggedInMethod.FacebookUser:
                // The social path hands the delegate straight to the coroutine as well; this
                // class's token handling is not used on that path.
                WARAccountService.callback = callback;

                OnlineStatic.instance.StartCoroutine(OnlineAuthenticator._Run_LoginToCurryGoatRevenge(null, callback));
                break;
        }

    }

    /// <summary>
    /// Handles the token endpoint reply. It updates the online status on connection or credential
    /// failures, and on success stores the token and passes the decoded AuthResponse to the stored
    /// delegate.
    /// </summary>
    public void AuthenticationResponse(object obj)
    {
        #region Check request status
        WWW response = (WWW)obj;
        // The connection and credential checks only apply when the response carries an error. Both
        // set the status to OFFLINE, and neither calls the delegate.
        if (this.handleResponseErrors)
        {
            if (response.error != null)
            {
               if (GlobalFunctions.CheckHttpRequestStatus(response) == ENUMS.WWWStatus.ERROR_COULD_NOT_RESOLVE_HOST || GlobalFunctions.CheckHttpRequestStatus(response) == ENUMS.WWWStatus.ERROR_COULD_NOT_CONNECT_TO_HOST)
               {
                    // SHOW MESSAGE 
                    MessageBoxPlayer.ShowBasicMessage("Unable to connect. Please ensure you are connected to the internet.");

                    // Set status 
                    OnlineStatic.SetOnlineStatus(ENUMS.OnlineStatus.OFFLINE);

                    return; 
                }

                if (GlobalFunctions.CheckHttpRequestStatus(response) == ENUMS.WWWStatus.ERROR_BAD_REQUEST_USERNAME_PASS_INCORRECT)
                {
                    // SHOW MESSAGE 
                    MessageBoxPlayer.ShowBasicMessage("Your username or password is incorrect.");

                    // Set status 
                    OnlineStatic.SetOnlineStatus(ENUMS.OnlineStatus.OFFLINE);
                    return;
                }
            }

            // This check runs whether or not an error was reported. It shows a generic message,
            // leaves the online status untouched, and skips the delegate.
            if (GlobalFunctions.CheckHttpRequestStatus(response) == ENUMS.WWWStatus.ERROR_BAD_REQUEST)
            {
                // SHOW MESSAGE 
                MessageBoxPlayer.ShowBasicMessage("An unknown error occured.");
                return;
            }

            this.wwwClient = response;
        }
        else
            this.wwwClient = response;
        #endregion

        // Unlike the other replies, the token reply is read as JSON text, not BSON. It is also
        // stored on OnlineAuthenticator for code that reads it there.
        AuthResponse auth = JsonConvert.DeserializeObject<AuthResponse>(response.text);
        if (auth == null)
            return;
        OnlineAuthenticator._AuthResponse = auth;

        // From here on, every request in this class sends this access token.
        userToken = auth.access_token;

        if (WARAccountService.callback != null)
            WARAccountService.callback(auth);
    }

    /// <summary>
    /// Asks the service for players whose name matches the query. The result reaches the delegate
    /// through SearchUserCallback.
    /// </summary>
    public void SearchUser(string query, Action<object> callback)
    {
        WARAccountService.callback = callback;

        // Post url
        string strUrl = "https://game-service.example/api/me/SearchWithName/";

        // Data
        SearchUserRequest request = new SearchUserRequest();
        request.myKey = GlobalValues.GetOnlinezBRO;
        // The query text is passed as given; no trimming or empty check happens here.
        request.query = query;

        byte[] data_bytes = new byte[0];

        #region Convert request to bytes

        using (MemoryStream ms = new MemoryStream())
        {
            using (Newtonsoft.Json.Bson.BsonWriter writer = new Newtonsoft.Json.Bson.BsonWriter(ms))
            {
                JsonSerializer serializer = new JsonSerializer();
                serializer.Serialize(writer, request);
            }

            data_bytes = ms.ToArray();
        }

        #endregion

        // Do request 
        this.JsonRequestAsync(strUrl, data_bytes, userToken, HttpVerb.POST, SearchUserCallback);
    }

    /// <summary>
    /// Shared pattern for the response callbacks below: the three connection or bad-request
    /// statuses go to an OnlineStatic error handler and end the call. NO_STATUS, and any status not
    /// named in the switch, goes on to decode the body.
    /// </summary>
    private void SearchUserCallback(object obj)
    {
        UnityEngine.Debug.Log("request response");

        WWW response = (WWW)obj;

        switch (GlobalFunctions.CheckHttpRequestStatus(response))
        {
            case ENUMS.WWWStatus.NO_STATUS:
                break;

            case ENUMS.WWWStatus.ERROR_COULD_NOT_RESOLVE_HOST:
                OnlineStatic.instance.SocialMenu5_RunSearch_Error();
                return;

            case ENUMS.WWWStatus.ERROR_BAD_REQUEST:
                OnlineStatic.instance.SocialMenu5_RunSearch_Error();
                return;

            case ENUMS.WWWStatus.ERROR_COULD_NOT_CONNECT_TO_HOST:
                OnlineStatic.instance.SocialMenu5_RunSearch_Error();
                return;
        }

        // The body is read as a BSON document of the expected response type.
        SearchUserResponse result;
        using (MemoryStream ms = new MemoryStream(response.bytes))
        {
            using (BsonReader reader = new BsonReader(ms))
            {
                JsonSerializer serializer = new JsonSerializer();
                result = serializer.Deserialize<SearchUserResponse>(reader);
            }
        }

        // This is the static delegate, so it is whichever one the most recent public call stored.
        if(callback != null)
            callback(result);
    }


    /// <summary>
    /// Asks the service to add a player found by a search to this player's friends, identified by
    /// that player's PlayerID.
    /// </summary>
    public void AddSearchedUser(SearchUserData player, Action<object> callback)
    {
        WARAccountService.callback = callback;

        // Post url
        string strUrl = "https://game-service.example/api/me/AddSearchedUser/";

        // Data
        AddSearchedUserRequest request = new AddSearchedUserRequest();
        request.myKey = GlobalValues.GetOnlinezBRO;
        request.playerID = player.PlayerID;

        byte[] data_bytes = new byte[0];

        #region Convert request to bytes

        using (MemoryStream ms = new MemoryStream())
        {
            using (Newtonsoft.Json.Bson.BsonWriter writer = new Newtonsoft.Json.Bson.BsonWriter(ms))
            {
                JsonSerializer serializer = new JsonSerializer();
                serializer.Serialize(writer, request);
            }

            data_bytes = ms.ToArray();
        }

        #endregion

        // Do request 
        this.JsonRequestAsync(strUrl, data_bytes, userToken, HttpVerb.POST, AddSearchedUserCallback);
    }

    /// <summary>
    /// Same flow as the search callback, except that failures go to the add-friend error handler.
    /// </summary>
    private void AddSearchedUserCallback(object obj)
    {
        UnityEngine.Debug.Log("request response");

        WWW response = (WWW)obj;

        switch (GlobalFunctions.CheckHttpRequestStatus(response))
        {
            case ENUMS.WWWStatus.NO_STATUS:
                break;

            case ENUMS.WWWStatus.ERROR_COULD_NOT_RESOLVE_HOST:
                OnlineStatic.instance.SocialMenu5_AddFriend_Error();
                return;

            case ENUMS.WWWStatus.ERROR_BAD_REQUEST:
                OnlineStatic.instance.SocialMenu5_AddFriend_Error();
                return;

            case ENUMS.WWWStatus.ERROR_COULD_NOT_CONNECT_TO_HOST:
                OnlineStatic.instance.SocialMenu5_AddFriend_Error();
                return;
        }

        AddSearchedUserResponse result;
        using (MemoryStream ms = new MemoryStream(response.bytes))
        {
            using (BsonReader reader = new BsonReader(ms))
            {
                JsonSerializer serializer = new JsonSerializer();
                result = serializer.Deserialize<AddSearchedUserResponse>(reader);
            }
        }

        if(callback != null)
            callback(result);
    }

    /// <summary>
    /// Same as AddSearchedUser, but the player comes from the social-network friend list and is
    /// sent to its own endpoint.
    /// </summary>
    public void AddFacebookUser(FacebookFriendData player, Action<object> callback)
    {
        WARAccountService.callback = callback;

        // Post url
        string strUrl = "https://game-service.example/api/me/AddFacebookUser/";

        // Data
        AddFacebookUserRequest request = new AddFacebookUserRequest();
        request.myKey = GlobalValues.GetOnlinezBRO;
        request.playerID = player.PlayerID;

        byte[] data_bytes = new byte[0];

        #region Convert request to bytes

        using (MemoryStream ms = new MemoryStream())
        {
            using (Newtonsoft.Json.Bson.BsonWriter writer = new Newtonsoft.Json.Bson.BsonWriter(ms))
            {
                JsonSerializer serializer = new JsonSerializer();
                serializer.Serialize(writer, request);
            }

            data_bytes = ms.ToArray();
        }

        #endregion

        // Do request 
        this.JsonRequestAsync(strUrl, data_bytes, userToken, HttpVerb.POST, AddFacebookUserCallback);
    }

    /// <summary>
    /// Failures go to the social-friend error handler; other statuses are decoded and passed on.
    /// </summary>
    private void AddFacebookUserCallback(object obj)
    {
        UnityEngine.Debug.Log("request response");

        WWW response = (WWW)obj;

        switch (GlobalFunctions.CheckHttpRequestStatus(response))
        {
            case ENUMS.WWWStatus.NO_STATUS:
                break;

            case ENUMS.WWWStatus.ERROR_COULD_NOT_RESOLVE_HOST:
                OnlineStatic.instance.SocialMenu5_AddFacebookFriend_Error();
                return;

            case ENUMS.WWWStatus.ERROR_BAD_REQUEST:
                OnlineStatic.instance.SocialMenu5_AddFacebookFriend_Error();
                return;

            case ENUMS.WWWStatus.ERROR_COULD_NOT_CONNECT_TO_HOST:
                OnlineStatic.instance.SocialMenu5_AddFacebookFriend_Error();
                return;
        }
        AddFacebookUserResponse result;
        using (MemoryStream ms = new MemoryStream(response.bytes))
        {
            using (BsonReader reader = new BsonReader(ms))
            {
                JsonSerializer serializer = new JsonSerializer();
                result = serializer.Deserialize<AddFacebookUserResponse>(reader);
            }
        }

        if (callback != null)
            callback(result);
    }

    /// <summary>
    /// Requests a page of scores starting at StartFrom. Which board is loaded comes from the
    /// current toggle on OnlineStatic, so set that toggle before calling.
    /// </summary>
    public void LoadScores(int StartFrom, Action<object> callback)
    {
        WARAccountService.callback = callback;

        // Post url
        string strUrl = "https://game-service.example/api/me/LoadScores/";

        // Data
        LoadFriendsScoresRequest request = new LoadFriendsScoresRequest();
        request.myKey = GlobalValues.GetOnlinezBRO;
        // Read when the request is built, so a toggle change afterwards does not affect a request
        // already sent.
        request.toBeLoaded = OnlineStatic.instance.FriendScores_CurrentToggleSelection;
        request.StartFrom = StartFrom;

        byte[] data_bytes = new byte[0];

        #region Convert request to bytes

        using (MemoryStream ms = new MemoryStream())
        {
            using (Newtonsoft.Json.Bson.BsonWriter writer = new Newtonsoft.Json.Bson.BsonWriter(ms))
            {
                JsonSerializer serializer = new JsonSerializer();
                serializer.Serialize(writer, request);
            }

            data_bytes = ms.ToArray();
        }

        #endregion

        // Do request 
        this.JsonRequestAsync(strUrl, data_bytes, userToken, HttpVerb.POST, LoadScoresCallback);
    }

    /// <summary>
    /// Leaderboard failures go to the score-list error handler; otherwise the decoded page is
    /// passed to the stored delegate.
    /// </summary>
    private void LoadScoresCallback(object obj)
    {
        UnityEngine.Debug.Log("request response");

        WWW response = (WWW)obj;

        switch (GlobalFunctions.CheckHttpRequestStatus(response))
        {
            case ENUMS.WWWStatus.NO_STATUS:
                break;

            case ENUMS.WWWStatus.ERROR_COULD_NOT_RESOLVE_HOST:
                OnlineStatic.instance.SocialMenu5_LoadFriendsScores_Error();
                return;

            case ENUMS.WWWStatus.ERROR_BAD_REQUEST:
                OnlineStatic.instance.SocialMenu5_LoadFriendsScores_Error();
                return;

            case ENUMS.WWWStatus.ERROR_COULD_NOT_CONNECT_TO_HOST:
                OnlineStatic.instance.SocialMenu5_LoadFriendsScores_Error();
                return;
        }
        LoadFriendsScoresResponse result;
        using (MemoryStream ms = new MemoryStream(response.bytes))
        {
            using (BsonReader reader = new BsonReader(ms))
            {
                JsonSerializer serializer = new JsonSerializer();
                result = serializer.Deserialize<LoadFriendsScoresResponse>(reader);
            }
        }

        if (callback != null)
            callback(result);
    }

    /// <summary>
    /// Asks the service for the player's social-network friends, passing the saved social-login
    /// token along with the service key.
    /// </summary>
    public void LoadFacebookFriends(Action<object> callback)
    {
        WARAccountService.callback = callback;

        // Post url
        string strUrl = "https://game-service.example/api/me/LoadFacebookFriends/";

        // Data
        LoadFacebookFriendsRequest request = new LoadFacebookFriendsRequest();
        request.myKey = GlobalValues.GetOnlinezBRO;
        // Taken from the saved user details; this method does not check or refresh it.
        request.token = OnlineStatic.instance.userDetails.FacebookToken;

        byte[] data_bytes = new byte[0];

        #region Convert request to bytes

        using (MemoryStream ms = new MemoryStream())
        {
            using (Newtonsoft.Json.Bson.BsonWriter writer = new Newtonsoft.Json.Bson.BsonWriter(ms))
            {
                JsonSerializer serializer = new JsonSerializer();
                serializer.Serialize(writer, request);
            }

            data_bytes = ms.ToArray();
        }

        #endregion

        // Do request 
        this.JsonRequestAsync(strUrl, data_bytes, userToken, HttpVerb.POST, LoadFacebookFriendsCallback);
    }

    /// <summary>
    /// Social friend list failures go to their own error handler; the decoded list goes to the
    /// delegate.
    /// </summary>
    private void LoadFacebookFriendsCallback(object obj)
    {
        UnityEngine.Debug.Log("request response");

        WWW response = (WWW)obj;

        switch (GlobalFunctions.CheckHttpRequestStatus(response))
        {
            case ENUMS.WWWStatus.NO_STATUS:
                break;

            case ENUMS.WWWStatus.ERROR_COULD_NOT_RESOLVE_HOST:
                OnlineStatic.instance.SocialMenu5_LoadFacebookFriends_Error();
                return;

            case ENUMS.WWWStatus.ERROR_BAD_REQUEST:
                OnlineStatic.instance.SocialMenu5_LoadFacebookFriends_Error();
                return;

            case ENUMS.WWWStatus.ERROR_COULD_NOT_CONNECT_TO_HOST:
                OnlineStatic.instance.SocialMenu5_LoadFacebookFriends_Error();
                return;
        }
        LoadFacebookFriendsResponse result;
        using (MemoryStream ms = new MemoryStream(response.bytes))
        {
            using (BsonReader reader = new BsonReader(ms))
            {
                JsonSerializer serializer = new JsonSerializer();
                result = serializer.Deserialize<LoadFacebookFriendsResponse>(reader);
            }
        }

        if (callback != null)
            callback(result);
    }

    /// <summary>
    /// Submits one game's score, level, highest combo and cash in a single request. The values are
    /// sent as given, without range checks.
    /// </summary>
    public void PostScore(int Score, int Level, int HighestCombo, int Cash, Action<object> callback)
    {
        WARAccountService.callback = callback;

        // Post url
        string strUrl = "https://game-service.example/api/me/PostScore/";

        // Data
        PostScoreRequest request = new PostScoreRequest();
        request.myKey = GlobalValues.GetOnlinezBRO;
        request.Score = Score;
        request.Level = Level;
        request.HighestCombo = HighestCombo;
        request.Cash = Cash;

        byte[] data_bytes = new byte[0];

        #region Convert request to bytes

        using (MemoryStream ms = new MemoryStream())
        {
            using (Newtonsoft.Json.Bson.BsonWriter writer = new Newtonsoft.Json.Bson.BsonWriter(ms))
            {
                JsonSerializer serializer = new JsonSerializer();
                serializer.Serialize(writer, request);
            }

            data_bytes = ms.ToArray();
        }

        #endregion

        // Do request 
        this.JsonRequestAsync(strUrl, data_bytes, userToken, HttpVerb.POST, PostScoreCallback);
    }

    /// <summary>
    /// Score post failures go to the in-game error handler; the decoded reply goes to the delegate.
    /// </summary>
    private void PostScoreCallback(object obj)
    {
        UnityEngine.Debug.Log("request response");

        WWW response = (WWW)obj;

        switch (GlobalFunctions.CheckHttpRequestStatus(response))
        {
            case ENUMS.WWWStatus.NO_STATUS:
                break;

            case ENUMS.WWWStatus.ERROR_COULD_NOT_RESOLVE_HOST:
                OnlineStatic.instance.InGame_PostScore_Error();
                return;

            case ENUMS.WWWStatus.ERROR_BAD_REQUEST:
                OnlineStatic.instance.InGame_PostScore_Error();
                return;

            case ENUMS.WWWStatus.ERROR_COULD_NOT_CONNECT_TO_HOST:
                OnlineStatic.instance.InGame_PostScore_Error();
                return;
        }
        PostScoreResponse result;
        using (MemoryStream ms = new MemoryStream(response.bytes))
        {
            using (BsonReader reader = new BsonReader(ms))
            {
                JsonSerializer serializer = new JsonSerializer();
                result = serializer.Deserialize<PostScoreResponse>(reader);
            }
        }

        if (callback != null)
            callback(result);
    }

    /// <summary>
    /// Asks where a given score would place on the global leaderboard. The score is passed in and
    /// need not be one that was posted.
    /// </summary>
    public void GetGlobalPosition(int Score, Action<object> callback)
    {
        WARAccountService.callback = callback;

        // Post url
        string strUrl = "https://game-service.example/api/me/GetGlobalLeaderboardPosition/";

        // Data
        GetGlobalPositionRequest request = new GetGlobalPositionRequest();
        request.myKey = GlobalValues.GetOnlinezBRO;
        request.playerScore = Score;

        byte[] data_bytes = new byte[0];

        #region Convert request to bytes

        using (MemoryStream ms = new MemoryStream())
        {
            using (Newtonsoft.Json.Bson.BsonWriter writer = new Newtonsoft.Json.Bson.BsonWriter(ms))
            {
                JsonSerializer serializer = new JsonSerializer();
                serializer.Serialize(writer, request);
            }

            data_bytes = ms.ToArray();
        }

        #endregion

        // Do request 
        this.JsonRequestAsync(strUrl, data_bytes, userToken, HttpVerb.POST, GetGlobalPositionCallback);
    }

    /// <summary>
    /// Rank lookup failures go to their in-game error handler. Unlike the other callbacks, this one
    /// writes no debug log line.
    /// </summary>
    private void GetGlobalPositionCallback(object obj)
    {
        WWW response = (WWW)obj;

        switch (GlobalFunctions.CheckHttpRequestStatus(response))
        {
            case ENUMS.WWWStatus.NO_STATUS:
                break;

            case ENUMS.WWWStatus.ERROR_COULD_NOT_RESOLVE_HOST:
                OnlineStatic.instance.InGame_GetGlobalPositionCallback_Error();
                return;

            case ENUMS.WWWStatus.ERROR_BAD_REQUEST:
                OnlineStatic.instance.InGame_GetGlobalPositionCallback_Error();
                return;

            case ENUMS.WWWStatus.ERROR_COULD_NOT_CONNECT_TO_HOST:
                OnlineStatic.instance.InGame_GetGlobalPositionCallback_Error();
                return;
        }
        GetGlobalPositionResponse result;
        using (MemoryStream ms = new MemoryStream(response.bytes))
        {
            using (BsonReader reader = new BsonReader(ms))
            {
                JsonSerializer serializer = new JsonSerializer();
                result = serializer.Deserialize<GetGlobalPositionResponse>(reader);
            }
        }

        if (callback != null)
            callback(result);
    }
}
