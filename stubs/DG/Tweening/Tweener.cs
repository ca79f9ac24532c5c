using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

namespace DG.Tweening
{
    public class Tweener : Tween
    {
        public Tween OnComplete(Action p0) { return default; }
        public Tweener SetEase(Ease Linear) { return default; }
    }
}
