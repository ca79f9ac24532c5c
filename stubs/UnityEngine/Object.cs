using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class Object
    {
        public static void Destroy(GameObject gameObject) { }
        public static void DestroyImmediate(Object gameObject) { }
        public static void DontDestroyOnLoad(Object p0) { }
        public static GameObject Instantiate(GameObject go_TitleContent, Transform transform) { return default; }
        public static GameObject Instantiate(Object p0) { return default; }
    }
}
