/*
 * Reply to adding a searched player: status text and MaxFriends.
 */
namespace Assets.Scripts.Services.Contracts
{
    public class AddSearchedUserResponse
    {
        public string status { get; set; }
        public int MaxFriends { get; set; }

    }
}
