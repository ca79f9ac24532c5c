using System;
namespace AdBrixUnityAOS { class _Unused { } }
namespace UnityEngine.Networking { class _Unused { } }
