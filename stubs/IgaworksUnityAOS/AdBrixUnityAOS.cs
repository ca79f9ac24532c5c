// Stands in for IGAWorks' AdBrixUnityAOS namespace, which AdbrixManager imports and uses nothing of.
namespace AdBrixUnityAOS
{
    internal static class AdBrixNamespace
    {
    }
}
