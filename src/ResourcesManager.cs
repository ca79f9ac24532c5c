using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class ResourcesManager
{
    public void Destroy() { }
    public GameObject GetEffectResources(string p0) { return default; }
    public GameObject GetEtcResources(string p0) { return default; }
    public GameObject GetExplosionResources(string p0) { return default; }
    public static ResourcesManager GetInst() { return default; }
    public GameObject GetMissileResources(string key) { return default; }
}
