using System.Collections.Generic;
using ChemiJson;
using UnityEngine;

/// <summary>
/// The map table with the player's lock and clear state, the selected map, the characters on
/// auto-exploration and the challenge rewards already taken.
/// </summary>
public class MapManager
{
    public class MapData
    {
        public int m_iId;
        public int m_iThemaId;
        public int[] m_aStageData;              // stage ids
        public int m_iBossId;                   // monster id
        public int m_iBossRate;                 // 0: no boss
        public int[,] m_aFirstClearItemSetRate;  // [item id, rate] rows
        public int[,] m_aSecondClearItemSetRate;

        // From the answer's "maps".
        public bool m_isLock = true;
        public bool m_isClear;
    }

    public class AutoExploreInfo
    {
        public int m_iCharacterSrl;
        public int m_iThemaId;
        public int m_iEndTs;    // server time the exploration ends; 0: not known
    }

    // A challenge reward of a theme taken today.
    public class ChallengeRewardData
    {
        public int m_iThemaId;
        public int m_iChallengeReward;
    }

    public List<MapData> m_lMapDataList;
    public List<AutoExploreInfo> m_lAutoExploreInfoList;
    public List<ChallengeRewardData> m_lChallengeRewardList;

    private static MapManager m_pInst;

    public MapManager()
    {
        m_lMapDataList = new List<MapData>();
        m_lAutoExploreInfoList = new List<AutoExploreInfo>();
        m_lChallengeRewardList = new List<ChallengeRewardData>();
    }

    static public MapManager GetInst()
    {
        if (m_pInst == null)
            m_pInst = new MapManager();
        return m_pInst;
    }

    public void Destroy()
    {
        m_pInst = null;
    }

    public MapData GetMapData(int mapId)
    {
        for (int i = 0; i < m_lMapDataList.Count; i++)
        {
            if (m_lMapDataList[i].m_iId == mapId)
                return m_lMapDataList[i];
        }
        return null;
    }

    /// <summary>
    /// The map chosen for the next exploration, kept in the LastSelectMapId preference (1 at
    /// registration).
    /// </summary>
    public MapData GetNowSelectMap()
    {
        return GetMapData(PlayerPrefs.GetInt("LastSelectMapId", 1));
    }

    public void SetNowSelectMap(int mapId)
    {
        PlayerPrefs.SetInt("LastSelectMapId", mapId);
    }

    /// <summary>
    /// The answer's "maps": the player's maps as {"id"} with "isLock" and "isClear" (missing:
    /// false; field names from the members). A map the answer leaves out is locked and not clear.
    /// </summary>
    public void ParseMapData(JsonArrayCollection maps)
    {
        for (int i = 0; i < m_lMapDataList.Count; i++)
        {
            m_lMapDataList[i].m_isLock = true;
            m_lMapDataList[i].m_isClear = false;
        }

        for (int i = 0; i < maps.Count; i++)
        {
            JsonObjectCollection data = (JsonObjectCollection)maps[i];
            MapData map = GetMapData(int.Parse(data["id"].GetValue().ToString()));
            if (map == null)
                continue;

            map.m_isLock = data.GetBool("isLock", false);
            map.m_isClear = data.GetBool("isClear", false);
        }
    }

    /// <summary>
    /// The answer's "autoExplores": {"characterSrl", "themaId"} per character on auto-exploration
    /// (the names autoExplore/check sends) and "endTs" (field name from the member; missing: 0).
    /// Replaces the list.
    /// </summary>
    public void ParseAutoExploresData(JsonArrayCollection autoExplores)
    {
        m_lAutoExploreInfoList.Clear();
        for (int i = 0; i < autoExplores.Count; i++)
        {
            JsonObjectCollection data = (JsonObjectCollection)autoExplores[i];

            AutoExploreInfo info = new AutoExploreInfo();
            info.m_iCharacterSrl = int.Parse(data["characterSrl"].GetValue().ToString());
            info.m_iThemaId = int.Parse(data["themaId"].GetValue().ToString());
            info.m_iEndTs = data.GetInt("endTs", 0);
            m_lAutoExploreInfoList.Add(info);
        }
    }

    /// <summary>
    /// The answer's "challenge": the day's challenge rewards already taken, {"themaId",
    /// "challengeReward"} (the names lobby/rewardChallenge sends). Replaces the list.
    /// </summary>
    public void ParseChallengeReward(JsonArrayCollection challenges)
    {
        m_lChallengeRewardList.Clear();
        for (int i = 0; i < challenges.Count; i++)
        {
            JsonObjectCollection data = (JsonObjectCollection)challenges[i];

            ChallengeRewardData reward = new ChallengeRewardData();
            reward.m_iThemaId = int.Parse(data["themaId"].GetValue().ToString());
            reward.m_iChallengeReward = int.Parse(data["challengeReward"].GetValue().ToString());
            m_lChallengeRewardList.Add(reward);
        }
    }
}
