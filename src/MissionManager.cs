using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class MissionManager
{
    public int m_iLastFreeMissionChangeTs;
    public void Destroy() { }
    public static MissionManager GetInst() { return default; }
    public void IncreaseActiveMissionData(MissionManager.MissionType ProductionGold, int p1, int goldCnt, int p3) { }
    public void ParseMissionData(JsonArrayCollection p0) { }
    public class MissionData
    {
        public int m_iId;
        public int m_iNowCount; // PENDING W2
        public int m_iNeedCount; // PENDING W2
        public bool IsComplete() { return m_iNowCount >= m_iNeedCount; } // PENDING W2
    }
    public enum MissionType
    {
        ProductionGold,
    }
}
