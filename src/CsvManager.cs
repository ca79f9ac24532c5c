using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Loads the game tables from Resources "Csv_CN/<name>" into the managers that hold them. A table
/// is text: lines split on '\n', fields on ';', a header row naming the columns (each named as
/// the data member without its prefix, in camelCase), CRLF line ends. Array cells are JSON arrays
/// ("[1,2]", "[[501,70],[502,30]]").
/// </summary>
public class CsvManager
{
    private static CsvManager m_pInst;

    static public CsvManager GetInst()
    {
        if (m_pInst == null)
            m_pInst = new CsvManager();
        return m_pInst;
    }

    public void Destroy()
    {
        m_pInst = null;
    }

    /// <summary>
    /// One row of a table, read by column name.
    /// </summary>
    private class CsvRow
    {
        private string m_strTable;
        private Dictionary<string, int> m_dIndex;
        private string[] m_aField;

        public CsvRow(string table, Dictionary<string, int> index, string[] field)
        {
            m_strTable = table;
            m_dIndex = index;
            m_aField = field;
        }

        public string Str(string column)
        {
            int index;
            if (!m_dIndex.TryGetValue(column, out index))
                throw new FormatException("Csv_CN/" + m_strTable + ": no column " + column);
            return index < m_aField.Length ? m_aField[index] : string.Empty;
        }

        public int Int(string column)
        {
            return int.Parse(Str(column), CultureInfo.InvariantCulture);
        }

        public float Float(string column)
        {
            return float.Parse(Str(column), CultureInfo.InvariantCulture);
        }

        // true/false, or 1/0.
        public bool Bool(string column)
        {
            string value = Str(column).Trim();
            if (value == "1")
                return true;
            if (value == "0" || value.Length == 0)
                return false;
            return bool.Parse(value);
        }

        public int[] IntArray(string column)
        {
            return SubUtill.GetIntOneArrayStr(Str(column));
        }

        // Rows of [id, value] pairs.
        public int[,] IntPairArray(string column)
        {
            return SubUtill.GetIntTwoArrayStr(Str(column), 2);
        }
    }

    private List<CsvRow> ReadTable(string name)
    {
        TextAsset csv = Resources.Load("Csv_CN/" + name) as TextAsset;
        if (csv == null)
            throw new InvalidOperationException("CsvManager: no table Csv_CN/" + name);

        string[] csvLine = csv.text.Split('\n');

        // SplitField drops the last character of the header: the CR of the CRLF line end.
        string header = csvLine[0].EndsWith("\r") ? csvLine[0] : csvLine[0] + "\r";
        Dictionary<string, int> index = SubUtill.SplitField(header);

        List<CsvRow> rows = new List<CsvRow>();
        for (int i = 1; i < csvLine.Length; i++)
        {
            string line = csvLine[i].TrimEnd('\r');
            string[] field = line.Split(';');
            if (field.Length == 0 || field[0].CompareTo(string.Empty) == 0)
                continue;

            rows.Add(new CsvRow(name, index, field));
        }
        return rows;
    }

    /// <summary>
    /// Loads every table (again: each list is replaced), when the asset bundles would have been
    /// downloaded, before login.
    /// </summary>
    public void LoadCsvData()
    {
        LoadConst();
        LoadLanguage();
        LoadItem();
        LoadInventory();
        LoadMonster();
        LoadMissile();
        LoadBuff();
        LoadAbility();
        LoadRoom();
        LoadMap();
        LoadCharacter();
        LoadMission();
        LoadMarket();
        LoadReward();
        LoadGuide();
        LoadOccupation();
        LoadCollectionReward();
    }

    private void LoadConst()
    {
        Dictionary<string, string> constValue = GlobalManager.GetInst().m_dConstValue;
        constValue.Clear();
        foreach (CsvRow row in ReadTable("const"))
            constValue[row.Str("id")] = row.Str("value");
    }

