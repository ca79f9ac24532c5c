using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

namespace DG.Tweening
{
    public class Sequence : Tween
    {
        public Sequence Append(Tween t) { return default; }
        public void AppendCallback(Action p0) { }
        public Sequence AppendInterval(float interval) { return default; }
        public Sequence Join(Tween t) { return default; }
    }
}
