/*
 * Collects game-wide constants in one place: build identifiers, hash salts, the web root, store
 * links, PlayerPrefs key names, a group size limit, Facebook response markers and encryption key
 * material. The private values are reached only through read-only static properties, and nothing
 * in the class reassigns them.
 */
using UnityEngine;

public class GlobalValues : MonoBehaviour
{
    private const string VersionNumber = "1.5.1"; //Helps to show in the menu and log, to determine if were working with the latest files. IMPORTANTE -> SAME VERSION USED IN THE BUILD!

    public const int AndroidVersionCodeNo = 8;

    //Define the "salt" used in the hashes
    private const string DaHashBro = "YOUR_HASH_SALT"; //DO not change, VERY IMPORTANT -> BUT PATTERN NEEDS TO BE THE SAME
    //Define the online salt used in the hash
    private const string DaOnlinezBro = "YOUR_ONLINE_HASH_SALT"; //Same as above /!\ VERY IMPORTANT
    //Define the website
    private const string DaWebzBro = "http://game.example/"; //End in / !
    //Define the number of areas loaded in at once
    public const int AreasLoadedAtOnce = 8;
    //Store the store link for the different versions
    protected internal const string PaidVersionStoreLink = "http://store.example"; //Amazon Link
    protected internal const string ThisVersionStoreLink = "http://store.example"; //Play Store Link
    // Define all PlayerPrefs values used in the game in this global script
    //Username (stored after logging in through here)
    public const string PP_PlayerUsername = "PLAYER_USERNAME";
    //Password (stored after logging in through here)
    public const string PP_PlayerPassword = "PLAYER_PASSWORD";

    //Login method (either manual or facebook)
    public const string PP_LoggedInMethod = "LOGGED_IN_METHOD";
    //Facebook token
    public const string PP_FacebookToken = "FBTOKEN";
    //Date when person logged in last time
    public const string PP_DateLoggedIn = "DATELOGGEDIN";
    //Profile Picture
    public const string PP_ProfilePicture = "PROFILE_PICTURE";

    //MULTIPLAYER SYSTEM
    public const int Multiplayer_Group_MaxUsers = 15;

    //Facebook json response values
    public const string FacebookError = "WWW-AUTHENTICATE";
    public const string FacebookError_InvalidToken = "invalid_token";

    /// <summary>
    /// Private and reached only through GetAESKEYBRO; the IV below is likewise reached only through
    /// GetAESIVBRO.
    /// </summary>
    private static string AES_Key = "YOUR_AES_KEY"; //Used for encryption
    private static string AES_IV = "0"; //Used for encryption

    
    

    //Member functions
    //Used to return the Global Values defines in this class
    
    public static string GetHashBRO
    {
        get { return DaHashBro; }
    }

    /// <summary>
    /// protected internal makes this getter visible within the same assembly and to derived types,
    /// unlike the public getters around it.
    /// </summary>
    protected internal static string GetOnlinezBRO
    {
        get { return DaOnlinezBro; }
    }

    public static string GetDaWebzBRO
    {
        get { return DaWebzBro; }
    }

    /// <summary>
    /// A new array is built on every read, so a caller that alters the array it got cannot change
    /// the delimiter seen by others; the array form fits String.Split.
    /// </summary>
    public static char[]     WebMsgDelimiter // Define a char others can call for a delimiter
    {
        get
        {
            return new[] { '|' };
        }
    }

    public static char[]     Delimiter2 // Define another char others can call for a second delimiter
    {
        get
        {
            return new[] { ':' };
        }
    }

   
    public static string GetAESKEYBRO
    {
        get { return AES_Key; }
    }

    public static string GetAESIVBRO
    {
        get { return AES_IV; }
    }

}
