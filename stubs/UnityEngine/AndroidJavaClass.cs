// Stands in for the engine's AndroidJavaClass (UnityEngine): a Java class reached through the Android
// bridge. The only static field here is com.unity3d.player.UnityPlayer.currentActivity, the publisher
// SDK's activity (see PublisherSdkStandIn).
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        private const string UNITY_PLAYER = "com.unity3d.player.UnityPlayer";

        private readonly string m_strClassName;

        public AndroidJavaClass(string className) : base(className)
        {
            m_strClassName = className;
        }

        public T GetStatic<T>(string fieldName)
        {
            if (m_strClassName == UNITY_PLAYER && fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)PublisherSdkStandIn.Activity;
            }
            throw new AndroidJavaException("java.lang.NoSuchFieldError: no static field " + fieldName + " in " + m_strClassName);
        }
    }
}
