using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public struct Quaternion
    {
        public static Quaternion Euler(int p0, int p1, int p2) { return default; }
        public static Vector3 operator *(Quaternion rotation, Vector3 point) { return default; }
    }
}
