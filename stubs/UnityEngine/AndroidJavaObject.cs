using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public void Call(string p0) { }
        public void Call(string p0, string p1) { }
    }
}
