using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class GameObject : Object
    {
        public GameObject(string p0) { }
        public bool activeSelf { get { return default; } }
        public GameObject gameObject;
        public Transform transform { get { return default; } }
        public T AddComponent<T>() { return default; }
        public static GameObject Find(string p0) { return default; }
        public T GetComponent<T>() { return default; }
        public void SetActive(bool value) { }
    }
}
