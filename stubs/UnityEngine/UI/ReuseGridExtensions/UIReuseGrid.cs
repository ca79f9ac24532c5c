using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.UI.ReuseGridExtensions
{
    public class UIReuseGrid : MonoBehaviour
    {
        public List<object> DataList;
        public GameObject m_cell; // PENDING W1
        public void AddItem(object data, bool isRefresh) { } // PENDING W1
        public void ClearItem(bool isRefresh) { } // PENDING W1
        public void UpdateAllCellData() { } // PENDING W1
        public object GetCellData(int Index) { return default; }
        public void RemoveItem(object p0, bool p1) { }
    }
}
