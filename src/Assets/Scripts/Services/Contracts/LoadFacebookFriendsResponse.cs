/*
 * Reply listing Facebook friends, where each FacebookFriendData entry holds a player's ID, rank,
 * name, profile picture URL, highest score and combo, level, cash and an isLoggedInPlayer flag.
 * Friends is a public field, while the entry members are properties.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Services.Contracts
{
    public class LoadFacebookFriendsResponse
    {
        public List<FacebookFriendData> Friends;

    }

    public class FacebookFriendData
    {
        public string PlayerID { get; set; }
        public int Rank { get; set; }
        public string ProfilePicURL { get; set; }
        public string Name { get; set; }
        public int HighestScore { get; set; }
        public int HighestCombo { get; set; }
        public int Level { get; set; }
        public int Cash { get; set; }
        public bool isLoggedInPlayer { get; set; }
    }
}
