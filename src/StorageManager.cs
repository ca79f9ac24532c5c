using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class StorageManager
{
    public int m_iNowStorageCount;
    public int m_iOldStorageCount;
    public List<int> m_lDeleteStorageIdList;
    public List<StorageManager.StorageData> m_lStorageDataList;
    public void Destroy() { }
    public static StorageManager GetInst() { return default; }
    public class StorageData
    {
        public int m_iId;
        public int m_iStorageType;
        public JsonObjectCollection m_jRef;
        public JsonObjectCollection m_jReward;
        public string m_strMemo;
        public string m_strSendUserName;
    }
}
