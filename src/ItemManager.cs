using System.Collections.Generic;
using ChemiJson;

/// <summary>
/// The item tables (items, grades, recipes, suits, masks, bots) and the recipes the player knows.
/// </summary>
public class ItemManager
{
    // ItemData.m_iType: 1 weapon (exchange device), 2 suit, 3 mask, 4 bot, 5 material.
    public enum Type
    {
        Item = 1,
        Suit,
        Mask,
        Bot,
        MaterialItem,
    }

    /// <summary>
    /// An owned stack of one item.
    /// </summary>
    public class Item
    {
        public int m_iId;
        public int m_iCount;

        public Item(int id, int count)
        {
            m_iId = id;
            m_iCount = count;
        }
    }

    public class ItemData
    {
        public int m_iId;
        public int m_iType;
        public int m_iGrade;
        public int m_iGradeLevel;
        public string m_strResName;
        public bool m_isEvent;

        // Set from the login answer's "collections" (type 1).
        public bool m_isCollect;
    }

    // Sell price of an item by its type, grade and grade level.
    public class ItemGrade
    {
        public int m_iType;
        public int m_iGrade;
        public int m_iGradeLevel;
        public int m_iSellGold;
        public int m_iSellFuel;
    }

    public class ItemRecipeData
    {
        public int m_iId;
        public int m_iProductItemId;
        // One row per needed item: [item id, count].
        public int[,] m_aNeedItems;
    }

    public class ItemSuitData
    {
        public int m_iItemId;
        public int m_iCon;
        public int m_iDex;
        public int m_iStr;
        public int m_iLuck;
        public int m_iPlusSpeed;
        public int m_iPlusRp;
        public bool m_isSexSharing;
    }

    public class ItemMaskData
    {
        public int m_iItemId;
        public int m_iCon;
        public int m_iDex;
        public int m_iStr;
        public int m_iLuck;
        public int m_iPlusSpeed;
        public int m_iPlusRp;
    }

    public class ItemBotData
    {
        public int m_iItemId;
        public int m_iAttackDamage;
        public float m_fAttackDelay;
        public float m_fDetectRagne;
    }

    public List<ItemData> m_lItemDataList;
    public List<ItemGrade> m_lItemGradeList;
    public List<ItemRecipeData> m_lItemRecipeDataList;
    public List<ItemSuitData> m_lItemSuitDataList;
    public List<ItemMaskData> m_lItemMaskDataList;
    public List<ItemBotData> m_lItemBotDataList;

    // Recipes the player knows, and the newly learned ones not shown yet (ItemRecipeGetPanel).
    public List<ItemRecipeData> m_lHaveItemRecipeDataList;
    public List<ItemRecipeData> m_lNewItemRecipeDataList;

    private static ItemManager m_pInst;

    public ItemManager()
    {
        m_lItemDataList = new List<ItemData>();
        m_lItemGradeList = new List<ItemGrade>();
        m_lItemRecipeDataList = new List<ItemRecipeData>();
        m_lItemSuitDataList = new List<ItemSuitData>();
        m_lItemMaskDataList = new List<ItemMaskData>();
        m_lItemBotDataList = new List<ItemBotData>();
        m_lHaveItemRecipeDataList = new List<ItemRecipeData>();
        m_lNewItemRecipeDataList = new List<ItemRecipeData>();
    }

    static public ItemManager GetInst()
    {
        if (m_pInst == null)
            m_pInst = new ItemManager();
        return m_pInst;
    }

    public void Destroy()
    {
        m_pInst = null;
    }

    public ItemData GetItemData(int id)
    {
        return m_lItemDataList.Find(r => r.m_iId == id);
    }

    public ItemGrade GetItemGrade(int type, int grade, int gradeLevel)
    {
        for (int i = 0; i < m_lItemGradeList.Count; i++)
        {
            ItemGrade data = m_lItemGradeList[i];
            if (data.m_iType == type && data.m_iGrade == grade && data.m_iGradeLevel == gradeLevel)
                return data;
        }
        return null;
    }

    public ItemRecipeData GetItemRecipeData(int recipeId)
    {
        return m_lItemRecipeDataList.Find(r => r.m_iId == recipeId);
    }

    public ItemSuitData GetSuitItemDataByItemId(int itemId)
    {
        return m_lItemSuitDataList.Find(r => r.m_iItemId == itemId);
    }

    public ItemMaskData GetMaskItemDataByItemId(int itemId)
    {
        return m_lItemMaskDataList.Find(r => r.m_iItemId == itemId);
    }

    public ItemBotData GetBotItemDataByItemId(int itemId)
    {
        return m_lItemBotDataList.Find(r => r.m_iItemId == itemId);
    }

    /// <summary>
    /// The login answer's "itemRecipeIds": the ids of every recipe the player knows. Replaces the
    /// known list; nothing is queued as new. Unknown ids are skipped.
    /// </summary>
    public void ParseRecipeData(JsonArrayCollection recipeIds)
    {
        m_lHaveItemRecipeDataList.Clear();
        m_lNewItemRecipeDataList.Clear();

        for (int i = 0; i < recipeIds.Count; i++)
        {
            ItemRecipeData recipe = GetItemRecipeData(int.Parse(recipeIds[i].GetValue().ToString()));
            if (recipe != null && !m_lHaveItemRecipeDataList.Contains(recipe))
                m_lHaveItemRecipeDataList.Add(recipe);
        }
    }

    /// <summary>
    /// Recipe ids from a later answer (an exploration report): each id not known yet is learned
    /// and queued in m_lNewItemRecipeDataList for ItemRecipeGetPanel.
    /// </summary>
    public void ParseNewRecipeData(JsonArrayCollection recipeIds)
    {
        for (int i = 0; i < recipeIds.Count; i++)
        {
            ItemRecipeData recipe = GetItemRecipeData(int.Parse(recipeIds[i].GetValue().ToString()));
            if (recipe != null && !m_lHaveItemRecipeDataList.Contains(recipe))
            {
                m_lHaveItemRecipeDataList.Add(recipe);
                m_lNewItemRecipeDataList.Add(recipe);
            }
        }
    }
}
