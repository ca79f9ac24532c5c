// Stands in for the engine's default social platform (UnityEngine.SocialPlatforms.Local): on this device
// no account is signed in, so Authenticate answers (false, reason) on the next frame. A test that wants
// a player sets AccountId (and AccountName): Authenticate then signs that account in and answers true.
using System;
using UnityEngine.SocialPlatforms.Impl;

namespace UnityEngine.SocialPlatforms
{
    public class Local : ISocialPlatform
    {
        private readonly LocalUser m_pLocalUser;

        public Local()
        {
            m_pLocalUser = new LocalUser(this);
        }

        // The account this device would sign in with; null: none.
        public string AccountId { get; set; }
        public string AccountName { get; set; }

        public ILocalUser localUser
        {
            get { return m_pLocalUser; }
        }

        public void Authenticate(ILocalUser user, Action<bool, string> callback)
        {
            EngineLoop.Post(() =>
            {
                LocalUser local = user as LocalUser;
                bool success = AccountId != null && local != null;
                if (success)
                {
                    local.SetUserID(AccountId);
                    local.SetUserName(AccountName ?? AccountId);
                    local.SetAuthenticated(true);
                }
                if (callback != null)
                {
                    callback(success, success ? string.Empty : "No account is signed in on this device");
                }
            });
        }
    }
}
