using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public struct Vector2
    {
        public Vector2(int p0, float p1) { }
        public static implicit operator Vector2(Vector3 v) { return default; }
        public static implicit operator Vector3(Vector2 v) { return default; }
    }
}
