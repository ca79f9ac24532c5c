using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class Debug
    {
        public static void Log(string p0) { }
        public static void LogError(string p0) { }
        public static void LogErrorFormat(string p0, int characterId) { }
    }
}
