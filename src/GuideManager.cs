using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class GuideManager
{
    public GuideManager.GuideStepData GetGuideStepData(int p0) { return default; }
    public static GuideManager GetInst() { return default; }
    public class GuideStepData
    {
        public int m_iRewardType;
    }
}
