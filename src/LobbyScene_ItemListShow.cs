using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class LobbyScene_ItemListShow : MonoBehaviour
{
    public LobbyScene_ItemListShow.ShowType m_eShowType;
    public enum ShowType
    {
        All,
        Weapon,
        Suit,
        Mask,
        Bot,
    }
}
