// Stands in for the engine's IUserProfile (UnityEngine.SocialPlatforms): a player of a social platform.
namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string id { get; }
    }
}
