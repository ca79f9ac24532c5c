using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class LobbyScene_AutoExploreInfoPanel : MonoBehaviour
{
    public void CharacterStateUpdate() { }
    public void SetSecondUpdateLock(bool p0) { }
    public enum PanelState
    {
        List,
        Explore,
    }
}
