/*
 * A persistent singleton MonoBehaviour runs the game's online layer: account login and
 * registration screens, user search, adding friends, friend and Facebook leaderboards, score
 * posting, profile pictures and a Facebook screenshot upload. Start restores the user, checks how
 * old a Facebook login is, then logs the user in or out through the static LogUserIn, which swaps
 * the SocialMenu panels and sets the Online flag that several server calls check first. Most
 * server calls share one shape: if WARAccountService.Authenticated they call the service at once,
 * otherwise they first authenticate with the saved username and password and continue only if an
 * access token comes back. Results arrive in a matching Callback method. List callbacks destroy
 * the old rows, build one prefab row per entry under a grid, store the entry on the row's
 * JsonComponent, and hand the rows to one shared DownloadProfilePictures coroutine, stopping any
 * earlier run.
 */
using UnityEngine;
using System.Collections;
using Assets.Scripts.Services;
using Assets.Scripts.Services.Contracts;
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Bson;
using Newtonsoft.Json;
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine.Cloud.Analytics;
using FacebookHelper;
using UnityEngine.UI;


#pragma warning disable 1591
#pragma warning disable 0108
/// <summary>
/// Static members such as LogUserIn and SetOnlineStatus reach the scene through instance, so they
/// need Awake or Start to have run first.
/// </summary>
public class OnlineStatic : MonoBehaviour
{
    /// <summary>
    /// Last created OnlineStatic; Awake destroys any earlier one, so the newest instance wins.
    /// </summary>
    public static OnlineStatic instance;
    /// <summary>
    /// Set only through SetOnlineStatus; false makes the leaderboard loads and both score posts
    /// return without calling the server.
    /// </summary>
    public bool Online = false;
    public PlayAnimationHelper playAnimationPlayer;
    
    public FacebookUserDetails userDetails;

    //Registration/Login
    public GameObject Account_Username;
    public GameObject Account_Password;
    public GameObject Account_ConfirmPassword;
    public GameObject Account_Email;

    //Animations
    public GameObject SocialMenu1;
    public GameObject SocialMenu2;
    public GameObject SocialMenu3;
    public GameObject SocialMenu4;
    public GameObject SocialMenu5;
    public GridLayoutGroup FacebookGrid;
    public GridLayoutGroup LeaderboardGrid;
    public GridLayoutGroup SearchUserGrid;
    public GridLayoutGroup FriendScoreGrid;

    //Profile Pic
    protected internal Coroutine downloadProfilePicCoroutine;
    /// <summary>
    /// Profile picture IDs already saved through ES2 in this session; a hit loads the file
    /// "&lt;id&gt;file.png" instead of downloading. It starts empty on each run, so a picture is
    /// downloaded again the first time it is shown in a session.
    /// </summary>
    List<string> downloadedProfilePics = new List<string>();

    //Stage Select Online Area
    public GameObject StageSelectOnlineArea_Username;
    public RawImage _StageSelectOnlineArea_ProfilePic;
    public Texture2D _StageSelectOnlineArea_ProfilePic_Default;

    //Facebook Objects
    public InputField Register_FBUsername;

    //Search user
    public InputField SearchUser_SearchBox;
    public GameObject SearchUser_UserPrefab;
    /// <summary>
    /// Row objects and their data entries are appended together, so index i in both lists refers to
    /// the same user.
    /// </summary>
    List<GameObject> SearchUser_UserObjects = new List<GameObject>();
    List<SearchUserData> SearchUser_UserObjectsData = new List<SearchUserData>();
    /// <summary>
    /// Row whose add request is pending; the add callbacks hide its "Add Button". Only one is
    /// tracked, so a second add before the first reply overwrites it.
    /// </summary>
    GameObject LastAddedUser;

    //Scores
    public GameObject FriendScores_UserPrefab;
    public Text FriendScores_TotalGlobalPlayers, FriendScores_TotalFacebookFriends, FriendScores_TotalFriends;
    public GameObject FriendScores_UserScoreRoot;
    List<GameObject> FriendScores_UserObjects = new List<GameObject>();
    List<FriendScoreData> FriendScores_UserObjectsData = new List<FriendScoreData>();
    /// <summary>
    /// Chooses which total label SocialMenu5_LoadFriendsScoresCallback updates with the response
    /// count.
    /// </summary>
    public ENUMS.ToggleGlobalFriendsOptions FriendScores_CurrentToggleSelection = ENUMS.ToggleGlobalFriendsOptions.Global;

    //Facebook Objects
    public GameObject FacebookFriends_UserPrefab;
    List<GameObject> FacebookFriends_UserObjects = new List<GameObject>();
    List<FacebookFriendData> FacebookFriends_UserObjectsData = new List<FacebookFriendData>();

    //In Game
    public SocialMenuButtons_Ingame SocialMenuButtons_PostScore_instance;
    /// <summary>
    /// PNG bytes filled by GrabScreen and read later by CreateAlbum, so GrabScreen must finish
    /// before an upload starts.
    /// </summary>
    byte[] SocialMenuButtons_screenshotData;

    private static Animator animator;
    private static int socialNewUsernameHash = Animator.StringToHash("Social - NewUsername");
    /// <summary>
    /// Query most recently sent to the server; the debounce compares the search box against it to
    /// skip repeat searches.
    /// </summary>
    private string lastSearched = string.Empty;
    /// <summary>
    /// True during the 2 second window of ForceWaitFor2Seconds, while SocialMenu5_Search ignores
    /// new input.
    /// </summary>
    private bool waitingForNextSearch = false;

	

    // Init
    void Awake()
    {
        // Destroys the whole GameObject of the older instance, not only this component, so a scene
        // reload keeps just one copy.
        if(instance != null)
        {
            Destroy(instance.gameObject);
        }

        instance = this;

        // Keeps the object across scene loads, which keeps instance valid for the static methods.
        DontDestroyOnLoad(instance.transform.gameObject);
    }


	/************************************************************************/
    void Start()
    {
        // Sets instance again in case another Awake ran in between.
        instance = this;
        userDetails = new FacebookUserDetails();

        // Check current saved tokens
        CheckTokens();

        // Init UA
        InitialiseAnalytics();

        //Set variables
        SetMultiplayerValues();

        // Must come after SetMultiplayerValues, because Title_PostScore returns at once unless
        // LogUserIn has already set Online.
        UploadNewHighScore();
        
    }


    void InitialiseAnalytics()
    {
        string appId = "YOUR_UNITY_ANALYTICS_APP_ID";
        // Starts Unity Analytics with the app id string above.
        UnityAnalytics.StartSDK(appId);
    }

    private void UploadNewHighScore()
    {
        // Retries a score upload that PostGameStatsScreen flagged as not yet sent.
        if (PostGameStatsScreen.HighScoreNotUploaded)
        {
            Title_PostScore();
        }
    }


    void Update()
    {

    }

