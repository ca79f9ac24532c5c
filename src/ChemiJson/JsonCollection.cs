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
    public class JsonCollection : JsonObject
    {
        public int Count { get { return default; } }
        public JsonObject this[int index] { get { return default; } }
    }
}
