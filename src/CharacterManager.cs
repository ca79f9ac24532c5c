using System.Collections.Generic;
using ChemiJson;

/// <summary>
/// The player's characters (citizens and mutations) as the answers give them, and the character
/// tables: named citizens, faces, hairs and citizen levels.
/// </summary>
public class CharacterManager
{
    /// <summary>
    /// What a character is: its look, job and grade (1 mutation, 2 citizen).
    /// </summary>
    public class CharacterData
    {
        public string m_strName;
        public int m_iGrade;
        public int m_iRareType;
        public int m_iSexType;
        public int m_iSkinColorId;
        public int m_iHairId;
        public int m_iFaceId;
        public int m_iJobId;
        public int m_iStartPollutionLevel;
    }

    /// <summary>
    /// A character the player owns. Inside the shelter it may work on a floor's slot
    /// (m_iFloorId 0: none); back from an exploration it waits for its report with the items it
    /// found (m_lHaveItem).
    /// </summary>
    public class CharacterOwn
    {
        public int m_iId;
        public int m_iHp;
        public int m_iRp;
        public int m_iExp;
        public bool m_isInside;
        public bool m_isExploreWait;
        public int m_iFloorId;
        public int m_iSlot;
        public int m_iProcEndTs;    // server time its work on the floor (a cure, ...) ends; 0: none
        public CharacterData m_pData;
        public List<ItemManager.Item> m_lEquipItem;
        public List<ItemManager.Item> m_lHaveItem;

        public CharacterOwn()
        {
            m_pData = new CharacterData();
            m_lEquipItem = new List<ItemManager.Item>();
            m_lHaveItem = new List<ItemManager.Item>();
        }

        public void AddHaveItem(int itemId, int count)
        {
            for (int i = 0; i < m_lHaveItem.Count; i++)
            {
                if (m_lHaveItem[i].m_iId == itemId)
                {
                    m_lHaveItem[i].m_iCount += count;
                    return;
                }
            }
            m_lHaveItem.Add(new ItemManager.Item(itemId, count));
        }

        public int GetExp()
        {
            return m_iExp;
        }
    }

    /// <summary>
    /// A character rescued during an exploration, not owned until the exploration ends.
    /// </summary>
    public class TempCharacterOwn
    {
        public CharacterData m_pData;
        public List<ItemManager.Item> m_lEquipItem;

        public TempCharacterOwn()
        {
            m_pData = new CharacterData();
            m_lEquipItem = new List<ItemManager.Item>();
        }
    }

    public class CitizenNamedData
    {
        public int m_iId;
        public string m_strName;
        public int m_iRareType;
        public int m_iSexType;
        public int m_iSkinColorId;
        public int m_iFaceId;
        public int m_iHairId;
        public int m_iSuitItemId;
        public int m_iMaskItemId;
        public int m_iCon;
        public int m_iDex;
        public int m_iStr;
        public int m_iLuck;

        // Set from the login answer's "collections" (type 3).
        public bool m_isCollect;
    }

    public class FaceData
    {
        public int m_iId;
        public string m_strCitizenResName;
        public string m_strMutationResName;
    }

    public class HairData
    {
        public int m_iId;
        public string m_strCitizenResName;
        public string m_strMutationResName;
    }

    // The experience a citizen needs to reach a level.
    public class CitizenLevelData
    {
        public int m_iLevel;
        public int m_iExp;
    }

    public List<CitizenNamedData> m_lCitizenNamedDataList;
    public List<FaceData> m_lFaceDataList;
    public List<HairData> m_lHairDataList;
    public List<CitizenLevelData> m_lCitizenLevelDataList;

    private static CharacterManager m_pInst;

    public CharacterManager()
    {
        m_lCitizenNamedDataList = new List<CitizenNamedData>();
        m_lFaceDataList = new List<FaceData>();
        m_lHairDataList = new List<HairData>();
        m_lCitizenLevelDataList = new List<CitizenLevelData>();
    }

    static public CharacterManager GetInst()
    {
        if (m_pInst == null)
            m_pInst = new CharacterManager();
        return m_pInst;
    }

    public void Destroy()
    {
        m_pInst = null;
    }

