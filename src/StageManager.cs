using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class StageManager
{
    public void Destroy() { }
    public static StageManager GetInst() { return default; }
    public StageManager.StageData GetStageById(int p0) { return default; }
    public class StageData
    {
        public int[,] m_aBoxItemSetRate;
        public int[,] m_aMonsterItemSetRate;
        public int[,] m_aMonsterSetRate;
    }
}
