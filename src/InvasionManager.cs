using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class InvasionManager
{
    public static InvasionManager GetInst() { return default; }
    public InvasionManager.OccupationData GetOccupationData(int invasionId) { return default; }
    public class OccupationData
    {
        public bool m_isClear;
    }
}
