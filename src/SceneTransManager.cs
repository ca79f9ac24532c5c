using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class SceneTransManager
{
    public void Destroy() { }
    public int GetGateHp() { return default; }
    public static SceneTransManager GetInst() { return default; }
    public void GoToLobbyScene(SceneTransManager.ViewPoint ePlayerView, List<RoomManager.RoomFloorData> m_lRoomFloorData, List<CharacterManager.CharacterOwn> m_lCharacterList, object p3, int m_iGateHP) { }
    public CharacterManager.CharacterOwn GetPlayCharacter() { return default; } // PENDING lead
    public JsonObjectCollection GetExploreData() { return default; } // PENDING lead
    public enum ViewPoint
    {
        ePlayerView,
    }
}
