using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class Mathf
    {
        public static int CeilToInt(float p0) { return default; }
        public static float Max(float a, float b) { return default; } // PENDING lead
        public static float Min(float a, float b) { return default; } // PENDING lead
    }
}