    // Game texts, beside the login scene's fixed and web error texts.
    private void LoadLanguage()
    {
        LanguageManager language = LanguageManager.GetInst();
        foreach (CsvRow row in ReadTable("language"))
        {
            language.m_dKorean[row.Str("id")] = row.Str("korean");
            language.m_dChinese[row.Str("id")] = row.Str("chinese");
        }
    }

    private void LoadItem()
    {
        ItemManager item = ItemManager.GetInst();

        item.m_lItemDataList.Clear();
        foreach (CsvRow row in ReadTable("item"))
        {
            ItemManager.ItemData data = new ItemManager.ItemData();
            data.m_iId = row.Int("id");
            data.m_iType = row.Int("type");
            data.m_iGrade = row.Int("grade");
            data.m_iGradeLevel = row.Int("gradeLevel");
            data.m_strResName = row.Str("resName");
            data.m_isEvent = row.Bool("isEvent");
            item.m_lItemDataList.Add(data);
        }

        item.m_lItemGradeList.Clear();
        foreach (CsvRow row in ReadTable("item_grade"))
        {
            ItemManager.ItemGrade data = new ItemManager.ItemGrade();
            data.m_iType = row.Int("type");
            data.m_iGrade = row.Int("grade");
            data.m_iGradeLevel = row.Int("gradeLevel");
            data.m_iSellGold = row.Int("sellGold");
            data.m_iSellFuel = row.Int("sellFuel");
            item.m_lItemGradeList.Add(data);
        }

        item.m_lItemRecipeDataList.Clear();
        foreach (CsvRow row in ReadTable("item_recipe"))
        {
            ItemManager.ItemRecipeData data = new ItemManager.ItemRecipeData();
            data.m_iId = row.Int("id");
            data.m_iProductItemId = row.Int("productItemId");
            data.m_aNeedItems = row.IntPairArray("needItems");
            item.m_lItemRecipeDataList.Add(data);
        }

        item.m_lItemSuitDataList.Clear();
        foreach (CsvRow row in ReadTable("item_suit"))
        {
            ItemManager.ItemSuitData data = new ItemManager.ItemSuitData();
            data.m_iItemId = row.Int("itemId");
            data.m_iCon = row.Int("con");
            data.m_iDex = row.Int("dex");
            data.m_iStr = row.Int("str");
            data.m_iLuck = row.Int("luck");
            data.m_iPlusSpeed = row.Int("plusSpeed");
            data.m_iPlusRp = row.Int("plusRp");
            data.m_isSexSharing = row.Bool("isSexSharing");
            item.m_lItemSuitDataList.Add(data);
        }

        item.m_lItemMaskDataList.Clear();
        foreach (CsvRow row in ReadTable("item_mask"))
        {
            ItemManager.ItemMaskData data = new ItemManager.ItemMaskData();
            data.m_iItemId = row.Int("itemId");
            data.m_iCon = row.Int("con");
            data.m_iDex = row.Int("dex");
            data.m_iStr = row.Int("str");
            data.m_iLuck = row.Int("luck");
            data.m_iPlusSpeed = row.Int("plusSpeed");
            data.m_iPlusRp = row.Int("plusRp");
            item.m_lItemMaskDataList.Add(data);
        }

        item.m_lItemBotDataList.Clear();
        foreach (CsvRow row in ReadTable("item_bot"))
        {
            ItemManager.ItemBotData data = new ItemManager.ItemBotData();
            data.m_iItemId = row.Int("itemId");
            data.m_iAttackDamage = row.Int("attackDamage");
            data.m_fAttackDelay = row.Float("attackDelay");
            data.m_fDetectRagne = row.Float("detectRagne");
            item.m_lItemBotDataList.Add(data);
        }
    }

