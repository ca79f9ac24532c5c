using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// The shelter's elevator: citizens queue at its door and ride one at a time to the floor they are
/// heading for; the car moves there by tween while the ride timer runs.
/// </summary>
public class LobbyScene_Elevator : MonoBehaviour
{
    public const float ELEVATOR_X = -3.8f;
    public const float FLOOR_MOVE_TIME = 0.6f;     // ride time per floor, plus one for the doors

    public float m_fElevatorTimer;                 // time spent on the current ride
    public bool m_isElevatorMoving;
    public List<LobbyScene_CharacterUnit> m_lElevatorWaitCitizenList = new List<LobbyScene_CharacterUnit>();
    public LobbyScene_CharacterUnit m_pElevatorInCitizen;
    public GameObject m_pCar;

    int m_iTargetFloor = 1;
    float m_fRideTime = 0f;
    Tween m_pCarTween = null;

    public void AddWaitCitizen(LobbyScene_CharacterUnit unit)
    {
        if (!m_lElevatorWaitCitizenList.Contains(unit))
        {
            m_lElevatorWaitCitizenList.Add(unit);
        }
        ElevatorLeaveNextMoveCheck();
    }

    /// <summary>
    /// Starts the next ride when the car is free and someone waits: the first in the queue gets in
    /// and the car heads for that citizen's destination floor.
    /// </summary>
    public void ElevatorLeaveNextMoveCheck()
    {
        if (m_isElevatorMoving)
        {
            return;
        }
        m_lElevatorWaitCitizenList.RemoveAll(unit => unit == null);
        if (m_lElevatorWaitCitizenList.Count == 0)
        {
            return;
        }

        LobbyScene_CharacterUnit citizen = m_lElevatorWaitCitizenList[0];
        m_lElevatorWaitCitizenList.RemoveAt(0);

        int fromFloor = citizen.m_iNowFloor;
        m_iTargetFloor = citizen.GetNextPos() != null ? citizen.GetNextPos().m_iFloor : fromFloor;
        m_fRideTime = FLOOR_MOVE_TIME * (Mathf.Abs(m_iTargetFloor - fromFloor) + 1);
        m_fElevatorTimer = 0f;
        m_isElevatorMoving = true;
        m_pElevatorInCitizen = citizen;

        if (m_pCarTween != null)
        {
            m_pCarTween.Kill();
        }
        m_pCar.transform.localPosition = new Vector3(ELEVATOR_X, GetFloorY(fromFloor), 0f);
        citizen.ElevatorRide(m_pCar.transform);
        m_pCarTween = m_pCar.transform.DOLocalMoveY(GetFloorY(m_iTargetFloor), m_fRideTime);
    }

    float GetFloorY(int floor)
    {
        return -(floor - 1) * LobbyScene_Controller.ROOM_HEIGHT + LobbyScene_Room.WALK_Y;
    }

    void Update()
    {
        if (!m_isElevatorMoving)
        {
            if (m_lElevatorWaitCitizenList.Count != 0)
            {
                ElevatorLeaveNextMoveCheck();
            }
            return;
        }

        // The rider is gone (sent exploring, banished): the car is free again.
        if (m_pElevatorInCitizen == null)
        {
            m_isElevatorMoving = false;
            m_fElevatorTimer = 0f;
            ElevatorLeaveNextMoveCheck();
            return;
        }

        m_fElevatorTimer += Time.deltaTime;
        if (m_fElevatorTimer >= m_fRideTime)
        {
            LobbyScene_CharacterUnit citizen = m_pElevatorInCitizen;
            m_pElevatorInCitizen = null;
            m_isElevatorMoving = false;
            m_fElevatorTimer = 0f;
            citizen.ElevatorArrive(m_iTargetFloor);
            ElevatorLeaveNextMoveCheck();
        }
    }
}
