using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class Transform : Component
    {
        public int childCount;
        public Vector3 localPosition;
        public Vector3 localScale;
        public Transform parent;
        public Vector3 position;
        public Tween DOLocalMoveY(float p0, float p1) { return default; }
        public Tween DOMove(Vector3 targetPos, float p1) { return default; }
        public Transform Find(string n) { return default; }
        public Transform FindChild(string p0) { return default; }
        public Transform GetChild(int p0) { return default; }
        public T GetComponent<T>() { return default; }
        public void SetParent(Transform transform) { }
    }
}
