using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class MarketManager
{
    public void Destroy() { }
    public static MarketManager GetInst() { return default; }
    public MarketManager.MarketSaleData GetMarketSaleData(int marketId) { return default; }
    public class MarketSaleData
    {
        public int m_iCnPrice;
        public int m_iGrade;
        public int m_iId;
        public int m_iNowBuyCnt;
        public int m_iRefreshTs;
        public int m_iRewardRefId;
        public RewardManager.Type m_iRewardType;
        public string m_strInAppName;
        public string m_strProductDesc;
        public string m_strProductName;
    }
}
