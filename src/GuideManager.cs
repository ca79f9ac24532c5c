/*
 * A lazily created singleton keeps the guide step rows in one list and looks them up by id.
 * Destroy drops the instance, so the next GetInst builds a fresh, empty list.
 */
using System.Collections.Generic;

/// <summary>
/// The guide missions (tutorial depths) and their reward kinds.
/// </summary>
public class GuideManager
{
    public class GuideStepData
    {
        public int m_iId;
        public int m_iRewardType;   // 1 gold, 2 ruby
    }

    public List<GuideStepData> m_lGuideStepDataList;

    private static GuideManager m_pInst;

    public GuideManager()
    {
        m_lGuideStepDataList = new List<GuideStepData>();
    }

    static public GuideManager GetInst()
    {
        if (m_pInst == null)
            m_pInst = new GuideManager();
        return m_pInst;
    }

    public void Destroy()
    {
        m_pInst = null;
    }

    /// <summary>
    /// Linear scan: the first row whose id equals step wins, and an unknown step gives null.
    /// </summary>
    public GuideStepData GetGuideStepData(int step)
    {
        for (int i = 0; i < m_lGuideStepDataList.Count; i++)
        {
            if (m_lGuideStepDataList[i].m_iId == step)
                return m_lGuideStepDataList[i];
        }
        return null;
    }
}
