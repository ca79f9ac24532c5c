using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class LobbyScene_RoomPanel : MonoBehaviour
{
    public UIReuseGrid m_pMutationReuseGrid;
    public object GetPanelState() { return default; }
    public enum PanelState
    {
        Live,
        Create,
        Gate,
        Product,
        Cure,
    }
}
