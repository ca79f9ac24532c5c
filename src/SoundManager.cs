using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class SoundManager
{
    public static SoundManager Instance;
    public void Play(string p0, int p1) { }
    public void Play(string p0, int p1, bool p2) { }
    public void PlayShot(string p0) { }
    public void Stop(string p0) { }
}
