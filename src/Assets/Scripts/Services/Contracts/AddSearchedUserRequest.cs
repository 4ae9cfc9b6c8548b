/*
 * Request body naming a searched player by playerID, sent with myKey.
 */
namespace Assets.Scripts.Services.Contracts
{
    public class AddSearchedUserRequest
    {
        public string myKey { get; set; }
        public string playerID { get; set; }
    }
}