    private void LoadInventory()
    {
        List<InventoryManager.InventoryData> list = InventoryManager.GetInst().m_lInventoryDataList;
        list.Clear();
        foreach (CsvRow row in ReadTable("inventory"))
        {
            InventoryManager.InventoryData data = new InventoryManager.InventoryData();
            data.m_iLevel = row.Int("level");
            data.m_iCount = row.Int("count");
            data.m_iUpgrade = row.Int("upgrade");
            list.Add(data);
        }
    }

    private void LoadMonster()
    {
        MonsterManager monster = MonsterManager.GetInst();

        monster.m_lMonsterDropDataList.Clear();
        foreach (CsvRow row in ReadTable("monster_drop"))
        {
            MonsterManager.MonsterDropData data = new MonsterManager.MonsterDropData();
            data.m_iId = row.Int("id");
            data.m_aMonsterItemCntRate = row.IntPairArray("monsterItemCntRate");
            data.m_aMonsterItemSetRate = row.IntPairArray("monsterItemSetRate");
            monster.m_lMonsterDropDataList.Add(data);
        }

        monster.m_lMonsterDataList.Clear();
        foreach (CsvRow row in ReadTable("monster"))
        {
            MonsterManager.MonsterData data = new MonsterManager.MonsterData();
            data.m_iId = row.Int("id");
            data.m_strResName = row.Str("resName");
            data.m_strThumbnailName = row.Str("thumbnailName");
            data.m_iGrade = row.Int("grade");
            data.m_iHp = row.Int("hp");
            data.m_iSpeed = row.Int("speed");
            data.m_iCollisionDamage = row.Int("collisionDamage");
            data.m_iExp = row.Int("exp");
            data.m_strShowName = row.Str("showName");
            data.m_iLongAttackMissileId = row.Int("longAttackMissileId");
            data.m_iLongAttackDamage = row.Int("longAttackDamage");
            data.m_fLongAttackDelay = row.Float("longAttackDelay");
            data.m_iPollutionDamage = row.Int("pollutionDamage");
            data.m_aDropId = row.IntArray("dropId");

            // The drop tables the ids name, in order; unknown ids are left out.
            data.li_MonsterDrop = new List<MonsterManager.MonsterDropData>();
            for (int i = 0; i < data.m_aDropId.Length; i++)
            {
                MonsterManager.MonsterDropData drop = monster.m_lMonsterDropDataList.Find(r => r.m_iId == data.m_aDropId[i]);
                if (drop != null)
                    data.li_MonsterDrop.Add(drop);
            }
            monster.m_lMonsterDataList.Add(data);
        }

        monster.m_lMonsterSetDataList.Clear();
        foreach (CsvRow row in ReadTable("monster_set"))
        {
            MonsterManager.MonsterSetData data = new MonsterManager.MonsterSetData();
            data.m_iId = row.Int("id");
            data.m_aSet = row.IntPairArray("set");
            monster.m_lMonsterSetDataList.Add(data);
        }
    }

    private void LoadMissile()
    {
        List<MissileManager.MissileData> list = MissileManager.GetInst().m_lMissileDataList;
        list.Clear();
        foreach (CsvRow row in ReadTable("missile"))
        {
            MissileManager.MissileData data = new MissileManager.MissileData();
            data.m_iId = row.Int("id");
            data.m_strResName = row.Str("resName");
            list.Add(data);
        }
    }

