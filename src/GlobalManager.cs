using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class GlobalManager
{
    public void Destroy() { }
    public string GetConstValue(string p0) { return default; }
    public static GlobalManager GetInst() { return default; }
}
