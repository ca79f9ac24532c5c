// Stands in for the engine's ISocialPlatform (UnityEngine.SocialPlatforms): the game service Social talks
// to (Game Center, Google Play Games).
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
    }
}
