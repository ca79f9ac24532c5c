using System.Collections.Generic;
using ChemiJson;

/// <summary>
/// The shelter's floors (from the login answer) and the room tables: rooms, room levels, the floor
/// table and the floor unlock conditions.
/// </summary>
public class RoomManager
{
    public enum eUnlockConditionType
    {
        Item = 1,   // m_iRefId item, m_iRef count
        Job = 2,    // m_iRefId job, m_iRef citizens of that job
    }

    public class FloorUnlockCondition
    {
        public int m_iId;
        public int m_iType;
        public int m_iRefId;
        public int m_iRef;
    }

    // A room kind; m_iType is the LobbyScene_Room.RoomType number.
    public class RoomsData
    {
        public int m_iId;
        public int m_iType;
    }

    public class RoomLevelData
    {
        public int m_iRoomId;
        public int m_iLevel;
        public int m_iHp;
        public int m_iProduction;
        public int m_iSlotCount;
    }

    /// <summary>
    /// One floor of the shelter. The floor table gives the room and the unlock conditions; the
    /// answer gives the level and the lock. The floor id is its floor number.
    /// </summary>
    public class RoomFloorData
    {
        public int m_iId;
        public int m_iShelterRoomId;
        public int m_iLevel;
        public bool m_isLock;
        public int[] m_aUnlockConditionId;

        // Characters working on this floor, by slot (CharacterManager.ParseCharacterData).
        public List<CharacterManager.CharacterOwn> m_lSlotCharacterList = new List<CharacterManager.CharacterOwn>();
    }

    public List<RoomFloorData> m_lRoomFloorData;
    public List<RoomFloorData> m_lFloorTableList;
    public List<RoomsData> m_lRoomsDataList;
    public List<RoomLevelData> m_lRoomLevelDataList;
    public List<FloorUnlockCondition> m_lFloorUnlockConditionList;

    private static RoomManager m_pInst;

    public RoomManager()
    {
        m_lRoomFloorData = new List<RoomFloorData>();
        m_lFloorTableList = new List<RoomFloorData>();
        m_lRoomsDataList = new List<RoomsData>();
        m_lRoomLevelDataList = new List<RoomLevelData>();
        m_lFloorUnlockConditionList = new List<FloorUnlockCondition>();
    }

    static public RoomManager GetInst()
    {
        if (m_pInst == null)
            m_pInst = new RoomManager();
        return m_pInst;
    }

    public void Destroy()
    {
        m_pInst = null;
    }

    /// <summary>
    /// The answer's "shelterFloors": {"id", "level"} per floor, "isLock" (missing: false) and
    /// "shelterRoomId" when the floor holds another room than the floor table says (field names
    /// from the members, as the first commit names none). A floor already in the list is updated in place, so the
    /// lobby's references stay valid; floors of the table the answer leaves out are added locked
    /// at level 1. The list is kept in floor order.
    /// </summary>
    public void ParseRoomsData(JsonArrayCollection floors, List<RoomFloorData> floorList)
    {
        List<RoomFloorData> parsed = new List<RoomFloorData>();

        for (int i = 0; i < floors.Count; i++)
        {
            JsonObjectCollection data = (JsonObjectCollection)floors[i];
            int id = int.Parse(data["id"].GetValue().ToString());

            RoomFloorData floor = GetFloor(floorList, id);
            if (floor == null)
            {
                floor = NewFloor(id);
                floorList.Add(floor);
            }

            floor.m_iLevel = int.Parse(data["level"].GetValue().ToString());
            floor.m_isLock = data.GetBool("isLock", false);
            floor.m_iShelterRoomId = data.GetInt("shelterRoomId", floor.m_iShelterRoomId);

            parsed.Add(floor);
        }

        for (int i = 0; i < m_lFloorTableList.Count; i++)
        {
            RoomFloorData floor = GetFloor(floorList, m_lFloorTableList[i].m_iId);
            if (floor == null)
            {
                floor = NewFloor(m_lFloorTableList[i].m_iId);
                floorList.Add(floor);
            }
            if (!parsed.Contains(floor))
            {
                floor.m_iLevel = 1;
                floor.m_isLock = true;
            }
        }

        floorList.Sort(delegate (RoomFloorData a, RoomFloorData b) { return a.m_iId.CompareTo(b.m_iId); });
    }

