using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class AdBrixPluginIOS : MonoBehaviour
{
    public static void FirstTimeExperience(string p0) { }
    public static void Retention(string p0) { }
}