    private void SetMultiplayerValues()
    {

        // Copies the stored credentials into the login fields so TryToLogin and
        // StoreUserAndPassCredentials read the same values.
        Account_Username.GetComponent<InputField>().text = userDetails.UserName;
        Account_Password.GetComponent<InputField>().text = userDetails.Password;

        // UserName must not be null here; an empty name takes the logged-out path of LogUserIn,
        // any other name the logged-in path.
        LogUserIn(userDetails.UserName.ToLower());
    }


    public void PlayAnimation_FBnewUsername()
    {
        playAnimationPlayer.PlayAnimation("SocialMenu - 1 to 3");
    }

    private void CheckTokens()
    {
        // Only Facebook logins are aged; local logins skip the check.
        if (userDetails.LoggedInMethod == ENUMS.LoggedInMethod.FacebookUser)
        {
            TimeSpan timeDifference;
            // TimeSpan.Days truncates toward zero, so a gap under one day counts as 0 and fails
            // the "> 0" test. Example: a login 40 days ago puts the 50 day mark 10 days ahead
            // (passes) and the 30 day mark 10 days behind (fails), giving the "Renewing" branch; a
            // login 10 days ago passes both and needs no renewal.
            DateTime dateToCheck = userDetails.DateLoggedIn.AddDays(50);
            timeDifference = dateToCheck - DateTime.Now;
            if (timeDifference.Days > 0)
            {
                dateToCheck = userDetails.DateLoggedIn.AddDays(30);
                timeDifference = dateToCheck - DateTime.Now;
                if (timeDifference.Days > 0)
                {
                    Debug.Log("1No need to renew");
                }
                else
                {
                    Debug.Log("2Renewing");
                }
            }
            else
            {
                // More than about 50 days since login: the saved credentials are wiped before the
                // service is reset and the user is logged out.
                Debug.Log("Expired");

                userDetails.UserName = string.Empty;
                userDetails.Password = string.Empty;
                

                WARAccountService.ResetService();
                // The null name drives LogUserIn's logged-out branch, which also clears the
                // Facebook token and the saved profile picture.
                LogUserIn(null);
            }
        }
    }


    public void SocialMenu1_Screen1_Validate()
    {
        // Empty fields are checked first so the user gets the clearer message before the length
        // rule.
        if (Account_Username.GetComponent<InputField>().text == string.Empty || Account_Password.GetComponent<InputField>().text == string.Empty)
        {
            MessageBoxPlayer.ShowBasicMessage("You must enter both a desired username and password first.", null);
        }
        else
        {
            // Each field needs 5 or more characters; "abcd" is rejected, "abcde" moves on to
            // screen 2.
            if (Account_Username.GetComponent<InputField>().text.Length < 5 || Account_Password.GetComponent<InputField>().text.Length < 5)
            {
                MessageBoxPlayer.ShowBasicMessage("Both your username and password must be at least 5 characters long.", null);
            }
            else
            {
                playAnimationPlayer.PlayAnimation("SocialMenu - 2 - To Screen 2");
            }
        }
    }

    public void SocialMenu1_Screen1_RegisterAccount()
    {
        string username = Account_Username.GetComponent<InputField>().text;
        string password = Account_Password.GetComponent<InputField>().text;
        string confirmPassword = Account_ConfirmPassword.GetComponent<InputField>().text;
        string email = Account_Email.GetComponent<InputField>().text;
        
        // Validation here is only the empty check inside TryToRegister; the length rule lives in
        // SocialMenu1_Screen1_Validate.
        TryToRegister(username, password, confirmPassword, email);
    }

    protected internal static void TryToRegister(string userName, string password, string confirmPassword, string email)
    {
        // Any empty field makes it return without a message or a request.
        if (userName == string.Empty || password == string.Empty || confirmPassword == string.Empty || email == string.Empty)
        {
            return;
        }
        
        MessageBoxPlayer.ShowWaitingMessage("Registering, Please wait...");

        string formData = string.Format("userName={0}&password={1}&grant_type=password", userName, password);

        RegisterNewUserRequest request = new RegisterNewUserRequest();
        request.Username = userName;
        request.Password = password;
        request.ConfirmPassword = confirmPassword;
        request.Email = email;

        // Sends the platform with the registration; the request is handled inside
        // WARAccountService.
        request.platform = GlobalFunctions.CurrentPlatform;

        WARAccountService service = new WARAccountService();
        service.RegisterNewUser(request);
    }

    public void SocialMenu1_Screen1_Login()
    {
        TryToLogin();
    }

    private void TryToLogin()
    {
        // The waiting message is shown before the Authenticated check, so it also appears when the
        // user is already authenticated and no request is made.
        MessageBoxPlayer.ShowWaitingMessage("Logging in");

        WARAccountService service = new WARAccountService();
        // The flag is false until the credentials are read, then set to true just before
        // AuthenticateUser.
        service.handleResponseErrors = false;
        if (WARAccountService.Authenticated)
        {
        }
        else
        {

            string userName = Account_Username.GetComponent<InputField>().text;
            string password = Account_Password.GetComponent<InputField>().text;

            // Set before the request so the logged-in path of LogUserIn sees a local user and
            // skips the Facebook permission check.
            userDetails.LoggedInMethod = ENUMS.LoggedInMethod.LocalUser;

            service.handleResponseErrors = true;
            service.AuthenticateUser(userName, password, (obj) =>
            {
                AuthResponse response = (AuthResponse)obj;
                // Connection and bad request errors are inspected only when a token came back;
                // either error resets LoggedInMethod to None.
                if (!string.IsNullOrEmpty(response.access_token))
                {
                    if (service.wwwClient.error != null)
                    {
                        if (GlobalFunctions.CheckHttpRequestStatus(service.wwwClient) == ENUMS.WWWStatus.ERROR_COULD_NOT_RESOLVE_HOST || GlobalFunctions.CheckHttpRequestStatus(service.wwwClient) == ENUMS.WWWStatus.ERROR_COULD_NOT_CONNECT_TO_HOST)
                        {
                            MessageBoxPlayer.ShowBasicMessage("Unable to connect. Please ensure you are connected to the internet.", null);
                            userDetails.LoggedInMethod = ENUMS.LoggedInMethod.None;
                        }
                    }
                    else
                    {
                        //success
                    }
                    
                    if (GlobalFunctions.CheckHttpRequestStatus(service.wwwClient) == ENUMS.WWWStatus.ERROR_BAD_REQUEST)
                    {
                        MessageBoxPlayer.ShowBasicMessage("Unable to log in. Is your username or password correct?", null);
                        userDetails.LoggedInMethod = ENUMS.LoggedInMethod.None;
                    }
                }
                // Success is judged by the service's static Authenticated flag, not by the token
                // check above.
                if (WARAccountService.Authenticated)
                {
                    MessageBoxPlayer.ShowBasicMessage("Successfully logged in.", null);

                    // Must run before LogUserIn, which reads userDetails.UserName; typing
                    // "PlayerOne" stores and shows "playerone".
                    StoreUserAndPassCredentials();
                    userDetails.LoggedInMethod = ENUMS.LoggedInMethod.LocalUser;
                    LogUserIn(userDetails.UserName);
                    userDetails.SaveData();

                    // Loads the leaderboard straight after login; it works because LogUserIn has
                    // just set Online.
                    SocialMenu5_LoadFriendsScores();
                }
            });
        }


    }

