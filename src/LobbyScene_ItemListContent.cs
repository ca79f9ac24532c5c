using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class LobbyScene_ItemListContent : MonoBehaviour
{
    public ItemManager.Item m_pItemOwn;
    public void BundleItemCountUpdate() { }
    public void CountClose() { }
    public void CountColorUpdate() { }
    public void FuelCountOpen() { }
    public int GetCount() { return default; }
    public void Init(ItemManager.Item p0, LobbyScene_ItemListContent.State Inventory, int p2) { }
    public void SellCountOpen() { }
    public void SetCount(int m_iCount) { }
    public void SetEventObject(bool p0, int m_iGrade) { }
    public enum State
    {
        Inventory,
    }
}
