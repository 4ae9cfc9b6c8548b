/*
 * Registration request with a username, a password and its confirmation, an email, myKey and a
 * platform enum value.
 */
namespace Assets.Scripts.Services.Contracts
{
    public class RegisterNewUserRequest
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string ConfirmPassword { get; set; }
        public string Email { get; set; }
        public string myKey { get; set; }
        public virtual ENUMS.Platform platform { get; set; }
    }
}
