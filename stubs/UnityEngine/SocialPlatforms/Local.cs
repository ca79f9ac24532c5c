// Stands in for the engine's default social platform (UnityEngine.SocialPlatforms.Local): on this device
// no account is signed in, so Authenticate answers (false, reason) on the next frame. A test that wants a
// player sets AccountId: Authenticate then signs that account in and answers true. The service itself is
// not rebuilt: a score or progress report goes through when the player is signed in.
using System;
using UnityEngine.SocialPlatforms.Impl;

namespace UnityEngine.SocialPlatforms
{
    public class Local : ISocialPlatform
    {
        private readonly LocalUser m_pLocalUser = new LocalUser();

        // The account this device would sign in with; null: none.
        public string AccountId { get; set; }

        public ILocalUser localUser
        {
            get { return m_pLocalUser; }
        }

        internal void Authenticate(Action<bool, string> callback)
        {
            EngineLoop.Post(() =>
            {
                if (AccountId != null)
                {
                    m_pLocalUser.SetUserID(AccountId);
                    m_pLocalUser.SetAuthenticated(true);
                }
                callback(AccountId != null, AccountId != null ? string.Empty : "No account is signed in on this device");
            });
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Answer(callback);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Answer(callback);
        }

        private void Answer(Action<bool> callback)
        {
            if (callback != null)
            {
                EngineLoop.Post(() => callback(m_pLocalUser.authenticated));
            }
        }
    }
}
