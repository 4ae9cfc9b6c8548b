using UnityEngine;

public class ENUMS : MonoBehaviour 
{
	public enum Platform
	{
	    Unknown, 
	    Editor, 
	    Android, 
	    iOS, 
	    WindowsPhone, 
	    Windows8, 
	    Blackberry, 
	    Windows, 
	    Mac, 
	    Linux, 
	    XboxOne, 
	    PS4, 
	    Wii
	} 
	
	/// <summary>
	/// Location in game, used with gamemode with options for menu (otherwise we don't know what menu you are
	/// </summary>
	public enum GAME_MODE
	{
		HARD, NORMAL, MENU
	}
	/// <summary>
	/// logged in method being used, used to select how we log in.
	/// </summary>
	public enum LoggedInMethod
	{
		None, LocalUser, FacebookUser
	}
	
	public enum OnlineStatus
	{
		OFFLINE, ONLINE
	}
	
	public enum TruncateOptions
	{
		None = 0,
		FinishWord = 1,
		AllowLastWordToGoOverMaxLength = 2,
		IncludeEllipsis = 4
	}
		
	public enum WWWStatus
	{
		NO_STATUS, 
		REGISTERED,
		ERROR_COULD_NOT_RESOLVE_HOST,
		ERROR_COULD_NOT_CONNECT_TO_HOST,
		ERROR_BAD_REQUEST,
		ERROR_BAD_REQUEST_USERNAME_PASS_INCORRECT,
		ERROR_IS_ALREADY_TAKEN
	}
	
	public enum SocialDataType
	{
		SearchUserData, FriendScoreData, FacebookFriendData
	}
	
	public enum ToggleGlobalFriendsOptions
	{
		Friends, Global, Facebook, Search
	}
	
	public enum FacebookLoginStatus
	{
		None,
		Success,
		NewUsernameRequired,
		NewUsernameRequired_Suggested,
		UsernameExists,
		EmailExists
	}
	
	public enum FacebookExtendStatus
	{
		Success,
		Failed_Expired,
		Failed_AppIDInvalid
	}
}
