/*
 * Registration reply holding status text and an AuthResponse token.
 */
namespace Assets.Scripts.Services.Contracts
{
    public class RegisterNewUserResponse
    {
        public string status { get; set; }

        public AuthResponse token { get; set; }
    }
}
