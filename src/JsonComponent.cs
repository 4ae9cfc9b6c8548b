using UnityEngine;

public class JsonComponent : MonoBehaviour
{
    // The row's SearchUserData, FriendScoreData or FacebookFriendData
    public object data;
}
