using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class ObjPool
{
    public ObjPool() { }
    public ObjPool(int count, Func<GameObject> factory) { }
    public void AllPushObject() { }
    public void Dispose() { }
}
