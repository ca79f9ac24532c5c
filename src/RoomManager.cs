using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class RoomManager
{
    public List<RoomManager.RoomFloorData> m_lRoomFloorData;
    public void Destroy() { }
    public RoomManager.FloorUnlockCondition GetFloorUnlockCondition(int p0) { return default; }
    public int GetGoldIconCnt(int getGold) { return default; }
    public static RoomManager GetInst() { return default; }
    public int GetRandomFloor() { return default; }
    public RoomManager.RoomsData GetRoomData(int m_iShelterRoomId) { return default; }
    public RoomManager.RoomLevelData GetRoomLevelDataByLevel(int m_iShelterRoomId, int m_iLevel) { return default; }
    public RoomManager.RoomLevelData GetRoomNowLevelData(RoomManager.RoomFloorData m_pFloorData) { return default; }
    public int GetTotalProductionAmount() { return default; }
    public void ParseRoomsData(JsonArrayCollection p0, List<RoomManager.RoomFloorData> m_lRoomFloorData) { }
    public enum eUnlockConditionType
    {
        Item,
    }
    public class FloorUnlockCondition
    {
        public int m_iRef;
        public int m_iRefId;
        public int m_iType;
    }
    public class RoomFloorData
    {
        public int[] m_aUnlockConditionId;
        public int m_iId;
        public int m_iLevel;
        public int m_iShelterRoomId;
        public bool m_isLock;
        public List<CharacterManager.CharacterOwn> m_lSlotCharacterList; // PENDING W2
    }
    public class RoomLevelData
    {
        public int m_iHp;
        public int m_iSlotCount; // PENDING W2
    }
    public class RoomsData
    {
        public int m_iType;
    }
}
