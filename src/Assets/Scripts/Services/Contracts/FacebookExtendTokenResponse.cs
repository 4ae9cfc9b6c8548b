/*
 * Reply holding a token and a FacebookExtendStatus enum result.
 */
namespace Assets.Scripts.Services.Contracts
{
    public class FacebookExtendTokenResponse
    {
        public virtual string token { get; set; }

        public ENUMS.FacebookExtendStatus status { get; set; }
    }
}
