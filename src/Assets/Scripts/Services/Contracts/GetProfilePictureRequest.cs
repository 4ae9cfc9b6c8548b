/*
 * Request naming a profilePictureID, sent with myKey.
 */
namespace Assets.Scripts.Services.Contracts
{
    public class GetProfilePictureRequest
    {
        public string myKey { get; set; }
        public string profilePictureID { get; set; }
    }
}
