/*
 * Reply holding a single integer position.
 */
namespace Assets.Scripts.Services.Contracts
{
    public class GetGlobalPositionResponse
    {
        public int position { get; set; }
    }
}
