using System.Collections.Generic;
using ChemiJson;

/// <summary>
/// The shared inventory (items not held by a character) and its capacity levels.
/// </summary>
public class InventoryManager
{
    // One capacity level: how many items fit, and the ruby price of the next level.
    public class InventoryData
    {
        public int m_iLevel;
        public int m_iCount;
        public int m_iUpgrade;
    }

    public int m_iNowInventoryLevel;
    public List<ItemManager.Item> m_lItemInventory;
    public List<InventoryData> m_lInventoryDataList;

    private static InventoryManager m_pInst;

    public InventoryManager()
    {
        m_lItemInventory = new List<ItemManager.Item>();
        m_lInventoryDataList = new List<InventoryData>();
    }

    static public InventoryManager GetInst()
    {
        if (m_pInst == null)
            m_pInst = new InventoryManager();
        return m_pInst;
    }

    public void Destroy()
    {
        m_pInst = null;
    }

    /// <summary>
    /// Adds to the stack of this item, or starts a new stack.
    /// </summary>
    public void AddItems(int itemId, int count)
    {
        for (int i = 0; i < m_lItemInventory.Count; i++)
        {
            if (m_lItemInventory[i].m_iId == itemId)
            {
                m_lItemInventory[i].m_iCount += count;
                return;
            }
        }
        m_lItemInventory.Add(new ItemManager.Item(itemId, count));
    }

    /// <summary>
    /// Replaces the inventory with an answer's item list ({"itemId","cnt"} as in the login
    /// answer's "items"); entries held by a character (a nonzero "characterSrl") are left out.
    /// </summary>
    public void ParseItemData(JsonArrayCollection items)
    {
        m_lItemInventory.Clear();
        for (int i = 0; i < items.Count; i++)
        {
            JsonObjectCollection item = (JsonObjectCollection)items[i];
            if (item["characterSrl"] != null && item["characterSrl"].GetValue() != null
                && int.Parse(item["characterSrl"].GetValue().ToString()) != 0)
                continue;

            AddItems(int.Parse(item["itemId"].GetValue().ToString()), int.Parse(item["cnt"].GetValue().ToString()));
        }
    }

    public InventoryData GetInventoryData(int level)
    {
        for (int i = 0; i < m_lInventoryDataList.Count; i++)
        {
            if (m_lInventoryDataList[i].m_iLevel == level)
                return m_lInventoryDataList[i];
        }
        return null;
    }

    // The highest level of the table (levels start at 0).
    public int GetMaxLevel()
    {
        int max = 0;
        for (int i = 0; i < m_lInventoryDataList.Count; i++)
        {
            if (m_lInventoryDataList[i].m_iLevel > max)
                max = m_lInventoryDataList[i].m_iLevel;
        }
        return max;
    }

    /// <summary>
    /// How many items the inventory holds: the sum of every stack's count, the number compared
    /// with the level's capacity.
    /// </summary>
    public int GetNowItemCount()
    {
        int count = 0;
        for (int i = 0; i < m_lItemInventory.Count; i++)
            count += m_lItemInventory[i].m_iCount;
        return count;
    }
}
