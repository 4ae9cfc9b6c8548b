/*
 * Passes the searched user record from this object's JsonComponent, with this object, to
 * OnlineStatic to add as a friend.
 */
using UnityEngine;
using System.Net.Mail;

public class SocialMenuButtons_Search : MonoBehaviour
{
	public void AddFriend()
	{
		OnlineStatic.instance.SocialMenu5_AddFriend((Assets.Scripts.Services.Contracts.SearchUserData)this.GetComponent<JsonComponent>().data, this.gameObject);
	}
}
