using System.Collections.Generic;
using ChemiJson;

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

    // The rewards the last answer gave (the reward result panel shows them).
    public List<RewardData> m_lGetRewardList;

    private static RewardManager m_pInst;

    public RewardManager()
    {
        m_lRewardPackageList = new List<RewardData>();
        m_lGetRewardList = new List<RewardData>();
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
    /// An answer's "rewards": {"type", "refId", "ref"} each, as lobby/rewardCoinPick's answer and
    /// the mails carry them. Replaces m_lGetRewardList.
    /// </summary>
    public void ParseGetRewardData(JsonArrayCollection rewards)
    {
        m_lGetRewardList.Clear();
        for (int i = 0; i < rewards.Count; i++)
        {
            JsonObjectCollection data = (JsonObjectCollection)rewards[i];

            RewardData reward = new RewardData();
            reward.m_eType = (Type)int.Parse(data["type"].GetValue().ToString());
            reward.m_iRefId = int.Parse(data["refId"].GetValue().ToString());
            reward.m_strRef = data["ref"].GetValue().ToString();
            m_lGetRewardList.Add(reward);
        }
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
