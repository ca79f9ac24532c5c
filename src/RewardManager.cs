using System.Collections.Generic;

/// <summary>
/// Reward kinds and the reward packages (a package is a list of rewards).
/// </summary>
public class RewardManager
{
    // The "type" of a reward in the answers and tables (4 is a package, as PublicFunction reads).
    public enum Type
    {
        Gold = 1,
        Ruby,
        PrepareBuff,
        Package,
        Gacha,
        CitizenGacha,
        Item,
        MutationGacha,
        NamedCitizenGacha,
        Entity,
        Fuel,
        Character,
        NamedCitizen,
    }

    // One reward of a package; m_strRef is the amount.
    public class RewardData
    {
        public int m_iPackageId;
        public Type m_eType;
        public int m_iRefId;
        public string m_strRef;
    }

    public List<RewardData> m_lRewardPackageList;

    private static RewardManager m_pInst;

    public RewardManager()
    {
        m_lRewardPackageList = new List<RewardData>();
    }

    static public RewardManager GetInst()
    {
        if (m_pInst == null)
            m_pInst = new RewardManager();
        return m_pInst;
    }

    public void Destroy()
    {
        m_pInst = null;
    }

    /// <summary>
    /// The rewards of a package in table order; empty for an unknown package.
    /// </summary>
    public List<RewardData> GetRewardPackgeComponent(int packageId)
    {
        List<RewardData> list = new List<RewardData>();
        for (int i = 0; i < m_lRewardPackageList.Count; i++)
        {
            if (m_lRewardPackageList[i].m_iPackageId == packageId)
                list.Add(m_lRewardPackageList[i]);
        }
        return list;
    }
}
