using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class Random
    {
        public static int Range(float p0, float p1) { return default; }
        public static int Range(int p0, int p1) { return default; }
    }
}
