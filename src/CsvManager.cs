using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Loads the game tables from Resources "Csv_CN/<name>" into the managers that hold them. A table
/// is text: lines split on '\n', fields on ';', a header row naming the columns, CRLF line ends. Each
/// column fills the data member named after it without its prefix (gradeLevel -> m_iGradeLevel,
/// isEvent -> m_isEvent); array cells are JSON arrays ("[1,2]", "[[501,70],[502,30]]").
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
    /// Loads every table (again: each list is replaced), when the asset bundles would have been
    /// downloaded, before login.
    /// </summary>
    public void LoadCsvData()
    {
        Dictionary<string, string> constValue = GlobalManager.GetInst().m_dConstValue;
        constValue.Clear();
        foreach (Dictionary<string, string> row in ReadTable("const"))
            constValue[row["id"]] = row["value"];

        // Game texts, beside the login scene's fixed and web error texts.
        LanguageManager language = LanguageManager.GetInst();
        foreach (Dictionary<string, string> row in ReadTable("language"))
        {
            language.m_dKorean[row["id"]] = row["korean"];
            language.m_dChinese[row["id"]] = row["chinese"];
        }

        ItemManager item = ItemManager.GetInst();
        Fill("item", item.m_lItemDataList);
        Fill("item_grade", item.m_lItemGradeList);
        Fill("item_recipe", item.m_lItemRecipeDataList);
        Fill("item_suit", item.m_lItemSuitDataList);
        Fill("item_mask", item.m_lItemMaskDataList);
        Fill("item_bot", item.m_lItemBotDataList);
        Fill("inventory", InventoryManager.GetInst().m_lInventoryDataList);

        MonsterManager monster = MonsterManager.GetInst();
        Fill("monster_drop", monster.m_lMonsterDropDataList);
        Fill("monster", monster.m_lMonsterDataList);
        Fill("monster_set", monster.m_lMonsterSetDataList);
        // The drop tables a monster's ids name, in order; unknown ids are left out.
        foreach (MonsterManager.MonsterData data in monster.m_lMonsterDataList)
            data.li_MonsterDrop = monster.m_lMonsterDropDataList.FindAll(r => Array.IndexOf(data.m_aDropId, r.m_iId) >= 0);
        Fill("missile", MissileManager.GetInst().m_lMissileDataList);

        BuffManager buff = BuffManager.GetInst();
        Fill("buff", buff.m_lBuffDataList);
        Fill("buff_pack", buff.m_lBuffPackDataList);
        // The counts come from the login answer (ParsePrepareBuff).
        Fill("prepare_buff", buff.m_lPrepareBuffDataList);
        Fill("ability", AbilityTableManager.GetInst().m_lCitizenAbiliyDataList);

        RoomManager room = RoomManager.GetInst();
        Fill("room", room.m_lRoomsDataList);
        Fill("room_level", room.m_lRoomLevelDataList);
        // Floors are locked at level 1 until the login answer says otherwise.
        Fill("shelter_floor", room.m_lFloorTableList);
        foreach (RoomManager.RoomFloorData data in room.m_lFloorTableList)
        {
            data.m_iLevel = 1;
            data.m_isLock = true;
        }
        Fill("floor_unlock_condition", room.m_lFloorUnlockConditionList);

        Fill("map", MapManager.GetInst().m_lMapDataList);
        Fill("stage", StageManager.GetInst().m_lStageDataList);

        CharacterManager character = CharacterManager.GetInst();
        Fill("citizen_named", character.m_lCitizenNamedDataList);
        Fill("face", character.m_lFaceDataList);
        Fill("hair", character.m_lHairDataList);
        Fill("citizen_level", character.m_lCitizenLevelDataList);

        Fill("mission", MissionManager.GetInst().m_lMissionDataList);
        Fill("market_sale", MarketManager.GetInst().m_lMarketSaleDataList);
        Fill("reward_package", RewardManager.GetInst().m_lRewardPackageList);
        Fill("guide_step", GuideManager.GetInst().m_lGuideStepDataList);
        Fill("occupation", InvasionManager.GetInst().m_lOccupationDataList);

        // Collection reward themes, and their characters grouped by the themaId column.
        CollectionRewardManager collection = CollectionRewardManager.Instance;
        Fill("collection_reward", collection.list_ThemaData);
        foreach (CollectionRewardManager.ThemaData thema in collection.list_ThemaData)
            thema.list_Character = new List<CollectionRewardManager.CharacterData>();
        collection.list_Character.Clear();
        foreach (Dictionary<string, string> row in ReadTable("collection_reward_character"))
        {
            CollectionRewardManager.CharacterData data = ToData<CollectionRewardManager.CharacterData>(row);
            collection.list_Character.Add(data);
            CollectionRewardManager.ThemaData thema = collection.list_ThemaData.Find(r => r.id == int.Parse(row["themaId"]));
            if (thema != null)
                thema.list_Character.Add(data);
        }
    }

    // The rows of a table, each a column name -> text map.
    private static List<Dictionary<string, string>> ReadTable(string name)
    {
        TextAsset csv = Resources.Load("Csv_CN/" + name) as TextAsset;
        if (csv == null)
            throw new InvalidOperationException("CsvManager: no table Csv_CN/" + name);

        string[] csvLine = csv.text.Split('\n');
        Dictionary<string, int> index = SubUtill.SplitField(csvLine[0]);

        List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
        for (int i = 1; i < csvLine.Length; i++)
        {
            string[] field = csvLine[i].TrimEnd('\r').Split(';');
            if (field.Length == 0 || field[0].CompareTo(string.Empty) == 0)
                continue;

            Dictionary<string, string> row = new Dictionary<string, string>();
            foreach (KeyValuePair<string, int> column in index)
                row[column.Key] = column.Value < field.Length ? field[column.Value] : string.Empty;
            rows.Add(row);
        }
        return rows;
    }

    private static void Fill<T>(string name, List<T> list) where T : new()
    {
        list.Clear();
        foreach (Dictionary<string, string> row in ReadTable(name))
            list.Add(ToData<T>(row));
    }

    private static T ToData<T>(Dictionary<string, string> row) where T : new()
    {
        T data = new T();
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            string value;
            if (row.TryGetValue(ColumnOf(field.Name), out value))
                field.SetValue(data, Parse(value, field.FieldType));
        }
        return data;
    }

    // m_iGradeLevel -> gradeLevel, m_isEvent -> isEvent; names without the m_ prefix stay as they are.
    private static string ColumnOf(string member)
    {
        if (!member.StartsWith("m_"))
            return member;
        string name = member.Substring(2);
        if (name.StartsWith("is") && name.Length > 2 && char.IsUpper(name[2]))
            return name;
        int i = 0;
        while (i < name.Length && char.IsLower(name[i]))
            i++;
        return i == name.Length ? name : char.ToLower(name[i]) + name.Substring(i + 1);
    }

    private static object Parse(string value, Type type)
    {
        if (type == typeof(string))
            return value;
        if (type == typeof(bool))
            return value.Trim() == "1" || value.Trim().Equals("true", StringComparison.OrdinalIgnoreCase);
        if (type == typeof(float))
            return float.Parse(value, CultureInfo.InvariantCulture);
        if (type == typeof(int[]))
            return SubUtill.GetIntOneArrayStr(value);
        if (type == typeof(int[,]))
            return SubUtill.GetIntTwoArrayStr(value, 2);
        if (type.IsEnum)
            return Enum.ToObject(type, int.Parse(value, CultureInfo.InvariantCulture));
        return int.Parse(value, CultureInfo.InvariantCulture);
    }
}
