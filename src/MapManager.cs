using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class MapManager
{
    public List<MapManager.MapData> m_lMapDataList;
    public List<MapManager.AutoExploreInfo> m_lAutoExploreInfoList; // PENDING W2
    public void SetNowSelectMap(int mapId) { } // PENDING W2
    public void Destroy() { }
    public static MapManager GetInst() { return default; }
    public MapManager.MapData GetMapData(int _iMapId) { return default; }
    public MapManager.MapData GetNowSelectMap() { return default; }
    public void ParseAutoExploresData(JsonArrayCollection exploreWaitCollection) { }
    public void ParseChallengeReward(JsonArrayCollection p0) { }
    public void ParseMapData(JsonArrayCollection p0) { }
    public class AutoExploreInfo
    {
        public int m_iCharacterSrl;
        public int m_iThemaId;
        public int m_iEndTs; // PENDING W2
    }
    public class MapData
    {
        public int[,] m_aFirstClearItemSetRate;
        public int[,] m_aSecondClearItemSetRate;
        public int[] m_aStageData;
        public int m_iBossId;
        public int m_iBossRate;
        public int m_iId;
        public int m_iThemaId;
        public bool m_isClear;
        public bool m_isLock;
    }
}
