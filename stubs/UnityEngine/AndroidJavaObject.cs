// Stands in for the engine's AndroidJavaObject (UnityEngine): a Java object reached through the Android
// bridge. The only Java object here is the publisher SDK's activity (UnityPlayer.currentActivity), whose
// calls go to PublisherSdkStandIn; any other object has no methods.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private readonly string m_strClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_strClassName = className;
        }

        public void Call(string methodName, params object[] args)
        {
            if (ReferenceEquals(this, PublisherSdkStandIn.Activity))
            {
                PublisherSdkStandIn.Call(methodName, args);
                return;
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: no method " + methodName + " in " + m_strClassName);
        }
    }

    public class AndroidJavaException : System.Exception
    {
        public AndroidJavaException(string message) : base(message)
        {
        }
    }
}
