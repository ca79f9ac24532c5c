using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class Screen
    {
        public static int sleepTimeout;
        public static void SetResolution(int p0, int p1, bool p2) { }
    }
}