    private void LoadBuff()
    {
        BuffManager buff = BuffManager.GetInst();

        buff.m_lBuffDataList.Clear();
        foreach (CsvRow row in ReadTable("buff"))
        {
            BuffManager.buffData data = new BuffManager.buffData();
            data.m_iId = row.Int("id");
            data.m_eType = (BuffManager.Type)row.Int("type");
            data.m_iConditionValue = row.Int("conditionValue");
            data.m_iConsumeType = row.Int("consumeType");
            data.m_iConsumeValue = row.Int("consumeValue");
            data.m_iConsumeAccrueType = row.Int("consumeAccrueType");
            data.m_isValueAccrue = row.Bool("isValueAccrue");
            data.m_fValue = row.Float("value");
            data.m_isDebuff = row.Bool("isDebuff");
            data.m_isGetEffectShow = row.Bool("isGetEffectShow");
            data.m_isActiveEffectShow = row.Bool("isActiveEffectShow");
            data.m_strResName = row.Str("resName");
            data.m_isRevivalReAdd = row.Bool("isRevivalReAdd");
            buff.m_lBuffDataList.Add(data);
        }

        buff.m_lBuffPackDataList.Clear();
        foreach (CsvRow row in ReadTable("buff_pack"))
        {
            BuffManager.BuffSetData data = new BuffManager.BuffSetData();
            data.m_iId = row.Int("id");
            data.m_aBuffIds = row.IntArray("buffIds");
            data.m_strResName = row.Str("resName");
            buff.m_lBuffPackDataList.Add(data);
        }

        // The counts come from the login answer (ParsePrepareBuff).
        buff.m_lPrepareBuffDataList.Clear();
        foreach (CsvRow row in ReadTable("prepare_buff"))
        {
            BuffManager.PrepareBuff data = new BuffManager.PrepareBuff();
            data.m_iId = row.Int("id");
            data.m_strResName = row.Str("resName");
            data.m_iGetRuby = row.Int("getRuby");
            buff.m_lPrepareBuffDataList.Add(data);
        }
    }

    private void LoadAbility()
    {
        List<AbilityTableManager.AbilityData> list = AbilityTableManager.GetInst().m_lCitizenAbiliyDataList;
        list.Clear();
        foreach (CsvRow row in ReadTable("ability"))
        {
            AbilityTableManager.AbilityData data = new AbilityTableManager.AbilityData();
            data.m_iLevel = row.Int("level");
            data.m_iCon = row.Int("con");
            data.m_iStr = row.Int("str");
            data.m_iDex = row.Int("dex");
            data.m_iLuck = row.Int("luck");
            data.m_iSpeed = row.Int("speed");
            data.m_iResist = row.Int("resist");
            list.Add(data);
        }
    }

    private void LoadRoom()
    {
        RoomManager room = RoomManager.GetInst();

        room.m_lRoomsDataList.Clear();
        foreach (CsvRow row in ReadTable("room"))
        {
            RoomManager.RoomsData data = new RoomManager.RoomsData();
            data.m_iId = row.Int("id");
            data.m_iType = row.Int("type");
            room.m_lRoomsDataList.Add(data);
        }

        room.m_lRoomLevelDataList.Clear();
        foreach (CsvRow row in ReadTable("room_level"))
        {
            RoomManager.RoomLevelData data = new RoomManager.RoomLevelData();
            data.m_iRoomId = row.Int("roomId");
            data.m_iLevel = row.Int("level");
            data.m_iHp = row.Int("hp");
            data.m_iProduction = row.Int("production");
            data.m_iSlotCount = row.Int("slotCount");
            room.m_lRoomLevelDataList.Add(data);
        }

        room.m_lFloorTableList.Clear();
        foreach (CsvRow row in ReadTable("shelter_floor"))
        {
            RoomManager.RoomFloorData data = new RoomManager.RoomFloorData();
            data.m_iId = row.Int("id");
            data.m_iShelterRoomId = row.Int("shelterRoomId");
            data.m_aUnlockConditionId = row.IntArray("unlockConditionId");
            data.m_iLevel = 1;
            data.m_isLock = true;
            room.m_lFloorTableList.Add(data);
        }

        room.m_lFloorUnlockConditionList.Clear();
        foreach (CsvRow row in ReadTable("floor_unlock_condition"))
        {
            RoomManager.FloorUnlockCondition data = new RoomManager.FloorUnlockCondition();
            data.m_iId = row.Int("id");
            data.m_iType = row.Int("type");
            data.m_iRefId = row.Int("refId");
            data.m_iRef = row.Int("ref");
            room.m_lFloorUnlockConditionList.Add(data);
        }
    }

