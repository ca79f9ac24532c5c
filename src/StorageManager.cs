using System.Collections.Generic;
using ChemiJson;

/// <summary>
/// The mailbox: the posts of the last post/gets answer, how many there are, how many the player
/// has seen, and the posts marked for deletion.
/// </summary>
public class StorageManager
{
    /// <summary>
    /// One post. m_iStorageType: 1 message, 2 boss reward, 3 PvP result, 4 daily reward, 5 failed
    /// purchase, 6 coupon, 7 market.
    /// </summary>
    public class StorageData
    {
        public int m_iId;
        public int m_iStorageType;
        public string m_strMemo;
        public string m_strSendUserName;
        public JsonObjectCollection m_jRef;     // type details (isWin, day, marketId, ...)
        public JsonObjectCollection m_jReward;  // {"type", "refId", "ref"}, null when none
    }

    public int m_iNowStorageCount;
    public int m_iOldStorageCount;
    public List<StorageData> m_lStorageDataList;
    public List<int> m_lDeleteStorageIdList;

    private static StorageManager m_pInst;

    public StorageManager()
    {
        m_lStorageDataList = new List<StorageData>();
        m_lDeleteStorageIdList = new List<int>();
    }

    static public StorageManager GetInst()
    {
        if (m_pInst == null)
            m_pInst = new StorageManager();
        return m_pInst;
    }

    public void Destroy()
    {
        m_pInst = null;
    }

    /// <summary>
    /// post/gets: the posts as {"id", "storageType"} with "memo", "sendUserName" (missing: empty),
    /// "ref" and "reward" (objects, missing or null: none) - field names from the members, as the
    /// first commit names none. Replaces the list; m_iNowStorageCount becomes its size.
    /// </summary>
    public void ParseStorageData(JsonArrayCollection posts)
    {
        m_lStorageDataList.Clear();

        for (int i = 0; i < posts.Count; i++)
        {
            JsonObjectCollection data = (JsonObjectCollection)posts[i];

            StorageData post = new StorageData();
            post.m_iId = int.Parse(data["id"].GetValue().ToString());
            post.m_iStorageType = int.Parse(data["storageType"].GetValue().ToString());
            post.m_strMemo = data.GetString("memo", string.Empty);
            post.m_strSendUserName = data.GetString("sendUserName", string.Empty);
            post.m_jRef = data["ref"] as JsonObjectCollection;
            post.m_jReward = data["reward"] as JsonObjectCollection;

            m_lStorageDataList.Add(post);
        }

        m_iNowStorageCount = m_lStorageDataList.Count;
    }

    /// <summary>
    /// Drops a claimed post (post/reward) from the list.
    /// </summary>
    public void RemoveStorageData(int id)
    {
        for (int i = 0; i < m_lStorageDataList.Count; i++)
        {
            if (m_lStorageDataList[i].m_iId == id)
            {
                m_lStorageDataList.RemoveAt(i);
                break;
            }
        }
        m_iNowStorageCount = m_lStorageDataList.Count;
    }
}
