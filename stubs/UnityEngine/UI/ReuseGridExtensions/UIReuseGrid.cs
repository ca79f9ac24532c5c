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
        public object GetCellData(int Index) { return default; }
        public void RemoveItem(object p0, bool p1) { }
    }
}
