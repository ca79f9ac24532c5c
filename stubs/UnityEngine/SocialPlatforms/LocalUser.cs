// Stands in for the engine's LocalUser (UnityEngine.SocialPlatforms.Impl): the local player of the active
// platform; Authenticate asks that platform.
using System;

namespace UnityEngine.SocialPlatforms.Impl
{
    public class LocalUser : ILocalUser
    {
        private bool m_isAuthenticated;
        private string m_strId = "0";

        public bool authenticated
        {
            get { return m_isAuthenticated; }
        }

        public string id
        {
            get { return m_strId; }
        }

        public void Authenticate(Action<bool, string> callback)
        {
            ((Local)Social.Active).Authenticate(callback);
        }

        public void SetAuthenticated(bool value)
        {
            m_isAuthenticated = value;
        }

        public void SetUserID(string id)
        {
            m_strId = id;
        }
    }
}
