using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class LobbyScene_CitizenListPanel : MonoBehaviour
{
    public UIReuseGrid m_pReuseGrid;
    public void SetPanelState(LobbyScene_CitizenListPanel.PanelState ExploreWait) { }
    public enum PanelState
    {
        ExploreWait,
    }
}
