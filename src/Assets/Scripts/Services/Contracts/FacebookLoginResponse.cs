/*
 * Facebook login reply with a success flag, a FacebookLoginStatus, a suggested username, an
 * AuthResponse and an extended Facebook token string.
 */
namespace Assets.Scripts.Services.Contracts
{
    public class FacebookLoginResponse
    {
        public virtual string suggestedUsername { get; set; }

        public virtual bool success { get; set; }

        public virtual ENUMS.FacebookLoginStatus status { get; set; }

        public virtual AuthResponse token { get; set; }

        public virtual string extendedFacebookToken { get; set; }
    }
}