    private void LoadMap()
    {
        List<MapManager.MapData> maps = MapManager.GetInst().m_lMapDataList;
        maps.Clear();
        foreach (CsvRow row in ReadTable("map"))
        {
            MapManager.MapData data = new MapManager.MapData();
            data.m_iId = row.Int("id");
            data.m_iThemaId = row.Int("themaId");
            data.m_aStageData = row.IntArray("stageData");
            data.m_iBossId = row.Int("bossId");
            data.m_iBossRate = row.Int("bossRate");
            data.m_aFirstClearItemSetRate = row.IntPairArray("firstClearItemSetRate");
            data.m_aSecondClearItemSetRate = row.IntPairArray("secondClearItemSetRate");
            maps.Add(data);
        }

        List<StageManager.StageData> stages = StageManager.GetInst().m_lStageDataList;
        stages.Clear();
        foreach (CsvRow row in ReadTable("stage"))
        {
            StageManager.StageData data = new StageManager.StageData();
            data.m_iId = row.Int("id");
            data.m_aBoxItemSetRate = row.IntPairArray("boxItemSetRate");
            data.m_aMonsterItemSetRate = row.IntPairArray("monsterItemSetRate");
            data.m_aMonsterSetRate = row.IntPairArray("monsterSetRate");
            stages.Add(data);
        }
    }

    private void LoadCharacter()
    {
        CharacterManager character = CharacterManager.GetInst();

        character.m_lCitizenNamedDataList.Clear();
        foreach (CsvRow row in ReadTable("citizen_named"))
        {
            CharacterManager.CitizenNamedData data = new CharacterManager.CitizenNamedData();
            data.m_iId = row.Int("id");
            data.m_strName = row.Str("name");
            data.m_iRareType = row.Int("rareType");
            data.m_iSexType = row.Int("sexType");
            data.m_iSkinColorId = row.Int("skinColorId");
            data.m_iFaceId = row.Int("faceId");
            data.m_iHairId = row.Int("hairId");
            data.m_iSuitItemId = row.Int("suitItemId");
            data.m_iMaskItemId = row.Int("maskItemId");
            data.m_iCon = row.Int("con");
            data.m_iDex = row.Int("dex");
            data.m_iStr = row.Int("str");
            data.m_iLuck = row.Int("luck");
            character.m_lCitizenNamedDataList.Add(data);
        }

        character.m_lFaceDataList.Clear();
        foreach (CsvRow row in ReadTable("face"))
        {
            CharacterManager.FaceData data = new CharacterManager.FaceData();
            data.m_iId = row.Int("id");
            data.m_strCitizenResName = row.Str("citizenResName");
            data.m_strMutationResName = row.Str("mutationResName");
            character.m_lFaceDataList.Add(data);
        }

        character.m_lHairDataList.Clear();
        foreach (CsvRow row in ReadTable("hair"))
        {
            CharacterManager.HairData data = new CharacterManager.HairData();
            data.m_iId = row.Int("id");
            data.m_strCitizenResName = row.Str("citizenResName");
            data.m_strMutationResName = row.Str("mutationResName");
            character.m_lHairDataList.Add(data);
        }

        character.m_lCitizenLevelDataList.Clear();
        foreach (CsvRow row in ReadTable("citizen_level"))
        {
            CharacterManager.CitizenLevelData data = new CharacterManager.CitizenLevelData();
            data.m_iLevel = row.Int("level");
            data.m_iExp = row.Int("exp");
            character.m_lCitizenLevelDataList.Add(data);
        }
    }

    private void LoadMission()
    {
        List<MissionManager.MissionData> list = MissionManager.GetInst().m_lMissionDataList;
        list.Clear();
        foreach (CsvRow row in ReadTable("mission"))
        {
            MissionManager.MissionData data = new MissionManager.MissionData();
            data.m_iId = row.Int("id");
            data.m_iType = row.Int("type");
            data.m_iRefId = row.Int("refId");
            data.m_iRefValue = row.Int("refValue");
            data.m_iNeedCount = row.Int("needCount");
            data.m_iRewardType = row.Int("rewardType");
            data.m_iRewardRefId = row.Int("rewardRefId");
            data.m_iReward = row.Int("reward");
            list.Add(data);
        }
    }

