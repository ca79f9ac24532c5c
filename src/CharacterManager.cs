using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class CharacterManager
{
    public void Destroy() { }
    public int GetCharacterAp(CharacterManager.CharacterOwn p0) { return default; }
    public int GetCharacterMaxDp(CharacterManager.CharacterOwn p0) { return default; }
    public int GetCitizenLevelByExp(int p0) { return default; }
    public CharacterManager.CitizenNamedData GetCitizenNamedData(int characterId) { return default; }
    public CharacterManager.FaceData GetFaceData(int m_iFaceId) { return default; }
    public CharacterManager.HairData GetHairData(int m_iHairId) { return default; }
    public static CharacterManager GetInst() { return default; }
    public void ParseCharacterData(JsonArrayCollection p0, List<CharacterManager.CharacterOwn> m_lCharacterList, List<CharacterManager.CharacterOwn> m_lExploreWaitList, List<CharacterManager.CharacterOwn> m_lWaitCharacterList, List<RoomManager.RoomFloorData> m_lRoomFloorData) { }
    public void SetEquipItemCostume(object m_pSkeletonAnim, CharacterManager.CharacterData m_pData, List<ItemManager.Item> m_lEquipItem) { }
    public class CharacterOwn
    {
        public int m_iHp;
        public int m_iId;
        public int m_iRp;
        public List<ItemManager.Item> m_lEquipItem;
        public CharacterManager.CharacterData m_pData;
        public int m_iFloorId; // PENDING W2
        public int m_iSlot; // PENDING W2
        public int m_iProcEndTs; // PENDING W2
        public List<ItemManager.Item> m_lHaveItem; // PENDING W2
        public void AddHaveItem(int p0, int p1) { }
        public int GetExp() { return default; }
    }
    public class CitizenNamedData
    {
        public int m_iCon;
        public int m_iDex;
        public int m_iFaceId;
        public int m_iHairId;
        public int m_iLuck;
        public int m_iMaskItemId;
        public int m_iRareType;
        public int m_iSexType;
        public int m_iSkinColorId;
        public int m_iStr;
        public int m_iSuitItemId;
        public bool m_isCollect;
        public string m_strName;
    }
    public class TempCharacterOwn
    {
        public List<ItemManager.Item> m_lEquipItem;
        public CharacterManager.CharacterData m_pData;
    }
    public class FaceData
    {
        public string m_strCitizenResName;
        public string m_strMutationResName;
    }
    public class HairData
    {
        public string m_strCitizenResName;
        public string m_strMutationResName;
    }
    public class CharacterData
    {
        public int m_iFaceId;
        public int m_iGrade;
        public int m_iHairId;
        public int m_iJobId;
        public int m_iRareType;
        public int m_iSexType;
        public int m_iSkinColorId;
        public int m_iStartPollutionLevel;
        public string m_strName;
    }
}
