using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get { return default; } }
        public Transform transform { get { return default; } }
        public T GetComponent<T>() { return default; }
    }
}
