/*
 * Facebook login request carrying the Facebook token, myKey, a platform value, a desired username,
 * and flags for registering and for asking for a long-lived token.
 */
namespace Assets.Scripts.Services.Contracts
{
    public class FacebookLoginRequest
    {
        public virtual string myKey { get; set; }

        public virtual string token { get; set; }

        public virtual string desiredUsername { get; set; }

        public virtual ENUMS.Platform platform { get; set; }

        public virtual bool isTryingToRegister { get; set; }

        public virtual bool needLongLivedAccessToken { get; set; }
    }
}
