using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class Application
    {
        public static NetworkReachability internetReachability;
        public static int targetFrameRate;
        public static void OpenURL(string p0) { }
        public static void Quit() { }
    }
}
