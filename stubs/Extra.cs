using System;
namespace UnityEngine
{
    public class Behaviour : Component { public bool enabled; }
    public class Collider : Component { }
    public class YieldInstruction { }
}
namespace AdBrixUnityAOS { class _Unused { } }
namespace UnityEngine.Analytics { class _Unused { } }
namespace UnityEngine.Networking { class _Unused { } }
namespace ChemiUtility { class _Unused { } }
namespace UnityEngine
{
    public static class EngineLoop
    {
        public static void Step(float deltaTime) { }
        public static void Post(System.Action action) { }
        public static event System.Action OnFrame;
        public static System.Func<string, bool> SceneBuilder;
        public static System.Collections.Generic.IList<GameObject> Roots { get { return null; } }
        public static void Reset() { }
    }
}
