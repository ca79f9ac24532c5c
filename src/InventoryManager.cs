using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class InventoryManager
{
    public int m_iNowInventoryLevel;
    public List<ItemManager.Item> m_lItemInventory;
    public void AddItems(int p0, int p1) { }
    public void Destroy() { }
    public static InventoryManager GetInst() { return default; }
    public InventoryManager.InventoryData GetInventoryData(int m_iNowInventoryLevel) { return default; }
    public int GetMaxLevel() { return default; }
    public int GetNowItemCount() { return default; }
    public class InventoryData
    {
        public int m_iCount;
        public int m_iUpgrade;
    }
}
