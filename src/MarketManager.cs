using System.Collections.Generic;

/// <summary>
/// The shop's sales (market table) with how often the player bought each one-time sale.
/// </summary>
public class MarketManager
{
    public class MarketSaleData
    {
        public int m_iId;
        public int m_iGrade;
        public RewardManager.Type m_iRewardType;
        public int m_iRewardRefId;
        public string m_strInAppName;      // store product id; empty when not sold for money
        public int m_iCnPrice;             // price sent to the publisher's payment
        public string m_strProductName;
        public string m_strProductDesc;

        // From the login answer's "onceMarketSales" and the purchases since.
        public int m_iNowBuyCnt;
        public int m_iRefreshTs;
    }

    public List<MarketSaleData> m_lMarketSaleDataList;

    private static MarketManager m_pInst;

    public MarketManager()
    {
        m_lMarketSaleDataList = new List<MarketSaleData>();
    }

    static public MarketManager GetInst()
    {
        if (m_pInst == null)
            m_pInst = new MarketManager();
        return m_pInst;
    }

    public void Destroy()
    {
        m_pInst = null;
    }

    public MarketSaleData GetMarketSaleData(int marketId)
    {
        for (int i = 0; i < m_lMarketSaleDataList.Count; i++)
        {
            if (m_lMarketSaleDataList[i].m_iId == marketId)
                return m_lMarketSaleDataList[i];
        }
        return null;
    }
}
