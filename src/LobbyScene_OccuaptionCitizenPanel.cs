using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class LobbyScene_OccuaptionCitizenPanel : MonoBehaviour
{
    public object GetPanelState() { return default; }
    public void UpdateCitizenList() { }
    public void UpdateMyGroupInfo() { }
}