    /// <summary>
    /// The answer's "characters" (field names as the explore/exit request names a character's, the others
    /// from the members):
    /// {"id", "hp", "rp", "exp", "name", "grade", "isInside"} and optionally "isExploreWait",
    /// "floorId", "slot", "procEndTs", "rareType", "sexType", "skinColorId", "hairId", "faceId", "jobId",
    /// "pollutionLevel" and "equipItem" (the ids of the equipped items).
    /// Characters inside the shelter go to characterList (and to exploreWaitList when back from an
    /// exploration), the others wait outside in waitList; working ones join their floor's slot
    /// list. A character already in one of the lists is updated in place, so the lobby units keep
    /// their reference; its found items (m_lHaveItem) stay, as the answer's "items" add them.
    /// </summary>
    public void ParseCharacterData(JsonArrayCollection characters, List<CharacterOwn> characterList, List<CharacterOwn> exploreWaitList, List<CharacterOwn> waitList, List<RoomManager.RoomFloorData> floorList)
    {
        Dictionary<int, CharacterOwn> known = new Dictionary<int, CharacterOwn>();
        AddKnown(known, characterList);
        AddKnown(known, exploreWaitList);
        AddKnown(known, waitList);

        characterList.Clear();
        exploreWaitList.Clear();
        waitList.Clear();
        for (int i = 0; i < floorList.Count; i++)
            floorList[i].m_lSlotCharacterList.Clear();

        for (int i = 0; i < characters.Count; i++)
        {
            JsonObjectCollection data = (JsonObjectCollection)characters[i];
            int id = int.Parse(data["id"].GetValue().ToString());

            CharacterOwn character;
            if (!known.TryGetValue(id, out character))
            {
                character = new CharacterOwn();
                character.m_iId = id;
            }

            character.m_iHp = int.Parse(data["hp"].GetValue().ToString());
            character.m_iRp = int.Parse(data["rp"].GetValue().ToString());
            character.m_iExp = int.Parse(data["exp"].GetValue().ToString());
            character.m_isInside = data.GetBool("isInside", false);
            character.m_isExploreWait = data.GetBool("isExploreWait", false);
            character.m_iFloorId = data.GetInt("floorId", 0);
            character.m_iSlot = data.GetInt("slot", 0);
            character.m_iProcEndTs = data.GetInt("procEndTs", 0);

            character.m_pData.m_strName = data["name"].GetValue().ToString();
            character.m_pData.m_iGrade = int.Parse(data["grade"].GetValue().ToString());
            character.m_pData.m_iRareType = data.GetInt("rareType", 0);
            character.m_pData.m_iSexType = data.GetInt("sexType", 0);
            character.m_pData.m_iSkinColorId = data.GetInt("skinColorId", 0);
            character.m_pData.m_iHairId = data.GetInt("hairId", 0);
            character.m_pData.m_iFaceId = data.GetInt("faceId", 0);
            character.m_pData.m_iJobId = data.GetInt("jobId", 0);
            character.m_pData.m_iStartPollutionLevel = data.GetInt("pollutionLevel", 0);

            character.m_lEquipItem.Clear();
            if (data["equipItem"] != null && data["equipItem"].GetValue() != null)
            {
                JsonArrayCollection equip = (JsonArrayCollection)data["equipItem"];
                for (int j = 0; j < equip.Count; j++)
                    character.m_lEquipItem.Add(new ItemManager.Item(int.Parse(equip[j].GetValue().ToString()), 1));
            }

            if (character.m_isInside)
            {
                characterList.Add(character);
                if (character.m_isExploreWait)
                    exploreWaitList.Add(character);
            }
            else
            {
                waitList.Add(character);
            }

            if (character.m_isInside && character.m_iFloorId != 0)
            {
                for (int j = 0; j < floorList.Count; j++)
                {
                    if (floorList[j].m_iId == character.m_iFloorId)
                    {
                        floorList[j].m_lSlotCharacterList.Add(character);
                        break;
                    }
                }
            }
        }

        for (int i = 0; i < floorList.Count; i++)
            floorList[i].m_lSlotCharacterList.Sort(delegate (CharacterOwn a, CharacterOwn b) { return a.m_iSlot.CompareTo(b.m_iSlot); });
    }

    private static void AddKnown(Dictionary<int, CharacterOwn> known, List<CharacterOwn> list)
    {
        for (int i = 0; i < list.Count; i++)
            known[list[i].m_iId] = list[i];
    }

    public CitizenNamedData GetCitizenNamedData(int id)
    {
        for (int i = 0; i < m_lCitizenNamedDataList.Count; i++)
        {
            if (m_lCitizenNamedDataList[i].m_iId == id)
                return m_lCitizenNamedDataList[i];
        }
        return null;
    }

    public FaceData GetFaceData(int id)
    {
        for (int i = 0; i < m_lFaceDataList.Count; i++)
        {
            if (m_lFaceDataList[i].m_iId == id)
                return m_lFaceDataList[i];
        }
        return null;
    }

    public HairData GetHairData(int id)
    {
        for (int i = 0; i < m_lHairDataList.Count; i++)
        {
            if (m_lHairDataList[i].m_iId == id)
                return m_lHairDataList[i];
        }
        return null;
    }

