/*
 * Hands the Facebook friend record stored in this object's JsonComponent, along with this object,
 * to OnlineStatic so the friend gets added.
 */
using UnityEngine;
using System.Net.Mail;

public class SocialMenuButtons_FacebookFriends : MonoBehaviour
{
    public void AddFacebookFriend()
    {
        OnlineStatic.instance.SocialMenu5_AddFacebookFriend((Assets.Scripts.Services.Contracts.FacebookFriendData)this.GetComponent<JsonComponent>().data, this.gameObject);
    }
}
