using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public void CancelInvoke() { }
        public void InvokeRepeating(string p0, float p1, float p2) { }
        public void StartCoroutine(IEnumerator p0) { }
    }
}
