using System;
namespace UnityEngine
{
    public class Behaviour : Component { public bool enabled; }
    public class Collider : Component { }
    public class YieldInstruction { }
}
namespace DG.Tweening
{
    public class Tween { }
    public delegate T DOGetter<T>();
    public delegate void DOSetter<T>(T v);
}
namespace AdBrixUnityAOS { class _Unused { } }
namespace UnityEngine.Analytics { class _Unused { } }
namespace UnityEngine.Networking { class _Unused { } }
namespace ChemiUtility { class _Unused { } }
