/*
 * Search reply holding a list of SearchUserData entries, each with a player ID, rank, profile
 * picture URL and name, which is fewer members than the friend score entries carry.
 */
using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace Assets.Scripts.Services.Contracts
{
    public class SearchUserResponse
    {
        public List<SearchUserData> searchUserData { get; set; }
    }

    public class SearchUserData
    {
        public string PlayerID { get; set; }
        public int Rank { get; set; }
        public string ProfilePicURL { get; set; }
        public string Name { get; set; }
    }
}
