using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class PlayerPrefs
    {
        public static int GetInt(string p0, int p1) { return default; }
        public static string GetString(string p0, string Empty) { return default; }
        public static void SetInt(string p0, int p1) { }
        public static void SetString(string p0, string Empty) { }
    }
}
