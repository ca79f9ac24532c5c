using System;
namespace DG.Tweening
{
    public class Tween { }
    public delegate T DOGetter<T>();
    public delegate void DOSetter<T>(T v);
    public static class ShortcutExtensions
    {
        public static Tween DOMove(this UnityEngine.Transform t, UnityEngine.Vector3 v, float d) { return null; }
        public static Tween DOLocalMoveY(this UnityEngine.Transform t, float v, float d) { return null; }
    }
}
namespace AdBrixUnityAOS { class _Unused { } }
namespace UnityEngine.Networking // PENDING W1
{
    public class UploadHandlerRaw { public UploadHandlerRaw(byte[] b) { } }
    public class DownloadHandlerBuffer { public string text { get { return null; } } }
    public class UnityWebRequest : System.IDisposable
    {
        public UnityWebRequest(string url, string method) { }
        public UploadHandlerRaw uploadHandler; public DownloadHandlerBuffer downloadHandler;
        public bool isNetworkError, isHttpError; public string error;
        public void SetRequestHeader(string k, string v) { }
        public AsyncOperation SendWebRequest() { return null; }
        public void Dispose() { }
    }
}
