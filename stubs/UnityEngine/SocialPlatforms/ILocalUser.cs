// Stands in for the engine's ILocalUser (UnityEngine.SocialPlatforms): the player signed in (or not) on
// this device.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        void Authenticate(Action<bool, string> callback);
    }
}
