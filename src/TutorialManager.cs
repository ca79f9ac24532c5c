using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class TutorialManager
{
    public static TutorialManager Instance;
    public bool isEnable;
    public void NextStep() { }
    public void SkipTutorial() { }
    public void StartTutorial() { }
}
