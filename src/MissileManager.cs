/*
 * Holds the missile rows in a list and finds one by id with a linear search that returns the first
 * match or null. The single instance is made on the first GetInst, and Destroy drops it so the
 * next GetInst starts with an empty list.
 */
using System.Collections.Generic;

/// <summary>
/// The missile table: the resource each missile id uses (ObjPoolManager loads pools by it).
/// </summary>
public class MissileManager
{
    public class MissileData
    {
        public int m_iId;
        public string m_strResName;
    }

    public List<MissileData> m_lMissileDataList;

    private static MissileManager m_pInst;

    public MissileManager()
    {
        m_lMissileDataList = new List<MissileData>();
    }

    static public MissileManager GetInst()
    {
        if (m_pInst == null)
            m_pInst = new MissileManager();
        return m_pInst;
    }

    public void Destroy()
    {
        m_pInst = null;
    }

    public MissileData GetMissileData(int id)
    {
        for (int i = 0; i < m_lMissileDataList.Count; i++)
        {
            if (m_lMissileDataList[i].m_iId == id)
                return m_lMissileDataList[i];
        }
        return null;
    }
}
