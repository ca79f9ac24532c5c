using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class InAppManager
{
    public static InAppManager Instance;
    public List<InAppManager.BuyProductData> m_lBuyProductData;
    public void ConfirmPendingPurchase(string m_strInAppName) { }
    public void Destroy() { }
    public void Init() { }
    public class BuyProductData
    {
        public string m_strInAppPaidObj;
        public int m_strProductId;
    }
}
