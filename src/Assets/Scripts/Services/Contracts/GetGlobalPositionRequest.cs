/*
 * Request carrying a score and myKey to ask for that score's global position.
 */
namespace Assets.Scripts.Services.Contracts
{
    public class GetGlobalPositionRequest
    {
        public string myKey { get; set; }
        public int playerScore { get; set; }

    }
}
