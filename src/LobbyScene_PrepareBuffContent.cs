using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class LobbyScene_PrepareBuffContent : MonoBehaviour
{
    public BuffManager.PrepareBuff m_pPrepareBuff;
    public void CountUpdate() { }
    public void GetEffect(int Value) { }
}
