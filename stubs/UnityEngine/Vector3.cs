using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public struct Vector3
    {
        public Vector3(float p0, float p1, int p2) { }
        public Vector3(float xSize, float ySize, float p2) { }
        public Vector3(int p0, float p1, int p2) { }
        public Vector3(int p0, int p1, int p2) { }
        public static Vector3 up;
        public float x;
        public float y;
    }
}