    /// <summary>
    /// The highest level whose needed experience the given experience reaches (at least 1).
    /// </summary>
    public int GetCitizenLevelByExp(int exp)
    {
        int level = 1;
        int levelExp = int.MinValue;
        for (int i = 0; i < m_lCitizenLevelDataList.Count; i++)
        {
            CitizenLevelData data = m_lCitizenLevelDataList[i];
            if (data.m_iExp <= exp && data.m_iExp >= levelExp)
            {
                level = data.m_iLevel;
                levelExp = data.m_iExp;
            }
        }
        return level;
    }

    /// <summary>
    /// Attack power: the strength of the character's level (ability table) plus the strength of
    /// its equipped suit and mask.
    /// </summary>
    public int GetCharacterAp(CharacterOwn character)
    {
        int ap = 0;
        AbilityTableManager.AbilityData ability = AbilityTableManager.GetInst().GetAbilityData(GetCitizenLevelByExp(character.m_iExp));
        if (ability != null)
            ap += ability.m_iStr;

        for (int i = 0; i < character.m_lEquipItem.Count; i++)
        {
            ItemManager.ItemSuitData suit = ItemManager.GetInst().GetSuitItemDataByItemId(character.m_lEquipItem[i].m_iId);
            if (suit != null)
                ap += suit.m_iStr;
            ItemManager.ItemMaskData mask = ItemManager.GetInst().GetMaskItemDataByItemId(character.m_lEquipItem[i].m_iId);
            if (mask != null)
                ap += mask.m_iStr;
        }
        return ap;
    }

    /// <summary>
    /// Full defence power: the constitution of the character's level (ability table) plus the
    /// constitution of its equipped suit and mask.
    /// </summary>
    public int GetCharacterMaxDp(CharacterOwn character)
    {
        int dp = 0;
        AbilityTableManager.AbilityData ability = AbilityTableManager.GetInst().GetAbilityData(GetCitizenLevelByExp(character.m_iExp));
        if (ability != null)
            dp += ability.m_iCon;

        for (int i = 0; i < character.m_lEquipItem.Count; i++)
        {
            ItemManager.ItemSuitData suit = ItemManager.GetInst().GetSuitItemDataByItemId(character.m_lEquipItem[i].m_iId);
            if (suit != null)
                dp += suit.m_iCon;
            ItemManager.ItemMaskData mask = ItemManager.GetInst().GetMaskItemDataByItemId(character.m_lEquipItem[i].m_iId);
            if (mask != null)
                dp += mask.m_iCon;
        }
        return dp;
    }

    /// <summary>
    /// Dresses a character's skeleton: its slot-to-attachment map (an IDictionary of strings) gets
    /// "body", "face", "hair" (removed when bald), "suit" and "mask" (removed when none is
    /// equipped). Mutations (grade 1) wear the mutation faces and hairs; a suit that is not shared
    /// by both sexes has a woman's version ("_w").
    /// </summary>
    public void SetEquipItemCostume(object skeletonAnim, CharacterData data, List<ItemManager.Item> equipItems)
    {
        IDictionary<string, string> slots = skeletonAnim as IDictionary<string, string>;
        if (slots == null)
            return;

        bool isMutation = data.m_iGrade == (int)GlobalDefine.eCITIZEN_GRADE_TYPE.MUTATION;
        string sexSuffix = data.m_iSexType == (int)GlobalDefine.eCITIZEN_SEX_TYPE.WOMAN ? "_w" : string.Empty;

        slots["body"] = PublicFunction.GetCharacterSkinName(data.m_iSkinColorId, data.m_iSexType, data.m_iGrade);

        FaceData face = GetFaceData(data.m_iFaceId);
        if (face != null)
            slots["face"] = isMutation ? face.m_strMutationResName : face.m_strCitizenResName;

        HairData hair = GetHairData(data.m_iHairId);
        if (data.m_iHairId != (int)GlobalDefine.ITEM_HAIR.None && hair != null)
            slots["hair"] = isMutation ? hair.m_strMutationResName : hair.m_strCitizenResName;
        else
            slots.Remove("hair");

        slots.Remove("suit");
        slots.Remove("mask");
        for (int i = 0; i < equipItems.Count; i++)
        {
            ItemManager.ItemData item = ItemManager.GetInst().GetItemData(equipItems[i].m_iId);
            if (item == null)
                continue;

            if (item.m_iType == (int)GlobalDefine.eITEM_TYPE.SUIT)
            {
                ItemManager.ItemSuitData suit = ItemManager.GetInst().GetSuitItemDataByItemId(item.m_iId);
                bool isShared = suit != null && suit.m_isSexSharing;
                slots["suit"] = isShared ? item.m_strResName : item.m_strResName + sexSuffix;
            }
            else if (item.m_iType == (int)GlobalDefine.eITEM_TYPE.MASK)
            {
                slots["mask"] = item.m_strResName;
            }
        }
    }
}