    private RoomFloorData NewFloor(int id)
    {
        RoomFloorData floor = new RoomFloorData();
        floor.m_iId = id;
        floor.m_aUnlockConditionId = new int[0];

        RoomFloorData table = GetFloor(m_lFloorTableList, id);
        if (table != null)
        {
            floor.m_iShelterRoomId = table.m_iShelterRoomId;
            floor.m_aUnlockConditionId = table.m_aUnlockConditionId;
        }
        return floor;
    }

    private static RoomFloorData GetFloor(List<RoomFloorData> list, int id)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].m_iId == id)
                return list[i];
        }
        return null;
    }

    public RoomsData GetRoomData(int roomId)
    {
        for (int i = 0; i < m_lRoomsDataList.Count; i++)
        {
            if (m_lRoomsDataList[i].m_iId == roomId)
                return m_lRoomsDataList[i];
        }
        return null;
    }

    public RoomLevelData GetRoomLevelDataByLevel(int roomId, int level)
    {
        for (int i = 0; i < m_lRoomLevelDataList.Count; i++)
        {
            if (m_lRoomLevelDataList[i].m_iRoomId == roomId && m_lRoomLevelDataList[i].m_iLevel == level)
                return m_lRoomLevelDataList[i];
        }
        return null;
    }

    public RoomLevelData GetRoomNowLevelData(RoomFloorData floorData)
    {
        return GetRoomLevelDataByLevel(floorData.m_iShelterRoomId, floorData.m_iLevel);
    }

    public FloorUnlockCondition GetFloorUnlockCondition(int id)
    {
        for (int i = 0; i < m_lFloorUnlockConditionList.Count; i++)
        {
            if (m_lFloorUnlockConditionList[i].m_iId == id)
                return m_lFloorUnlockConditionList[i];
        }
        return null;
    }

    /// <summary>
    /// Gold collected at once from every unlocked floor: the sum of each floor's level production.
    /// </summary>
    public int GetTotalProductionAmount()
    {
        int amount = 0;
        for (int i = 0; i < m_lRoomFloorData.Count; i++)
        {
            if (m_lRoomFloorData[i].m_isLock)
                continue;

            RoomLevelData levelData = GetRoomNowLevelData(m_lRoomFloorData[i]);
            if (levelData != null)
                amount += levelData.m_iProduction;
        }
        return amount;
    }

    /// <summary>
    /// How many gold icons fly for an amount of gold: one per GOLD_ICON_UNIT gold, rounded up, at
    /// most GOLD_ICON_MAX; none for no gold.
    /// </summary>
    public int GetGoldIconCnt(int gold)
    {
        if (gold <= 0)
            return 0;

        int unit = int.Parse(GlobalManager.GetInst().GetConstValue("GOLD_ICON_UNIT"));
        int max = int.Parse(GlobalManager.GetInst().GetConstValue("GOLD_ICON_MAX"));

        int count = (gold + unit - 1) / unit;
        return count > max ? max : count;
    }

    /// <summary>
    /// The id (floor number) of a random unlocked floor, 0 when none is unlocked.
    /// </summary>
    public int GetRandomFloor()
    {
        List<int> unlocked = new List<int>();
        for (int i = 0; i < m_lRoomFloorData.Count; i++)
        {
            if (!m_lRoomFloorData[i].m_isLock)
                unlocked.Add(m_lRoomFloorData[i].m_iId);
        }

        if (unlocked.Count == 0)
            return 0;

        return unlocked[UnityEngine.Random.Range(0, unlocked.Count)];
    }
}
