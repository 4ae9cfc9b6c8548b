/*
 * Flips the leaderboard between Global and Friends and keeps the local and OnlineStatic selections
 * in step, then reloads the scores.
 */
using UnityEngine;

public class SocialMenuButtons_ToggleGlobalFriends : MonoBehaviour
{
	public ENUMS.ToggleGlobalFriendsOptions currentSelection = ENUMS.ToggleGlobalFriendsOptions.Global;
	
	public GameObject GlobalButton;
	public GameObject FriendsButton;
	
	public void Toggle()
	{
		// Only Global and Friends are handled. If currentSelection holds Facebook or Search,
		// nothing changes, but the scores are still reloaded below.
		switch(currentSelection)
		{
		case ENUMS.ToggleGlobalFriendsOptions.Friends: OnlineStatic.instance.FriendScores_CurrentToggleSelection = ENUMS.ToggleGlobalFriendsOptions.Global;  currentSelection = ENUMS.ToggleGlobalFriendsOptions.Global;    break;
		case ENUMS.ToggleGlobalFriendsOptions.Global:  OnlineStatic.instance.FriendScores_CurrentToggleSelection = ENUMS.ToggleGlobalFriendsOptions.Friends;  currentSelection = ENUMS.ToggleGlobalFriendsOptions.Friends;  break;
		}
		
		OnlineStatic.instance.SocialMenu5_LoadFriendsScores();
	}
}
