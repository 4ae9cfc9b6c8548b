/*
 * Drives the four leaderboard tabs. Each click handler first writes the chosen mode to
 * OnlineStatic.FriendScores_CurrentToggleSelection. It then recolours all four tab buttons so that
 * only the clicked one uses activeColour, and switches which list panel is visible. The
 * Leaderboard and Friends tabs then ask OnlineStatic to reload scores. The Facebook tab loads
 * friends only when the user is logged in through Facebook.
 */
using UnityEngine;
using UnityEngine.UI;

public class SocialMenuButtons_LeaderboardTabs : MonoBehaviour
{
	public enum ToggleLeaderboardTabs
	{
		Leaderboard,
		Friends,
		Facebook,
		Search
	}
	
	public Color activeColour;
	public Color inactiveColour;
	
	public GameObject LeaderboardButton;
	public GameObject FacebookButton;
	public GameObject FriendsButton;
	public GameObject SearchButton;
	
	public GameObject LeaderboardList;
	public GameObject FacebookList;
	public GameObject SearchList;
	
	public GameObject FacebookNotice;
	
	public void LeaderboardButtonClick()
	{	
		// The mode must be set before SocialMenu5_LoadFriendsScores at the end, because that call
		// runs with whatever selection OnlineStatic holds at that moment.
		OnlineStatic.instance.FriendScores_CurrentToggleSelection = ENUMS.ToggleGlobalFriendsOptions.Global;
		OnlineStatic.instance.FriendScores_UserScoreRoot.SetActive(true);
		LeaderboardButton.GetComponent<Image>().color = activeColour;
		FacebookButton.GetComponent<Image>().color    = inactiveColour;
		FriendsButton.GetComponent<Image>().color     = inactiveColour;
		SearchButton.GetComponent<Image>().color      = inactiveColour;
		
		LeaderboardList.SetActive(true);
		FacebookList.SetActive(false);
		SearchList.SetActive(false);
        OnlineStatic.instance.SocialMenu5_LoadFriendsScores();
	}
	
	public void FacebookButtonClick()
	{
		OnlineStatic.instance.FriendScores_CurrentToggleSelection = ENUMS.ToggleGlobalFriendsOptions.Facebook;
		OnlineStatic.instance.FriendScores_UserScoreRoot.SetActive(true);
		LeaderboardButton.GetComponent<Image>().color = inactiveColour;
		FacebookButton.GetComponent<Image>().color    = activeColour;
		FriendsButton.GetComponent<Image>().color     = inactiveColour;
		SearchButton.GetComponent<Image>().color      = inactiveColour;
		
		LeaderboardList.SetActive(false);
        FacebookList.SetActive(true);
		SearchList.SetActive(false);
        
		// Facebook users get the friend grid and a fresh load. Local users get the notice and a
		// hidden grid. Any other login method leaves both in their previous state.
		if (OnlineStatic.instance.userDetails.LoggedInMethod == ENUMS.LoggedInMethod.FacebookUser)
		{
			FacebookNotice.SetActive(false);
			OnlineStatic.instance.FacebookGrid.gameObject.SetActive(true);
            OnlineStatic.instance.SocialMenu5_LoadFacebookFriends();
		}
		else if (OnlineStatic.instance.userDetails.LoggedInMethod == ENUMS.LoggedInMethod.LocalUser)
		{
			FacebookNotice.SetActive(true);
			OnlineStatic.instance.FacebookGrid.gameObject.SetActive(false);
		}
	}
	
	public void FriendsButtonClick()
	{
		OnlineStatic.instance.FriendScores_CurrentToggleSelection = ENUMS.ToggleGlobalFriendsOptions.Friends;
		OnlineStatic.instance.FriendScores_UserScoreRoot.SetActive(true);
		LeaderboardButton.GetComponent<Image>().color = inactiveColour;
		FacebookButton.GetComponent<Image>().color    = inactiveColour;
		FriendsButton.GetComponent<Image>().color     = activeColour;
		SearchButton.GetComponent<Image>().color      = inactiveColour;
		
		// Friends shares LeaderboardList with the Leaderboard tab. Only the stored selection
		// differs, so the reload below fetches friends' scores rather than global ones.
		LeaderboardList.SetActive(true);
		FacebookList.SetActive(false);
		SearchList.SetActive(false);
        OnlineStatic.instance.SocialMenu5_LoadFriendsScores();
	}
	
	public void SearchButtonClick()
	{
		OnlineStatic.instance.FriendScores_CurrentToggleSelection = ENUMS.ToggleGlobalFriendsOptions.Search;
		// Search is the only tab that hides the user's own score row and the only one that starts
		// no load.
		OnlineStatic.instance.FriendScores_UserScoreRoot.SetActive(false);
		LeaderboardButton.GetComponent<Image>().color = inactiveColour;
		FacebookButton.GetComponent<Image>().color    = inactiveColour;
		FriendsButton.GetComponent<Image>().color     = inactiveColour;
		SearchButton.GetComponent<Image>().color      = activeColour;
		
		LeaderboardList.SetActive(false);
		FacebookList.SetActive(false);
		SearchList.SetActive(true);
	}
}