    private void LoadMarket()
    {
        List<MarketManager.MarketSaleData> list = MarketManager.GetInst().m_lMarketSaleDataList;
        list.Clear();
        foreach (CsvRow row in ReadTable("market_sale"))
        {
            MarketManager.MarketSaleData data = new MarketManager.MarketSaleData();
            data.m_iId = row.Int("id");
            data.m_iGrade = row.Int("grade");
            data.m_iRewardType = (RewardManager.Type)row.Int("rewardType");
            data.m_iRewardRefId = row.Int("rewardRefId");
            data.m_strInAppName = row.Str("inAppName");
            data.m_iCnPrice = row.Int("cnPrice");
            data.m_strProductName = row.Str("productName");
            data.m_strProductDesc = row.Str("productDesc");
            list.Add(data);
        }
    }

    private void LoadReward()
    {
        List<RewardManager.RewardData> list = RewardManager.GetInst().m_lRewardPackageList;
        list.Clear();
        foreach (CsvRow row in ReadTable("reward_package"))
        {
            RewardManager.RewardData data = new RewardManager.RewardData();
            data.m_iPackageId = row.Int("packageId");
            data.m_eType = (RewardManager.Type)row.Int("type");
            data.m_iRefId = row.Int("refId");
            data.m_strRef = row.Str("ref");
            list.Add(data);
        }
    }

    private void LoadGuide()
    {
        List<GuideManager.GuideStepData> list = GuideManager.GetInst().m_lGuideStepDataList;
        list.Clear();
        foreach (CsvRow row in ReadTable("guide_step"))
        {
            GuideManager.GuideStepData data = new GuideManager.GuideStepData();
            data.m_iId = row.Int("id");
            data.m_iRewardType = row.Int("rewardType");
            list.Add(data);
        }
    }

    private void LoadOccupation()
    {
        List<InvasionManager.OccupationData> list = InvasionManager.GetInst().m_lOccupationDataList;
        list.Clear();
        foreach (CsvRow row in ReadTable("occupation"))
        {
            InvasionManager.OccupationData data = new InvasionManager.OccupationData();
            data.m_iId = row.Int("id");
            list.Add(data);
        }
    }

    // Collection reward themes, and their characters grouped by the themaId column.
    private void LoadCollectionReward()
    {
        CollectionRewardManager collection = CollectionRewardManager.Instance;

        collection.list_ThemaData.Clear();
        foreach (CsvRow row in ReadTable("collection_reward"))
        {
            CollectionRewardManager.ThemaData data = new CollectionRewardManager.ThemaData();
            data.id = row.Int("id");
            data.reward_Type = row.Int("reward_Type");
            data.reward_RefId = row.Int("reward_RefId");
            data.reward_Ref = row.Int("reward_Ref");
            data.list_Character = new List<CollectionRewardManager.CharacterData>();
            collection.list_ThemaData.Add(data);
        }

        collection.list_Character.Clear();
        foreach (CsvRow row in ReadTable("collection_reward_character"))
        {
            CollectionRewardManager.CharacterData data = new CollectionRewardManager.CharacterData();
            data.id = row.Int("id");
            data.characterId = row.Int("characterId");
            data.reward_Type = row.Int("reward_Type");
            data.reward_RefId = row.Int("reward_RefId");
            data.reward_Ref = row.Int("reward_Ref");
            collection.list_Character.Add(data);

            int themaId = row.Int("themaId");
            CollectionRewardManager.ThemaData thema = collection.list_ThemaData.Find(r => r.id == themaId);
            if (thema != null)
                thema.list_Character.Add(data);
        }
    }
}
