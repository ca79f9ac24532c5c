// Stands in for Google Play Games' PlayGamesPlatform (GooglePlayGames): Activate makes it Social's
// platform. No Google account is signed in on this device, as with the default platform (see
// UnityEngine.SocialPlatforms.Local: a test may set Instance.AccountId).
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : Local
    {
        private static PlayGamesPlatform s_pInstance;

        public static bool DebugLogEnabled;

        static PlayGamesPlatform()
        {
            EngineLoop.OnReset += () =>
            {
                s_pInstance = null;
                DebugLogEnabled = false;
            };
        }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (s_pInstance == null)
                {
                    s_pInstance = new PlayGamesPlatform();
                }
                return s_pInstance;
            }
        }

        // The service's own screen is not rebuilt: the board asked for is logged.
        public void ShowLeaderboardUI(string leaderboardId)
        {
            Debug.Log("PlayGamesPlatform: leaderboard " + leaderboardId);
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            if (DebugLogEnabled)
            {
                Debug.Log("PlayGamesPlatform: activated");
            }
            return Instance;
        }
    }
}
