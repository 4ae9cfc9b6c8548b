/*
 * Request carrying a Facebook token and myKey to load friends.
 */
namespace Assets.Scripts.Services.Contracts
{
    public class LoadFacebookFriendsRequest
    {
        public string myKey { get; set; }

        public virtual string token { get; set; }
    }
}
