/*
 * Request for a page of scores, choosing the set through ToggleGlobalFriendsOptions and giving a
 * StartFrom offset.
 */
namespace Assets.Scripts.Services.Contracts
{
    public class LoadFriendsScoresRequest
    {
        public string myKey { get; set; }

        public ENUMS.ToggleGlobalFriendsOptions toBeLoaded { get; set; }

        public int StartFrom { get; set; }
    }
}
