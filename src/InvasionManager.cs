using System.Collections.Generic;

/// <summary>
/// The occupation areas (occupation table) and which of them the player has taken.
/// </summary>
public class InvasionManager
{
    public class OccupationData
    {
        public int m_iId;

        // From the login answer's "occupations".
        public bool m_isClear;
    }

    public List<OccupationData> m_lOccupationDataList;

    private static InvasionManager m_pInst;

    public InvasionManager()
    {
        m_lOccupationDataList = new List<OccupationData>();
    }

    static public InvasionManager GetInst()
    {
        if (m_pInst == null)
            m_pInst = new InvasionManager();
        return m_pInst;
    }

    public void Destroy()
    {
        m_pInst = null;
    }

    public OccupationData GetOccupationData(int areaId)
    {
        for (int i = 0; i < m_lOccupationDataList.Count; i++)
        {
            if (m_lOccupationDataList[i].m_iId == areaId)
                return m_lOccupationDataList[i];
        }
        return null;
    }
}
