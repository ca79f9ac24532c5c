using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class Resources
    {
        public static Object Load(string path) { return default; }
        public static T Load<T>(string path) { return default; }
        public static GameObject NewPrefab(string path) { return default; }
    }
}
