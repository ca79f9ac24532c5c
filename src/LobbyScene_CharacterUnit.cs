using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class LobbyScene_CharacterUnit : MonoBehaviour
{
    public int m_iNowFloor;
    public bool m_isRandomEvent;
    public CharacterManager.CharacterOwn m_pCharacterOwn;
    public GameObject m_pRandomEventIcon;
    public object m_pSkeletonAnim;
    public TextMeshOutLine m_pTextMesh;
    public LobbyScene_CharacterUnit.CharacterMoveState GetUnitState() { return default; }
    public void Init(CharacterManager.CharacterOwn m_pSelectCharacter, LobbyScene_Controller m_pLobbyScene) { }
    public void SetNextPos(LobbyScene_CharacterUnit.NextPos nextPos) { }
    public void SetStartState() { }
    public void SetUnitState(LobbyScene_CharacterUnit.CharacterMoveState Normal) { }
    public void StartShotAnimation(int p0, string p1) { }
    public void UpdateState() { }
    public enum CharacterMoveState
    {
        Normal,
        SlotEntry,
    }
    public class NextPos
    {
        public LobbyScene_CharacterUnit.NextPos.DestinationType m_eMoveState;
        public int m_iFloor;
        public Vector2 m_vPos;
        public enum DestinationType
        {
            FreeMove,
        }
    }
}
