using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class LobbyScene_PvPControl : MonoBehaviour
{
    public void ClosePvPPanel() { }
    public void OpenPvPPanel() { }
    public void OpenPvPRewardPanel() { }
    public void PvPReplayByPostMsg(JsonObjectCollection m_jRef) { }
}
