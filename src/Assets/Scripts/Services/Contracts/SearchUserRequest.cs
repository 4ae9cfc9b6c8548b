/*
 * Request carrying a free-text search query and myKey.
 */
namespace Assets.Scripts.Services.Contracts
{
    public class SearchUserRequest
    {
        public string myKey { get; set; }
        public string query { get; set; }
    }
}
