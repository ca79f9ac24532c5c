using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class LobbyScene_RewardResultPanel : MonoBehaviour // PENDING W3
{
    public void OpenPanel(LobbyScene_RewardResultPanel.PanelState state, LobbyScene_RewardResultPanel.BoxType boxType) { } // PENDING W3
    public enum BoxType
    {
        Starter1,
        Starter2,
        Normal,
        Rare,
        Uniq,
        Gold,
        Ruby,
        Default,
        AdBox,
    }
    public enum PanelState
    {
        PlayMarket,
        Storage,
        LobbyRandomAdBox,
        ExploreReturnBox,
        StaterLeadPopUp,
        LobbyMarket,
        BanishPointGacha,
        ChallengeReward,
        GuideMissionReward,
        CollectionEvent,
        CollectionCharacter,
    }
}
