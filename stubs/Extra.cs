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
namespace UnityEngine.Networking { class _Unused { } }
