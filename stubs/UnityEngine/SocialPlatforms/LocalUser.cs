// Stands in for the engine's LocalUser (UnityEngine.SocialPlatforms.Impl): the local player of a platform;
// Authenticate asks the platform it belongs to. Tests may sign it in with SetUserID + SetAuthenticated.
using System;

namespace UnityEngine.SocialPlatforms.Impl
{
    public class LocalUser : ILocalUser
    {
        private readonly ISocialPlatform m_pPlatform;
        private bool m_isAuthenticated;
        private string m_strId = "0";
        private string m_strUserName = string.Empty;

        public LocalUser(ISocialPlatform platform)
        {
            m_pPlatform = platform;
        }

        public bool authenticated
        {
            get { return m_isAuthenticated; }
        }

        public string id
        {
            get { return m_strId; }
        }

        public string userName
        {
            get { return m_strUserName; }
        }

        public void Authenticate(Action<bool> callback)
        {
            m_pPlatform.Authenticate(this, (success, reason) =>
            {
                if (callback != null)
                {
                    callback(success);
                }
            });
        }

        public void Authenticate(Action<bool, string> callback)
        {
            m_pPlatform.Authenticate(this, callback);
        }

        public void SetAuthenticated(bool value)
        {
            m_isAuthenticated = value;
        }

        public void SetUserID(string id)
        {
            m_strId = id ?? "0";
        }

        public void SetUserName(string name)
        {
            m_strUserName = name ?? string.Empty;
        }
    }
}
