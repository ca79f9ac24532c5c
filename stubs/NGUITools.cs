using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class NGUITools
{
    public static GameObject AddChild(GameObject gameObject, GameObject go_ItemConditionThemaContent) { return default; }
}
