using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class LobbyScene_Elevator : MonoBehaviour
{
    public float m_fElevatorTimer;
    public bool m_isElevatorMoving;
    public List<LobbyScene_CharacterUnit> m_lElevatorWaitCitizenList;
    public LobbyScene_CharacterUnit m_pElevatorInCitizen;
    public void ElevatorLeaveNextMoveCheck() { }
}
