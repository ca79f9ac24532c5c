// Stands in for the engine's Social (UnityEngine): the active social platform (settable) and its local
// player. The default platform has nobody signed in; EngineLoop.Reset puts a fresh one back.
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        private static ISocialPlatform s_pActive;

        static Social()
        {
            EngineLoop.OnReset += () => s_pActive = null;
        }

        public static ISocialPlatform Active
        {
            get
            {
                if (s_pActive == null)
                {
                    s_pActive = new Local();
                }
                return s_pActive;
            }
            set { s_pActive = value; }
        }

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static void ReportScore(long score, string board, System.Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }

        public static void ReportProgress(string achievementID, double progress, System.Action<bool> callback)
        {
            Active.ReportProgress(achievementID, progress, callback);
        }
    }
}
