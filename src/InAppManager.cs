using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// In-app billing on the "InAppHandler" object. The store is not rebuilt: m_lBuyProductData
/// holds the paid purchases whose goods the server has not delivered yet (the lobby sends them
/// with lobby/rePayment); it starts empty, and a purchase leaves it once confirmed.
/// </summary>
public class InAppManager : MonoBehaviour
{
    public class BuyProductData
    {
        public int m_strProductId;          // market sale id
        public string m_strInAppPaidObj;    // the store's receipt
    }

    private static InAppManager m_Instance = null;
    public static InAppManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                GameObject pObj = new GameObject("InAppHandler");
                m_Instance = pObj.AddComponent<InAppManager>();
            }
            return m_Instance;
        }
    }

    public List<BuyProductData> m_lBuyProductData = new List<BuyProductData>();
    public bool m_isInit;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        m_Instance = this;
    }

    public void Init()
    {
        m_isInit = true;
    }

    // Drops the instance; the caller destroys the InAppHandler object.
    public void Destroy()
    {
        m_isInit = false;
        if (m_Instance == this)
            m_Instance = null;
    }

    /// <summary>
    /// The server delivered the goods of this store product: its pending purchases are done.
    /// </summary>
    public void ConfirmPendingPurchase(string inAppName)
    {
        for (int i = m_lBuyProductData.Count - 1; i >= 0; i--)
        {
            MarketManager.MarketSaleData sale = MarketManager.GetInst().GetMarketSaleData(m_lBuyProductData[i].m_strProductId);
            if (sale != null && sale.m_strInAppName == inAppName)
                m_lBuyProductData.RemoveAt(i);
        }
    }
}
