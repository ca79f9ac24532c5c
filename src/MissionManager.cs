using System.Collections.Generic;
using ChemiJson;

/// <summary>
/// The mission table and the progress of the player's active missions
/// (PlayerManager.m_pMissionList).
/// </summary>
public class MissionManager
{
    public enum MissionType
    {
        ProductionGold = 1,
    }

    /// <summary>
    /// A mission: count m_iNeedCount events of its type whose ref id (and ref value) match; 0 in
    /// the table matches any.
    /// </summary>
    public class MissionData
    {
        public int m_iId;
        public int m_iType;
        public int m_iRefId;
        public int m_iRefValue;
        public int m_iNeedCount;

        // The player's progress (answer).
        public int m_iNowCount;

        public MissionData Clone()
        {
            return (MissionData)MemberwiseClone();
        }

        public bool IsComplete()
        {
            return m_iNowCount >= m_iNeedCount;
        }
    }

    public int m_iLastFreeMissionChangeTs;
    public List<MissionData> m_lMissionDataList;

    private static MissionManager m_pInst;

    public MissionManager()
    {
        m_lMissionDataList = new List<MissionData>();
    }

    static public MissionManager GetInst()
    {
        if (m_pInst == null)
            m_pInst = new MissionManager();
        return m_pInst;
    }

    public void Destroy()
    {
        m_pInst = null;
    }

    public MissionData GetMissionData(int id)
    {
        for (int i = 0; i < m_lMissionDataList.Count; i++)
        {
            if (m_lMissionDataList[i].m_iId == id)
                return m_lMissionDataList[i];
        }
        return null;
    }

    /// <summary>
    /// The answer's "missions": the player's active missions as {"id", "nowCount"} (field names
    /// from the members). Replaces PlayerManager.m_pMissionList with copies of the table rows;
    /// ids missing from the table are skipped.
    /// </summary>
    public void ParseMissionData(JsonArrayCollection missions)
    {
        List<MissionData> list = PlayerManager.GetInst().m_pMissionList;
        list.Clear();

        for (int i = 0; i < missions.Count; i++)
        {
            JsonObjectCollection data = (JsonObjectCollection)missions[i];
            MissionData table = GetMissionData(int.Parse(data["id"].GetValue().ToString()));
            if (table == null)
                continue;

            MissionData mission = table.Clone();
            mission.m_iNowCount = data.GetInt("nowCount", 0);
            list.Add(mission);
        }
    }

    /// <summary>
    /// Counts an event for the active missions of its type (e.g. gold produced): each unfinished
    /// one whose ref id and ref value match gains count, up to its need.
    /// </summary>
    public void IncreaseActiveMissionData(MissionType type, int refId, int count, int refValue)
    {
        List<MissionData> list = PlayerManager.GetInst().m_pMissionList;
        for (int i = 0; i < list.Count; i++)
        {
            MissionData mission = list[i];
            if (mission.m_iType != (int)type || mission.IsComplete())
                continue;
            if (mission.m_iRefId != 0 && mission.m_iRefId != refId)
                continue;
            if (mission.m_iRefValue != 0 && mission.m_iRefValue != refValue)
                continue;

            mission.m_iNowCount += count;
            if (mission.m_iNowCount > mission.m_iNeedCount)
                mission.m_iNowCount = mission.m_iNeedCount;
        }
    }
}
