using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

namespace DG.Tweening
{
    public class DOTween
    {
        public static Sequence Sequence() { return default; }
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) { return default; }
    }
}