    public void SocialMenu1_Screen1_ToMenu4(object noValueNeeded)
    {
        playAnimationPlayer.PlayAnimation("SocialMenu - 2 to 4");
        
    }

    /// <summary>
    /// An empty or null name resets the UI to the logged-out state; any other name is shown as
    /// logged in.
    /// </summary>
    public static void LogUserIn(string username)
    {
        if (username == null || username == string.Empty)
        {
            // Writes the null or empty name into the label, which leaves it blank.
            instance.StageSelectOnlineArea_Username.GetComponent<Text>().text = username;

            instance.Account_Username.GetComponent<InputField>().text = string.Empty;
            instance.Account_Password.GetComponent<InputField>().text = string.Empty;

            // Only SocialMenu1 is active after logout, so the login screen is what the user sees.
            instance.SocialMenu1.SetActive(true);
            instance.SocialMenu2.SetActive(false);
            instance.SocialMenu3.SetActive(false);
            instance.SocialMenu4.SetActive(false);
            instance.SocialMenu5.SetActive(false);

            SetOnlineStatus(ENUMS.OnlineStatus.OFFLINE);

            instance.userDetails.FacebookToken = string.Empty;
            instance.userDetails.LoggedInMethod = ENUMS.LoggedInMethod.None;
            
            // Deleting the saved picture before ShowSavedProfilePicture makes it fall back to the
            // default texture.
            ES2.Delete("PROFILE_PICTUREfile.png");
            instance.userDetails.SaveData();
            instance.ShowSavedProfilePicture();  
        }
        else
        {

            instance.StageSelectOnlineArea_Username.GetComponent<Text>().text = username;

            instance.SocialMenu1.SetActive(false);
            instance.SocialMenu2.SetActive(false);
            instance.SocialMenu3.SetActive(false);
            // Only SocialMenu4 is active when logged in.
            instance.SocialMenu4.SetActive(true);
            instance.SocialMenu5.SetActive(false);

            //Set Online variable to true.
            SetOnlineStatus(ENUMS.OnlineStatus.ONLINE);

            // Facebook users get a permission check whose results go to OnlineAuthenticator.
            if (instance.userDetails.LoggedInMethod == ENUMS.LoggedInMethod.FacebookUser)
            {
                //Check Permissions.
                FacebookHelper.FacebookHelper.GetPermissions(OnlineAuthenticator.GetPermissionsSuccessResponse, OnlineAuthenticator.GetPermissionsFailedResponse);
            }
        }
    }
    
