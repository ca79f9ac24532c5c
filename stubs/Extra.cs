using System;
namespace AdBrixUnityAOS { class _Unused { } }
