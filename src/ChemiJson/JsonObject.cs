using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

namespace ChemiJson
{
    public class JsonObject
    {
        public string GetName() { return default; }
        public object GetValue() { return default; }
    }
}
