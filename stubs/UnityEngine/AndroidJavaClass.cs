using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class AndroidJavaClass
    {
        public AndroidJavaClass(string p0) { }
        public T GetStatic<T>(string p0) { return default; }
    }
}
