/*
 * Reply holding a status string and a MaxFriends count.
 */
namespace Assets.Scripts.Services.Contracts
{
    public class AddFacebookUserResponse
    {
        public string status { get; set; }
        public int MaxFriends { get; set; }
    }
}
