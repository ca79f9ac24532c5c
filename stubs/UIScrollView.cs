using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class UIScrollView : MonoBehaviour
{
    public void ResetPosition() { }
    public void SetDragAmount(float p0, float p1, bool p2) { }
}
