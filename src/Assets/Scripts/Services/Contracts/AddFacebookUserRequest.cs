/*
 * Request body naming a player by playerID, sent together with myKey.
 */
namespace Assets.Scripts.Services.Contracts
{
    public class AddFacebookUserRequest
    {
        public string myKey { get; set; }
        public string playerID { get; set; }

    }
}
