using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class LobbyScene_Room : MonoBehaviour
{
    public RoomManager.RoomFloorData m_pFloorData;
    public float GetWalkYPos() { return default; }
    public void SetRoom() { }
    public void UpdateGateState() { }
    public void UpgradeAnim() { }
    public enum RoomType
    {
        Live,
        Create,
        Gate,
        Product,
        Cure,
    }
}
