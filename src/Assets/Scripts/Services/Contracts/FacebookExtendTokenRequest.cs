/*
 * Request carrying a Facebook token to be extended, plus myKey.
 */
namespace Assets.Scripts.Services.Contracts
{
    public class FacebookExtendTokenRequest
    {
        public string myKey { get; set; }

        public virtual string token { get; set; }
    }
}
