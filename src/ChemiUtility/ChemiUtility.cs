// The maker's utility namespace: LobbyScene_WebRequest imports it and uses none of its members.
namespace ChemiUtility
{
    internal static class ChemiUtilityNamespace
    {
    }
}
