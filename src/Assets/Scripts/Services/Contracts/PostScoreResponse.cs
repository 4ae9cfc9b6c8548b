/*
 * Reply to posting a score, holding only a status string.
 */
namespace Assets.Scripts.Services.Contracts
{
    public class PostScoreResponse
    {
        public string status { get; set; }
    }
}