    /// <summary>
    /// The username is lowercased but the password is kept as typed.
    /// </summary>
    public void StoreUserAndPassCredentials()
    {
        userDetails.UserName = Account_Username.GetComponent<InputField>().text.ToLower();
        userDetails.Password = Account_Password.GetComponent<InputField>().text;
    }

    
    /// <summary>
    /// Only OFFLINE and ONLINE change the flag; any other value leaves it as it was.
    /// </summary>
    public static void SetOnlineStatus(ENUMS.OnlineStatus status)
    {
        switch (status)
        {
            case ENUMS.OnlineStatus.OFFLINE:
                    instance.Online = false;
                break;
            case ENUMS.OnlineStatus.ONLINE:
                    instance.Online = true;
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// Coroutine that posts a BSON request for the signed-in user's picture, saves the PNG through
    /// ES2 and shows it. The Authorization header is added only for a non-empty token.
    /// </summary>
    protected internal IEnumerator GetUserProfilePicture(string userToken)
    {
        string url = "https://api.game-backend.example/api/me/GetProfilePicture";

        GetProfilePictureRequest request = new GetProfilePictureRequest();
        request.myKey = GlobalValues.GetOnlinezBRO;

        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Content-Type", "application/bson");
        headers.Add("Accept", "application/bson");

        if (!string.IsNullOrEmpty(userToken))
        {
            headers.Add("Authorization", "Bearer " + userToken);
        }
        byte[] serializedData = new byte[0];

        // The writer's block ends before ToArray, so the whole serialized request is in the buffer
        // that becomes the POST body.
        using (MemoryStream stream = new MemoryStream())
        {
            using (BsonWriter writer = new BsonWriter(stream))
            {
                JsonSerializer serializer = new JsonSerializer();
                serializer.Serialize(writer, request);
            }

            serializedData = stream.ToArray();

            string serialized = Convert.ToBase64String(serializedData);
        }

        // Passing a body makes WWW send a POST with the BSON headers above.
        WWW client = new WWW(url, serializedData, headers);

        while(!client.isDone) yield return client;

        // Three error statuses show a message and end the coroutine without saving; NO_STATUS and
        // any other status go on to read the image.
        switch (GlobalFunctions.CheckHttpRequestStatus(client))
        {
            case ENUMS.WWWStatus.NO_STATUS:
                break;
            case ENUMS.WWWStatus.ERROR_COULD_NOT_RESOLVE_HOST:
                MessageBoxPlayer.ShowBasicMessage("Unable to connect. Please try again.", null);
                yield break;
            case ENUMS.WWWStatus.ERROR_BAD_REQUEST:
                MessageBoxPlayer.ShowBasicMessage("Something isnt right....", null);
                yield break;
            case ENUMS.WWWStatus.ERROR_COULD_NOT_CONNECT_TO_HOST:
                MessageBoxPlayer.ShowBasicMessage("Unable to connect. Please try again.", null);
                yield break;
            default:
                break;
        }

        // Re-encodes the downloaded texture as PNG so the saved file can be read back by
        // Texture2D.LoadImage.
        byte[] pic = client.texture.EncodeToPNG();
        //download pic and store on device for reading on this account
        
        ES2.SaveRaw(pic, "PROFILE_PICTUREfile.png"); 

        ShowSavedProfilePicture();
        
    }

    /// <summary>
    /// Shows the saved picture if the ES2 file exists, otherwise the default texture.
    /// </summary>
    protected internal void ShowSavedProfilePicture()
    {
        if (ES2.Exists("PROFILE_PICTUREfile.png"))
        {
            //Check whether we have profile pic
            byte[] localpic = ES2.LoadRaw("PROFILE_PICTUREfile.png");

            // 512x512 is only a start size; LoadImage resizes the texture to the stored image.
            Texture2D localtex = new Texture2D(512, 512);
            localtex.LoadImage(localpic);

            _StageSelectOnlineArea_ProfilePic.texture = localtex;
            // The white tint is set only on the saved picture path; the default branch keeps the
            // current color.
            _StageSelectOnlineArea_ProfilePic.color = Color.white;
        }
        else
        {
            _StageSelectOnlineArea_ProfilePic.texture = _StageSelectOnlineArea_ProfilePic_Default;
        }
    }



    #region Search Users


    /// <summary>
    /// Debounced entry for the search box: queries shorter than 3 characters are ignored, and so is
    /// any input during a running 2 second wait.
    /// </summary>
    public void SocialMenu5_Search(string searchQuery)
    {
        if (searchQuery.Length < 3 || waitingForNextSearch) return;

        StartCoroutine(ForceWaitFor2Seconds(searchQuery));

        //When 2 seconds elapses, search for user (IF current query is different from active query in stored SearchBox.text
    }

    /// <summary>
    /// Waits 2 seconds, then searches with the box's current text, not the text that started the
    /// wait. Example: typing "abc" starts a wait, "abcd" typed 1 second later is ignored, and at 2
    /// seconds "abcd" is searched and a new wait starts; if the box still reads "abcd" when that
    /// wait ends, nothing more is sent.
    /// </summary>
    IEnumerator ForceWaitFor2Seconds(string currentSearch)
    {
        waitingForNextSearch = true;
        yield return new WaitForSeconds(2);

        waitingForNextSearch = false;

        // Each search starts a fresh wait, so the chain ends only once the text stops changing.
        if (SearchUser_SearchBox.text != lastSearched)
        {
            StartCoroutine(ForceWaitFor2Seconds(SearchUser_SearchBox.text));
            SocialMenu5_RunSearch(SearchUser_SearchBox.text);
        }
        
    }

    private void SocialMenu5_RunSearch(string searchQuery)
    {
        // Recorded before the request, so a failed search still counts as done for the debounce.
        lastSearched = searchQuery;

        Debug.Log(string.Format("Searching for: {0}", searchQuery));

        WARAccountService service = new WARAccountService();

        // When not authenticated it logs in with the saved credentials first; an empty token ends
        // the search without a message.
        if (WARAccountService.Authenticated)
        {
            service.SearchUser(searchQuery, SocialMenu5_RunSearchCallback);
        }
        else
        {
            string username = OnlineStatic.instance.userDetails.UserName;
            string password = OnlineStatic.instance.userDetails.Password;

            service.AuthenticateUser(username, password, (obj) =>
            {
                AuthResponse response = (AuthResponse)obj;
                if (!string.IsNullOrEmpty(response.access_token))
                {
                    service.SearchUser(searchQuery, SocialMenu5_RunSearchCallback);
                }
            });
        }

        
    }

    /// <summary>
    /// Replaces the previous result rows with one prefab row per returned user, then starts picture
    /// downloads for them.
    /// </summary>
    private void SocialMenu5_RunSearchCallback(System.Object obj)
    {
        SearchUserResponse result = (SearchUserResponse)obj;
        if (result != null)
        {
            //Remove previous search
            foreach (GameObject go in this.SearchUser_UserObjects)
            {
                Destroy(go);
            }

            // Both lists are cleared together to keep them aligned.
            SearchUser_UserObjects.Clear();
            SearchUser_UserObjectsData.Clear();

            //Add New search

            if (result.searchUserData.Count > 0)
            {
                foreach (SearchUserData user in result.searchUserData)
                {
                    GameObject go = Instantiate(SearchUser_UserPrefab) as GameObject;

                    // Setting parent keeps the world transform, so local scale, position and
                    // rotation are reset to let the grid lay the row out cleanly.
                    go.transform.parent = SearchUserGrid.transform;

                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localEulerAngles = Vector3.zero;

                    go.name = user.Name;
                    go.SetActive(true);

                    // Passes a limit of 18 and the IncludeEllipsis option to
                    // GlobalFunctions.TruncateString for the nickname.
                    go.transform.FindChild("Nickname").GetComponent<Text>().text = GlobalFunctions.TruncateString(user.Name, 18, ENUMS.TruncateOptions.IncludeEllipsis);
                    go.transform.FindChild("Rank").GetComponent<Text>().text = user.Rank.ToString();

                    //assign user to gameobject.
                    go.GetComponent<JsonComponent>().data = user;

                    // DownloadProfilePictures reads each user back from the JsonComponent data set
                    // just above.
                    SearchUser_UserObjects.Add(go);
                    SearchUser_UserObjectsData.Add(user);
                }

                // Stops any download still running for an older list before starting one for these
                // rows, since all lists share one handle.
                if (downloadProfilePicCoroutine != null)
                    StopCoroutine(downloadProfilePicCoroutine);

                downloadProfilePicCoroutine = StartCoroutine(DownloadProfilePictures(SearchUser_UserObjects, ENUMS.SocialDataType.SearchUserData)); 
            }
        }
        else
        {
            MessageBoxPlayer.ShowBasicMessage("Something seems to be wrong...", null);
        }
    }

    /// <summary>
    /// Walks the rows in order and gets each picture ID from the row's JsonComponent, cast by type.
    /// Cached IDs load from ES2; others are fetched one by one. A connection or bad request error
    /// ends the coroutine, so later rows keep their current picture.
    /// </summary>
    private IEnumerator DownloadProfilePictures(List<GameObject> userGOs, ENUMS.SocialDataType type)
    {

        foreach (GameObject go in userGOs)
        {
            if (userGOs == null)
            {
                break;
            }
            string url = "https://api.game-backend.example/api/me/GetProfilePicture";
            string profilePic = null;
            // The type must match what the row stores, or the cast fails.
            if (type == ENUMS.SocialDataType.SearchUserData)
            {
                SearchUserData user = ((SearchUserData)go.GetComponent<JsonComponent>().data);

                profilePic = user.ProfilePicURL;
            }
            if (type == ENUMS.SocialDataType.FriendScoreData)
            {
                FriendScoreData user = ((FriendScoreData)go.GetComponent<JsonComponent>().data);

                profilePic = user.ProfilePicURL;
            }
            if (type == ENUMS.SocialDataType.FacebookFriendData)
            {
                FacebookFriendData user = ((FacebookFriendData)go.GetComponent<JsonComponent>().data);

                profilePic = user.ProfilePicURL;
            }
            // A null ID matches neither this check nor the download branch, so the row is left
            // unchanged.
            if(downloadedProfilePics.Contains(profilePic))
            {
                // The ES2 file name is the picture ID followed by "file.png", as saved further
                // down.
                byte[] localpic = ES2.LoadRaw(profilePic + "file.png");

                Texture2D localtex = new Texture2D(512, 512);
                localtex.LoadImage(localpic);

                RawImage localrawimage = go.transform.FindChild("Profile Pic").FindChild("Panel").FindChild("Profile Pic").GetComponent<RawImage>();
                localrawimage.texture = localtex;
                localrawimage.color = Color.white;
            }
            else if(profilePic != null)
            {
                

                // Unlike GetUserProfilePicture, this request carries the picture ID and takes its
                // token from OnlineAuthenticator.
                GetProfilePictureRequest request = new GetProfilePictureRequest();
                request.myKey = GlobalValues.GetOnlinezBRO;
                request.profilePictureID = profilePic;

                Dictionary<string, string> headers = new Dictionary<string, string>();
                headers.Add("Content-Type", "application/bson");
                headers.Add("Accept", "application/bson");

                if (!string.IsNullOrEmpty(OnlineAuthenticator._AuthResponse.access_token))
                {
                    headers.Add("Authorization", "Bearer " + OnlineAuthenticator._AuthResponse.access_token);
                }
                byte[] serializedData = new byte[0];

                using (MemoryStream stream = new MemoryStream())
                {
                    using (BsonWriter writer = new BsonWriter(stream))
                    {
                        JsonSerializer serializer = new JsonSerializer();
                        serializer.Serialize(writer, request);
                    }

                    serializedData = stream.ToArray();

                    string serialized = Convert.ToBase64String(serializedData);
                }

                // Rows are fetched one at a time; the loop resumes only after this request is
                // done.
                WWW client = new WWW(url, serializedData, headers);

                while (!client.isDone) yield return client;

                switch (GlobalFunctions.CheckHttpRequestStatus(client))
                {
                    case ENUMS.WWWStatus.NO_STATUS:
                        break;
                    case ENUMS.WWWStatus.ERROR_COULD_NOT_RESOLVE_HOST:
                        MessageBoxPlayer.ShowBasicMessage("Unable to connect. Please try again.", null);
                        yield break;
                    case ENUMS.WWWStatus.ERROR_BAD_REQUEST:
                        MessageBoxPlayer.ShowBasicMessage("Something isnt right....", null);
                        yield break;
                    case ENUMS.WWWStatus.ERROR_COULD_NOT_CONNECT_TO_HOST:
                        MessageBoxPlayer.ShowBasicMessage("Unable to connect. Please try again.", null);
                        yield break;
                    default:
                        break;
                }


                byte[] pic = client.texture.EncodeToPNG();

                // The 512x512 size is replaced by the real image size in LoadImage.
                Texture2D tex = new Texture2D(512, 512);
                tex.LoadImage(pic);

                RawImage rawimage = go.transform.FindChild("Profile Pic").FindChild("Panel").FindChild("Profile Pic").GetComponent<RawImage>();
                rawimage.texture = tex;
                rawimage.color = Color.white;

                // The file is saved and the ID added only after a successful fetch, so a failed
                // fetch is tried again the next time.
                ES2.SaveRaw(pic, profilePic + "file.png");
                downloadedProfilePics.Add(profilePic);
            }
            
            
            
        }

        

        

    }

    protected internal void SocialMenu5_RunSearch_Error()
    {
        //show messagebox that there was an error. ensure user is connected.
        MessageBoxPlayer.ShowBasicMessage("An error has occured. Please ensure you are connected to the internet.", null);
    }




    /// <summary>
    /// Shows a waiting message, remembers the row so its button can be hidden, then sends the add
    /// request once authenticated.
    /// </summary>
    protected internal void SocialMenu5_AddFriend(SearchUserData user, GameObject go)
    {
        MessageBoxPlayer.ShowWaitingMessage(string.Format("Adding {0} as friend. Please wait...", user.Name));

        LastAddedUser = go;

        WARAccountService service = new WARAccountService();

        if (WARAccountService.Authenticated)
        {
            service.AddSearchedUser(user, SocialMenu5_AddFriendCallback);
        }
        else
        {
            string username = OnlineStatic.instance.userDetails.UserName;
            string password = OnlineStatic.instance.userDetails.Password;

            service.AuthenticateUser(username, password, (obj) =>
            {
                AuthResponse response = (AuthResponse)obj;
                if (!string.IsNullOrEmpty(response.access_token))
                {
                    service.AddSearchedUser(user, SocialMenu5_AddFriendCallback);
                }
            });
        }
    }

    /// <summary>
    /// "ok" hides the remembered row's "Add Button"; "full" reports the server's MaxFriends. Any
    /// other status only hides the waiting message.
    /// </summary>
    private void SocialMenu5_AddFriendCallback(System.Object obj)
    {
        AddSearchedUserResponse result = (AddSearchedUserResponse)obj;

        if (result != null)
        {
            //On success, hide wait screen, show button pressed - grey out. play sucess.
            MessageBoxPlayer.HideWaitingMessage();
            if (result.status == "ok")
            {
                LastAddedUser.transform.FindChild("Add Button").gameObject.SetActive(false);
            }

            if (result.status == "full")
            {
                MessageBoxPlayer.ShowBasicMessage(string.Format("Your friends list is full. Maximum {0} friends.", result.MaxFriends), null);
            }
        }
        else
        {
            MessageBoxPlayer.ShowBasicMessage("Something seems to be wrong...", null);
        }
    }

    protected internal void SocialMenu5_AddFriend_Error()
    {
        //show messagebox that there was an error. ensure user is connected.
        MessageBoxPlayer.ShowBasicMessage("An error has occured. Please ensure you are connected to the internet.", null);
    }

    /// <summary>
    /// Same flow as SocialMenu5_AddFriend, but the request goes through AddFacebookUser.
    /// </summary>
    protected internal void SocialMenu5_AddFacebookFriend(FacebookFriendData user, GameObject go)
    {
        MessageBoxPlayer.ShowWaitingMessage(string.Format("Adding {0} as friend. Please wait...", user.Name));

        LastAddedUser = go;

        WARAccountService service = new WARAccountService();

        if (WARAccountService.Authenticated)
        {
            service.AddFacebookUser(user, SocialMenu5_AddFacebookFriendCallback);
        }
        else
        {
            string username = OnlineStatic.instance.userDetails.UserName;
            string password = OnlineStatic.instance.userDetails.Password;

            service.AuthenticateUser(username, password, (obj) =>
            {
                AuthResponse response = (AuthResponse)obj;
                if (!string.IsNullOrEmpty(response.access_token))
                {
                    service.AddFacebookUser(user, SocialMenu5_AddFacebookFriendCallback);
                }
            }); ;
        }
    }

    /// <summary>
    /// Handles statuses like SocialMenu5_AddFriendCallback and uses the same LastAddedUser row.
    /// </summary>
    private void SocialMenu5_AddFacebookFriendCallback(System.Object obj)
    {
        AddFacebookUserResponse result = (AddFacebookUserResponse)obj;

        if (result != null)
        {
            //On success, hide wait screen, show button pressed - grey out. play sucess.
            MessageBoxPlayer.HideWaitingMessage();
            if (result.status == "ok")
            {
                LastAddedUser.transform.FindChild("Add Button").gameObject.SetActive(false);
            }

            if (result.status == "full")
            {
                MessageBoxPlayer.ShowBasicMessage(string.Format("Your friends list is full. Maximum {0} friends.", result.MaxFriends), null);
            }
        }
        else
        {
            MessageBoxPlayer.ShowBasicMessage("Something seems to be wrong...", null);
        }
    }

    protected internal void SocialMenu5_AddFacebookFriend_Error()
    {
        //show messagebox that there was an error. ensure user is connected.
        MessageBoxPlayer.ShowBasicMessage("An error has occured. Please ensure you are connected to the internet.", null);
    }
    #endregion



    #region Friends Scores
    /// <summary>
    /// Returns at once when offline; otherwise clears the leaderboard rows and stops picture
    /// downloads before asking for scores.
    /// </summary>
    protected internal void SocialMenu5_LoadFriendsScores()
    {
        if (!Online)
        {
            return;
        }

        if (downloadProfilePicCoroutine != null)
        {
            StopCoroutine(downloadProfilePicCoroutine);
        }

        //Remove previous friends
        foreach (GameObject go in this.FriendScores_UserObjects)
        {
            Destroy(go);
        }

        FriendScores_UserObjects.Clear();
        FriendScores_UserObjectsData.Clear();

        WARAccountService service = new WARAccountService();

        if (WARAccountService.Authenticated)
        {
            // The first argument 0 is passed to LoadScores as is, both here and after
            // authentication below.
            service.LoadScores(0, SocialMenu5_LoadFriendsScoresCallback);
        }
        else
        {
            string username = OnlineStatic.instance.userDetails.UserName;
            string password = OnlineStatic.instance.userDetails.Password;

            service.AuthenticateUser(username, password, (obj) =>
            {
                AuthResponse response = (AuthResponse)obj;
                if (!string.IsNullOrEmpty(response.access_token))
                {
                    service.LoadScores(0, SocialMenu5_LoadFriendsScoresCallback);
                }
            });
        }
    }

    /// <summary>
    /// Rows are cleared again here so a reply replaces whatever is on screen, even rows built after
    /// the request was sent.
    /// </summary>
    private void SocialMenu5_LoadFriendsScoresCallback(System.Object obj)
    {
        LoadFriendsScoresResponse result = (LoadFriendsScoresResponse)obj;

        if (result != null)
        {
            //Remove previous search
            foreach (GameObject go in this.FriendScores_UserObjects)
            {
                Destroy(go);
            }

            FriendScores_UserObjects.Clear();
            FriendScores_UserObjectsData.Clear();

            // With no scores the user summary row and picture download are skipped, but the total
            // below is still updated.
            if (result.FriendScores != null && result.FriendScores.Count > 0)
            {
                // Add new search
                bool doColorChange = false;

                foreach (FriendScoreData user in result.FriendScores)
                {
                    GameObject go = Instantiate(FriendScores_UserPrefab) as GameObject;

                    go.transform.parent = FriendScoreGrid.transform;

                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localEulerAngles = Vector3.zero;

                    go.name = user.Name;
                    go.SetActive(true);

                    go.transform.FindChild("Nickname").GetComponent<Text>().text = GlobalFunctions.TruncateString(user.Name, 24, ENUMS.TruncateOptions.IncludeEllipsis);
                    go.transform.FindChild("Rank").GetComponent<Text>().text = user.Rank.ToString();
                    go.transform.FindChild("Score").GetComponent<Text>().text = user.HighestScore.ToString("N0");
                    go.transform.FindChild("Level").GetComponent<Text>().text = user.Level.ToString();
                    go.transform.FindChild("HighestCombo").GetComponent<Text>().text = user.HighestCombo.ToString();
                    go.transform.FindChild("Cash").GetComponent<Text>().text = "$" + user.Cash.ToString("N0");

                    if (user.isFacebookFriend)
                    {
                        go.transform.FindChild("FromFacebookSprite").gameObject.SetActive(true);
                    }

                    // doColorChange starts false and flips each row, so rows 2, 4, 6 lose their
                    // Image background while rows 1, 3, 5 keep it, giving stripes.
                    if (doColorChange)
                    {
                        Destroy(go.GetComponent<Image>());
                    }

                    doColorChange = !doColorChange;


                    //assign user to gameobject.
                    go.GetComponent<JsonComponent>().data = user;

                    FriendScores_UserObjects.Add(go);
                    FriendScores_UserObjectsData.Add(user);
                }

                if (downloadProfilePicCoroutine != null)
                {
                    StopCoroutine(downloadProfilePicCoroutine);
                }

                // The user's own rank, score, level, combo and cash go to a separate summary row.
                FriendScores_UserScoreRoot.transform.FindChild("Rank").GetComponent<Text>().text = result.UserScore.Rank.ToString();
                FriendScores_UserScoreRoot.transform.FindChild("Score").GetComponent<Text>().text = result.UserScore.HighestScore.ToString("N0");
                FriendScores_UserScoreRoot.transform.FindChild("Level").GetComponent<Text>().text = result.UserScore.Level.ToString();
                FriendScores_UserScoreRoot.transform.FindChild("HighestCombo").GetComponent<Text>().text = result.UserScore.HighestCombo.ToString();
                FriendScores_UserScoreRoot.transform.FindChild("Cash").GetComponent<Text>().text = "$" + result.UserScore.Cash.ToString("N0");

                downloadProfilePicCoroutine = StartCoroutine(DownloadProfilePictures(FriendScores_UserObjects, ENUMS.SocialDataType.FriendScoreData));
            }

            //Update static variables for numbers of friends.
            switch (OnlineStatic.instance.FriendScores_CurrentToggleSelection)
            {
                // Only the label for the current toggle changes. Global and Facebook show the
                // server's TotalPlayers, Friends shows the number of rows returned, or "0" for a
                // null list.
                case ENUMS.ToggleGlobalFriendsOptions.Global:
                    FriendScores_TotalGlobalPlayers.text = result.TotalPlayers.ToString();
                    break;
                case ENUMS.ToggleGlobalFriendsOptions.Facebook:
                    FriendScores_TotalFacebookFriends.text = result.TotalPlayers.ToString();
                    break;
                case ENUMS.ToggleGlobalFriendsOptions.Friends:
                    // Example: 7 returned scores with Friends selected sets the label to "7".
                    FriendScores_TotalFriends.text = result.FriendScores != null ? result.FriendScores.Count.ToString() : "0";
                    break;
                default:
                    break;
            }
        }
        else
        {

        }
    }

    protected internal void SocialMenu5_LoadFriendsScores_Error()
    {
        //show messagebox that there was an error. ensure user is connected.
        MessageBoxPlayer.ShowBasicMessage("Unable to load scores. Please ensure you are connected to the internet.", null);
    }

    /// <summary>
    /// Same flow as SocialMenu5_LoadFriendsScores for the Facebook list, with a waiting message
    /// that the callback hides.
    /// </summary>
    protected internal void SocialMenu5_LoadFacebookFriends()
    {

        if (!Online)
        {
            return;
        }

        if (downloadProfilePicCoroutine != null)
        {
            StopCoroutine(downloadProfilePicCoroutine);
        }

        //Remove previous friends
        foreach (GameObject go in this.FacebookFriends_UserObjects)
        {
            Destroy(go);
        }

        FacebookFriends_UserObjects.Clear();
        FacebookFriends_UserObjectsData.Clear();

        // The waiting message is hidden only when the callback gets a non-null result.
        MessageBoxPlayer.ShowWaitingMessage("Loading facebook friends...");

        WARAccountService service = new WARAccountService();

        if (WARAccountService.Authenticated)
        {
            service.LoadFacebookFriends(SocialMenu5_LoadFacebookFriendsCallback);
        }
        else
        {
            string username = OnlineStatic.instance.userDetails.UserName;
            string password = OnlineStatic.instance.userDetails.Password;

            service.AuthenticateUser(username, password, (obj) =>
            {
                AuthResponse response = (AuthResponse)obj;
                if (!string.IsNullOrEmpty(response.access_token))
                {
                    service.LoadFacebookFriends(SocialMenu5_LoadFacebookFriendsCallback);
                }
            });
        }
    }

    /// <summary>
    /// Rebuilds the Facebook friend rows with striping and sets the Facebook total to the count
    /// returned, including "0" for an empty list.
    /// </summary>
    private void SocialMenu5_LoadFacebookFriendsCallback(System.Object obj)
    {
        LoadFacebookFriendsResponse result = (LoadFacebookFriendsResponse)obj;

        if (result != null)
        {
            MessageBoxPlayer.HideWaitingMessage();

            //Remove previous friends
            foreach (GameObject go in this.FacebookFriends_UserObjects)
            {
                Destroy(go);
            }

            FacebookFriends_UserObjects.Clear();
            FacebookFriends_UserObjectsData.Clear();

            // A null friend list leaves the rows cleared and the total label unchanged.
            if (result.Friends != null)
            {
                if (result.Friends.Count > 0)
                {
                    // Add new search
                    bool doColorChange = false;

                    foreach (FacebookFriendData user in result.Friends)
                    {
                        GameObject go = Instantiate(FacebookFriends_UserPrefab) as GameObject;

                        go.transform.parent = FacebookGrid.transform;

                        go.transform.localScale = Vector3.one;
                        go.transform.localPosition = Vector3.zero;
                        go.transform.localEulerAngles = Vector3.zero;

                        go.name = user.Name;
                        go.SetActive(true);

                        go.transform.FindChild("Nickname").GetComponent<Text>().text = GlobalFunctions.TruncateString(user.Name, 24, ENUMS.TruncateOptions.IncludeEllipsis);
                        go.transform.FindChild("Rank").GetComponent<Text>().text = user.Rank.ToString();
                        // The score is shown without the "N0" grouping used on the friend scores
                        // list.
                        go.transform.FindChild("Score").GetComponent<Text>().text = user.HighestScore.ToString();
                        go.transform.FindChild("Level").GetComponent<Text>().text = user.Level.ToString();
                        go.transform.FindChild("HighestCombo").GetComponent<Text>().text = user.HighestCombo.ToString();
                        go.transform.FindChild("Cash").GetComponent<Text>().text = "$" + user.Cash.ToString("N0");

                        if (doColorChange)
                        {
                            Destroy(go.GetComponent<Image>());
                        }

                        doColorChange = !doColorChange;

                        //assign user to gameobject.
                        go.GetComponent<JsonComponent>().data = user;

                        FacebookFriends_UserObjects.Add(go);
                        FacebookFriends_UserObjectsData.Add(user);
                    }

                    if (downloadProfilePicCoroutine != null)
                    {
                        StopCoroutine(downloadProfilePicCoroutine);
                    }
                    // Unlike the friend scores callback, this always sets the Facebook total from
                    // the count of friends returned.
                    FriendScores_TotalFacebookFriends.text = result.Friends.Count.ToString();

                    downloadProfilePicCoroutine = StartCoroutine(DownloadProfilePictures(FacebookFriends_UserObjects, ENUMS.SocialDataType.FacebookFriendData));
                }
                else
                {
                    FriendScores_TotalFacebookFriends.text = result.Friends.Count.ToString();
                }
            }
        }
        else
        {
            MessageBoxPlayer.ShowBasicMessage("Something seems to be wrong...", null);
        }
    }

    protected internal void SocialMenu5_LoadFacebookFriends_Error()
    {
        //show messagebox that there was an error. ensure user is connected.
        MessageBoxPlayer.ShowBasicMessage("Unable to load scores. Please ensure you are connected to the internet.", null);
    }
    #endregion



    #region ingame

    public void InGame_SetSocialButtonsActiveState()
    {
    }

    public void InGame_PostScore()
    {
        _InGame_PostScore();
    }

    /// <summary>
    /// Posts the hard mode high score, the current level from the post-game screen, the highest
    /// combo from UICurryGoat and the total coins; offline it returns.
    /// </summary>
    void _InGame_PostScore()
    {
        if (!Online)
        {
            return;
        }

        WARAccountService service = new WARAccountService();

        if (WARAccountService.Authenticated)
        {

            // The values are read when the call is made, so they reflect the game state at the
            // moment of posting.
            service.PostScore(EncryptionTelsavan._thisEncryption.FetchTheValue("HighScoreHard", false),
                    MansSpawner._thisMansSpawner.postGameStatsScreen.xPScript._Level,
                    UICurryGoat.highestComboCount,
                    EncryptionTelsavan._thisEncryption.FetchTheValue("totalCoinsEarned", false),
                    InGame_PostScoreCallback);
        }
        else
        {
            string username = OnlineStatic.instance.userDetails.UserName;
            string password = OnlineStatic.instance.userDetails.Password;

            service.AuthenticateUser(username, password, (obj) =>
            {
                AuthResponse response = (AuthResponse)obj;


                if (!string.IsNullOrEmpty(response.access_token))
                {
                    service.PostScore(EncryptionTelsavan._thisEncryption.FetchTheValue("HighScoreHard", false),
                    MansSpawner._thisMansSpawner.postGameStatsScreen.xPScript._Level,
                    UICurryGoat.highestComboCount,
                    EncryptionTelsavan._thisEncryption.FetchTheValue("totalCoinsEarned", false),
                    InGame_PostScoreCallback);
                }
            });
        }
    }

    /// <summary>
    /// "ok" marks the score as posted and sets the PostGameStatsScreen.HighedUpTyme preference to
    /// 2048; a null result sets it to 4096, shows an error and shows the upload button again. Other
    /// statuses change nothing.
    /// </summary>
    private void InGame_PostScoreCallback(System.Object obj)
    {
        PostScoreResponse result = (PostScoreResponse)obj;

        if (result != null)
        {
            if (result.status == "ok")
            {
                SocialMenuButtons_PostScore_instance.postedScore = true;
                PlayerPrefs.SetInt(PostGameStatsScreen.HighedUpTyme, 2048);
            }
        }
        else
        {
            PlayerPrefs.SetInt(PostGameStatsScreen.HighedUpTyme, 4096);
            MessageBoxPlayer.ShowBasicMessage("Unable to upload score.", null);
            // Showing the button again lets the player retry the upload.
            SocialMenuButtons_PostScore_instance.UploadScoreButtonToDisable.SetActive(true);
        }
    }

    protected internal void InGame_PostScore_Error()
    {
        //show messagebox that there was an error. ensure user is connected.
        MessageBoxPlayer.ShowBasicMessage("Unable to upload score. Please ensure you are connected to the internet.", null);
    }

    public void InGame_GetGlobalPosition()
    {
        _InGame_GetGlobalPosition();
    }
    /// <summary>
    /// Asks for the global position of the hard mode high score; it has no Online check and no
    /// login fallback.
    /// </summary>
    private void _InGame_GetGlobalPosition()
    {

        WARAccountService service = new WARAccountService();

        service.GetGlobalPosition(EncryptionTelsavan._thisEncryption.FetchTheValue("HighScoreHard", false), InGame_GetGlobalPositionCallback);
    }

    private void InGame_GetGlobalPositionCallback(System.Object obj)
    {
        GetGlobalPositionResponse result = (GetGlobalPositionResponse)obj;
        if (result != null)
        {
            // The position is animated by a coroutine run on this object.
            StartCoroutine(PostGameStatsScreen._thisPostGameStasScreen.AnimateFinalStatsGlobalPosition(result.position));
        }
        else
        {

        }
    }

    protected internal void InGame_GetGlobalPositionCallback_Error()
    {
    }

    public void Title_PostScore()
    {
        _Title_PostScore();
    }

    /// <summary>
    /// Title screen version of the score post: level and combo come from FetchValueLowEncryption
    /// instead of the in-game objects.
    /// </summary>
    private void _Title_PostScore()
    {
        if (!Online)
        {
            return;
        }

        WARAccountService service = new WARAccountService();

        if (WARAccountService.Authenticated)
        {
            // The two score and coin values use FetchTheValue with false, the level and combo use
            // FetchValueLowEncryption; both branches pass the same set.
            service.PostScore(EncryptionTelsavan._thisEncryption.FetchTheValue("HighScoreHard", false),
                    EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("CurrentLevel"),
                    EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("HighestCombo"),
                    EncryptionTelsavan._thisEncryption.FetchTheValue("totalCoinsEarned", false),
                    Title_PostScoreCallback);
        }
        else
        {
            string username = OnlineStatic.instance.userDetails.UserName;
            string password = OnlineStatic.instance.userDetails.Password;

            service.AuthenticateUser(username, password, (obj) =>
            {
                AuthResponse response = (AuthResponse)obj;


                if (!string.IsNullOrEmpty(response.access_token))
                {
                    service.PostScore(EncryptionTelsavan._thisEncryption.FetchTheValue("HighScoreHard", false),
                    EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("CurrentLevel"),
                    EncryptionTelsavan._thisEncryption.FetchValueLowEncryption("HighestCombo"),
                    EncryptionTelsavan._thisEncryption.FetchTheValue("totalCoinsEarned", false),
                    Title_PostScoreCallback);
                }
            });
        }
    }

    /// <summary>
    /// Sets the same HighedUpTyme values as InGame_PostScoreCallback but has no upload button to
    /// update.
    /// </summary>
    private void Title_PostScoreCallback(System.Object obj)
    {
        PostScoreResponse result = (PostScoreResponse)obj;

        if (result != null)
        {
            if (result.status == "ok")
            {
                PlayerPrefs.SetInt(PostGameStatsScreen.HighedUpTyme, 2048);
            }
        }
        else
        {
            PlayerPrefs.SetInt(PostGameStatsScreen.HighedUpTyme, 4096);
            MessageBoxPlayer.ShowBasicMessage("Unable to upload score.", null);
        }
    }

    protected internal void Title_PostScore_Error()
    {
        //show messagebox that there was an error. ensure user is connected.
        MessageBoxPlayer.ShowBasicMessage("Unable to upload score. Please ensure you are connected to the internet.", null);
    }

    

    /// <summary>
    /// Callback from the input box raised by GrabScreen; starts the Facebook upload.
    /// </summary>
    public void InGame_PostScreenshot(System.Object obj)
    {
        StartCoroutine(CreateAlbum());
    }

    /// <summary>
    /// Captures the screen to PNG, shows the upload button again if the score is not posted yet,
    /// then asks for an optional message for the post.
    /// </summary>
    protected internal IEnumerator GrabScreen()
    {
        // ReadPixels needs a rendered frame, so the capture waits for the end of frame before
        // reading.
        yield return new WaitForEndOfFrame();

        yield return new WaitForEndOfFrame();

        // RGB24 full screen capture with no mipmaps; ReadPixels copies from the bottom-left
        // corner.
        Texture2D snap = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        snap.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        snap.Apply();

        SocialMenuButtons_screenshotData = snap.EncodeToPNG();

        yield return new WaitForEndOfFrame();
        ReenableSocialObjects(null);
        // Passes InGame_PostScreenshot and ReenableSocialObjects to the message box as its two
        // callbacks.
        MessageBoxPlayer.ShowInputBoxMessage("(Optional) Enter a message for facebook. \n \n \n \n \n", string.Empty, "Enter screenshot description/message here.",
            InGame_PostScreenshot, ReenableSocialObjects);
    
    }

    /// <summary>
    /// Waits 0.8 seconds, then posts the screenshot and the typed message as multipart form data to
    /// the Facebook Graph photos endpoint using the saved Facebook token.
    /// </summary>
    private IEnumerator CreateAlbum()
    {
        yield return new WaitForSeconds(0.8f);
        
        Debug.Log("Posting screenshot");
        WWWForm form = new WWWForm();
        form.headers["Content-Type"] = "multipart/form-data";
        // The message comes from the message box's input field, which is read at upload time.
        form.AddField("message", string.Format("{0}", MessageBoxPlayer.instance.MessageBox1InputBox.text));
        form.AddBinaryData("image", SocialMenuButtons_screenshotData, "New high score!");

        WWW client = new WWW(string.Format("https://graph.facebook.com/v2.2/me/photos?access_token={0}", userDetails.FacebookToken), form);

        MessageBoxPlayer.ShowWaitingMessage("Uploading screenshot...");
        while (!client.isDone) yield return client;

        // Any WWW error gives one generic message; on success the share button is greyed and
        // disabled.
        if (client.error != null)
        {
            MessageBoxPlayer.ShowBasicMessage("There was a problem uploading your screenshot.", null);
        }
        else
        {
            MessageBoxPlayer.ShowBasicMessage("Screenshot uploaded.", null);
            SocialMenuButtons_PostScore_instance.otherObjectsToDisable.color = new Color(0.5f, 0.5f, 0.5f, 1f);
            SocialMenuButtons_PostScore_instance.otherObjectsToDisable.GetComponent<Button>().enabled = false;
        }
	
    }

    /// <summary>
    /// Shows the upload button again only while the score has not been posted.
    /// </summary>
    protected internal void ReenableSocialObjects(System.Object obj)
    {
        if (!SocialMenuButtons_PostScore_instance.postedScore)
        {
            SocialMenuButtons_PostScore_instance.UploadScoreButtonToDisable.SetActive(true);
        }
	
    }
    #endregion


    #region Credits
    /// <summary>
    /// Opens the studio website in the device's browser.
    /// </summary>
    public void Credits_GoToWebsite()
    {
        Application.OpenURL("http://www.studio-site.example");
    }
    #endregion
}
