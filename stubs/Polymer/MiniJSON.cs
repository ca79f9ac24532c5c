using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

namespace Polymer
{
    public class MiniJSON
    {
        public static object jsonDecode(string json) { return default; }
        public static string jsonEncode(Dictionary<string, string> obj) { return default; }
        public static string jsonEncode(Hashtable obj) { return default; }
    }
}
