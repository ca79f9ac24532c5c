using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public struct Color
    {
        public Color(float p0, float p1, float p2) { }
        public Color(float p0, float p1, float p2, float alpha) { }
        public Color(int p0, int p1, int p2) { }
        public static Color white;
    }
}
