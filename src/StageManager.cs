using System.Collections.Generic;

/// <summary>
/// The stage table: what each stage of a map holds.
/// </summary>
public class StageManager
{
    public class StageData
    {
        public int m_iId;
        public int[,] m_aBoxItemSetRate;      // [item id, rate] rows
        public int[,] m_aMonsterItemSetRate;  // [item id, rate] rows
        public int[,] m_aMonsterSetRate;      // [monster set id, rate] rows
    }

    public List<StageData> m_lStageDataList;

    private static StageManager m_pInst;

    public StageManager()
    {
        m_lStageDataList = new List<StageData>();
    }

    static public StageManager GetInst()
    {
        if (m_pInst == null)
            m_pInst = new StageManager();
        return m_pInst;
    }

    public void Destroy()
    {
        m_pInst = null;
    }

    public StageData GetStageById(int id)
    {
        for (int i = 0; i < m_lStageDataList.Count; i++)
        {
            if (m_lStageDataList[i].m_iId == id)
                return m_lStageDataList[i];
        }
        return null;
    }
}
