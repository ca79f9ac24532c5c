using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class ItemManager
{
    public List<ItemManager.ItemRecipeData> m_lNewItemRecipeDataList;
    public void Destroy() { }
    public ItemManager.ItemBotData GetBotItemDataByItemId(int m_iId) { return default; }
    public static ItemManager GetInst() { return default; }
    public ItemManager.ItemData GetItemData(int refID) { return default; }
    public ItemManager.ItemGrade GetItemGrade(int m_iType, int m_iGrade, int m_iGradeLevel) { return default; }
    public ItemManager.ItemRecipeData GetItemRecipeData(int recipeId) { return default; }
    public ItemManager.ItemMaskData GetMaskItemDataByItemId(int m_iId) { return default; }
    public ItemManager.ItemSuitData GetSuitItemDataByItemId(int m_iSuitItemId) { return default; }
    public void ParseRecipeData(JsonArrayCollection p0) { }
    public class Item
    {
        public int m_iCount;
        public int m_iId;
    }
    public class ItemBotData
    {
        public int m_fAttackDelay;
        public int m_fDetectRagne;
        public int m_iAttackDamage;
    }
    public class ItemData
    {
        public int m_iGrade;
        public int m_iGradeLevel;
        public int m_iId;
        public int m_iType;
        public bool m_isCollect;
        public bool m_isEvent;
        public string m_strResName;
    }
    public class ItemGrade
    {
        public int m_iSellFuel;
        public int m_iSellGold;
    }
    public class ItemMaskData
    {
        public int m_iCon;
        public int m_iDex;
        public int m_iLuck;
        public int m_iPlusRp;
        public int m_iPlusSpeed;
        public int m_iStr;
    }
    public class ItemRecipeData
    {
        public int[,] m_aNeedItems;
        public int m_iProductItemId;
    }
    public class ItemSuitData
    {
        public int m_iCon;
        public int m_iDex;
        public int m_iLuck;
        public int m_iPlusRp;
        public int m_iPlusSpeed;
        public int m_iStr;
        public bool m_isSexSharing;
    }
    public enum Type
    {
        Item,
        Suit,
        Mask,
        Bot,
        MaterialItem,
    }
}
