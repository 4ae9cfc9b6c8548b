// Stand-in for the Unity engine's analytics and the namespaces the scripts import: analytics calls are printed, nothing is sent.

namespace UnityEngine.Cloud.Analytics
{
    public enum AnalyticsResult { Ok, NotInitialized }
    public static class UnityAnalytics
    {
        public static AnalyticsResult StartSDK(string appId) { Debug.Log("[Analytics] start " + appId); return AnalyticsResult.Ok; }
        public static AnalyticsResult Transaction(string productId, decimal amount, string currency, string receipt = null, string signature = null)
        {
            Debug.Log("[Analytics] transaction " + productId + " " + amount + " " + currency);
            return AnalyticsResult.Ok;
        }
    }
}
namespace UnityEngine.SocialPlatforms { public interface ILocalUser { string userName { get; } } }
namespace UnityEngine.SceneManagement { public enum LoadSceneMode { Single, Additive } }
namespace UnityEngine { public class CrashReport { public string text; } }
