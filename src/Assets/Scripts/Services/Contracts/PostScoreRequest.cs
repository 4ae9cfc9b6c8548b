/*
 * Request posting a run's level, score, highest combo and cash, sent with myKey.
 */
namespace Assets.Scripts.Services.Contracts
{
    public class PostScoreRequest
    {
        public string myKey { get; set; }
        public int Level { get; set; }
        public int Score { get; set; }
        public int HighestCombo { get; set; }
        public int Cash { get; set; }
    }
}
