using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class LobbyScene_CitizenInfoPanel : MonoBehaviour
{
    public GameObject m_pExploreBack;
    public void CloseChangeName() { }
    public LobbyScene_CitizenInfoPanel.PanelState GetPanelState() { return default; }
    public void MinusPrepareBuff() { }
    public void OnlyClosePanel() { }
    public void OpenPanel(LobbyScene_CitizenInfoPanel.PanelState p0) { }
    public void PrepareGachaGoldUpdate() { }
    public void UpdateLevelUpInfoCount(bool p0) { }
    public enum PanelState
    {
        AutoExpore,
        ChangeCitizen,
        Normal,
        DirectSelect,
    }
}
