// Stand-in for the game engine's analytics namespace, which the login scene imports and uses nothing of.
namespace UnityEngine.Analytics
{
    internal static class AnalyticsNamespace
    {
    }
}
