using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class LobbyScene_BoxRewardInfoPanel : MonoBehaviour
{
    public void CloseOnlyPanel() { }
}
