/*
 * A unit walks toward its NextPos on each frame. When the target is on another floor, it first
 * walks to the elevator shaft and hands itself to the elevator, which moves it through
 * ElevatorRide and ElevatorArrive. Arriving settles its state. The lobby controller calls Init,
 * then SetStartState to place it, and later redirects it with MoveToSlot, LeaveSlot or
 * ExitShelter. The unit's tap collider is enabled only in states where a tap means something, and
 * it is recomputed after every state change. The costume comes from a slot-to-attachment
 * dictionary that is redrawn each frame.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// A citizen (or a mutation in the cure floor) in the shelter: it wanders the open floors, rides
/// the elevator between floors, walks to its work slot and stays there, or walks out of the door.
/// </summary>
public class LobbyScene_CharacterUnit : MonoBehaviour
{
    /// <summary>
    /// Only Normal counts idle time and wanders on its own; Normal, SlotEntry and ExploreWait take
    /// taps, and the other states do not.
    /// </summary>
    public enum CharacterMoveState
    {
        Normal,         // wandering
        SlotEntry,      // working in its slot
        SlotMove,       // on the way to its slot
        ShelterExit,    // leaving the shelter for good
        ExploreWait,    // back from exploring, waiting at the door to report
    }

    /// <summary>
    /// A destination is a floor number as GetRoomByNowFloor reads it, plus a local position on that
    /// floor; its type picks what Arrive does on reaching it.
    /// </summary>
    public class NextPos
    {
        public enum DestinationType
        {
            FreeMove,
            Slot,
            ShelterExit,
        }

        public DestinationType m_eMoveState;
        public int m_iFloor;
        public Vector2 m_vPos;
    }

    /// <summary>
    /// Update compares this with the destination floor to choose between walking to the target x
    /// and walking to the elevator shaft.
    /// </summary>
    public int m_iNowFloor;
    /// <summary>
    /// Set by the controller's RandomEventCheck. While true, tapping the unit asks the server for
    /// the random event instead of opening its info. ExitShelter clears it.
    /// </summary>
    public bool m_isRandomEvent;
    public CharacterManager.CharacterOwn m_pCharacterOwn;
    public GameObject m_pRandomEventIcon;
    public Dictionary<string, string> m_pSkeletonAnim;  // the skeleton's slots and the attachments they wear
    public GameObject m_pBody;              // the sprites the skeleton's attachments are drawn with
    public TextMeshOutLine m_pTextMesh;     // floating text over the head
    /// <summary>
    /// Local units per second; at 60 frames a second each step is 1.2 / 60 = 0.02.
    /// </summary>
    public float m_fMoveSpeed = 1.2f;

    LobbyScene_Controller m_pLobbyScene;
    CharacterMoveState m_eUnitState = CharacterMoveState.Normal;
    /// <summary>
    /// Null means the unit is standing still: idling when Normal, otherwise staying where it is
    /// until redirected.
    /// </summary>
    NextPos m_pNextPos = null;
    /// <summary>
    /// Seconds left before a Normal unit with no destination picks a random one.
    /// </summary>
    float m_fIdleTimer = 0f;
    /// <summary>
    /// While either elevator flag is set, Update leaves the position to the elevator.
    /// </summary>
    bool m_isElevatorWait = false;
    bool m_isElevatorRide = false;
    Sequence m_pShotSeq = null;

    /// <summary>
    /// Init must run before SetStartState, because it sets m_pLobbyScene, which placement and
    /// movement use.
    /// </summary>
    public void Init(CharacterManager.CharacterOwn characterOwn, LobbyScene_Controller lobbyScene)
    {
        m_pCharacterOwn = characterOwn;
        m_pLobbyScene = lobbyScene;
        gameObject.name = "Character_" + characterOwn.m_iId;
        m_isRandomEvent = false;
        m_pRandomEventIcon.SetActive(false);
        m_pTextMesh.gameObject.SetActive(false);
        // A fresh dictionary is handed to the character manager with the character's data and
        // equipment; DrawCostume then shows whatever slots it holds.
        m_pSkeletonAnim = new Dictionary<string, string>();
        CharacterManager.GetInst().SetEquipItemCostume(m_pSkeletonAnim, characterOwn.m_pData, characterOwn.m_lEquipItem);
        UpdateState();
        DrawCostume();
    }

    // Each body part shows the attachment its slot wears, and is hidden when the slot is empty.
    void DrawCostume()
    {
        // Guards against drawing before Init has made the dictionary.
        if (m_pSkeletonAnim == null)
        {
            return;
        }
        DrawCostumePart("body", "Skin");
        DrawCostumePart("face", "Face");
        DrawCostumePart("hair", "Hair");
        DrawCostumePart("suit", "Suit");
        DrawCostumePart("mask", "Mask");
    }

    void DrawCostumePart(string slot, string partName)
    {
        string attachment;
        // A slot missing from the dictionary hides its part; for example, no "mask" key hides the
        // Mask sprite.
        bool isWorn = m_pSkeletonAnim.TryGetValue(slot, out attachment);
        Transform part = m_pBody.transform.Find(partName);
        part.gameObject.SetActive(isWorn);
        if (isWorn)
        {
            part.GetComponent<UISprite>().spriteName = attachment;
        }
    }

    // The costume is changed from outside (an equip answer), so it is drawn again each frame.
    void LateUpdate()
    {
        DrawCostume();
    }

    /// <summary>
    /// Places the unit where its character is: in its work slot, at the door when back from
    /// exploring, or somewhere on an open floor. Units made after the lobby started come in through
    /// the door and walk there instead.
    /// </summary>
    public void SetStartState()
    {
        // Floor 1 holds the door; units that enter appear at ENTRANCE_X on its walk line.
        LobbyScene_Room firstRoom = m_pLobbyScene.GetRoomByNowFloor(1);
        // This is false while the controller's Start builds the first units, so those are placed
        // directly; units made later walk in.
        bool isEnter = m_pLobbyScene.IsLobbyReady();

        // The assigned floor must still be a built room; if it is not, the unit falls through to
        // the other cases as if it were free.
        if (m_pCharacterOwn.m_iFloorId != 0 && m_pLobbyScene.GetRoomById(m_pCharacterOwn.m_iFloorId) != null)
        {
            LobbyScene_Room room = m_pLobbyScene.GetRoomById(m_pCharacterOwn.m_iFloorId);
            if (isEnter)
            {
                PlaceAt(firstRoom, new Vector2(LobbyScene_Controller.ENTRANCE_X, firstRoom.GetWalkYPos()));
                // MoveToSlot sets SlotMove, so the unit takes no taps until it reaches the slot.
                MoveToSlot(room, m_pCharacterOwn.m_iSlot);
            }
            else
            {
                PlaceAt(room, room.GetSlotPos(m_pCharacterOwn.m_iSlot));
                // Already seated, so the unit gets no destination and stands in its slot.
                m_eUnitState = CharacterMoveState.SlotEntry;
            }
        }
        else if (PlayerManager.GetInst().m_lExploreWaitList.Contains(m_pCharacterOwn))
        {
            PlaceAt(firstRoom, new Vector2(LobbyScene_Controller.ENTRANCE_X, firstRoom.GetWalkYPos()));
            // No destination and not Normal, so the unit stands at the door until
            // ExploreReturnMove sets it Normal and sends it off.
            m_eUnitState = CharacterMoveState.ExploreWait;
        }
        else if (isEnter)
        {
            PlaceAt(firstRoom, new Vector2(LobbyScene_Controller.ENTRANCE_X, firstRoom.GetWalkYPos()));
            m_eUnitState = CharacterMoveState.Normal;
            MoveRandom();
        }
        else
        {
            LobbyScene_Room room = m_pLobbyScene.GetRoomByNowFloor(m_pLobbyScene.GetRandomOpenFloor());
            // A random x on a random open floor.
            PlaceAt(room, new Vector2(UnityEngine.Random.Range(LobbyScene_Room.MIN_X, LobbyScene_Room.MAX_X), room.GetWalkYPos()));
            m_eUnitState = CharacterMoveState.Normal;
            // A random first idle time of 0.5 to 3 seconds, so the units placed together do not
            // all start walking on the same frame.
            m_fIdleTimer = UnityEngine.Random.Range(0.5f, 3f);
        }
        UpdateTouchAble();
    }

    void PlaceAt(LobbyScene_Room room, Vector2 pos)
    {
        m_iNowFloor = room.m_iFloor;
        transform.SetParent(room.transform);
        // Depth follows height on the floor: y -1 gives z -4 and y 0.5 gives z -2.5. Units at
        // different heights get different depths.
        transform.localPosition = new Vector3(pos.x, pos.y, -3f + pos.y);
    }

    // Refreshes what the unit shows of its character: name and level.
    public void UpdateState()
    {
        UILabel nameLabel = transform.Find("Name").GetComponent<UILabel>();
        // Grade 2 units show a level computed from experience, for example "Lv.3 " plus the name;
        // other grades show only the name.
        if (m_pCharacterOwn.m_pData.m_iGrade == 2)
        {
            int level = CharacterManager.GetInst().GetCitizenLevelByExp(m_pCharacterOwn.GetExp());
            nameLabel.text = "Lv." + level + " " + m_pCharacterOwn.m_pData.m_strName;
        }
        else
        {
            nameLabel.text = m_pCharacterOwn.m_pData.m_strName;
        }
    }

    public CharacterMoveState GetUnitState()
    {
        return m_eUnitState;
    }

    public void SetUnitState(CharacterMoveState state)
    {
        // Direct writes to m_eUnitState elsewhere in this class call UpdateTouchAble themselves.
        m_eUnitState = state;
        UpdateTouchAble();
    }

    public NextPos GetNextPos()
    {
        return m_pNextPos;
    }

    public void SetNextPos(NextPos nextPos)
    {
        m_pNextPos = nextPos;
        // Resetting the timer matters only once the unit stops again; after a free walk, Arrive
        // sets a new timer.
        m_fIdleTimer = 0f;
    }

    public void MoveRandom()
    {
        int floor = m_pLobbyScene.GetRandomOpenFloor();
        NextPos nextPos = new NextPos();
        nextPos.m_eMoveState = NextPos.DestinationType.FreeMove;
        nextPos.m_iFloor = floor;
        // The target y is the chosen floor's walk line, but Update moves only x; the unit keeps
        // the y of the floor it was placed on.
        nextPos.m_vPos = new Vector2(UnityEngine.Random.Range(LobbyScene_Room.MIN_X, LobbyScene_Room.MAX_X), m_pLobbyScene.GetRoomByNowFloor(floor).GetWalkYPos());
        SetNextPos(nextPos);
    }

    public void MoveToSlot(LobbyScene_Room room, int slot)
    {
        // SlotMove turns taps off until Arrive sets SlotEntry.
        m_eUnitState = CharacterMoveState.SlotMove;
        NextPos nextPos = new NextPos();
        nextPos.m_eMoveState = NextPos.DestinationType.Slot;
        nextPos.m_iFloor = room.m_iFloor;
        nextPos.m_vPos = room.GetSlotPos(slot);
        SetNextPos(nextPos);
        UpdateTouchAble();
    }

    public void LeaveSlot()
    {
        SetUnitState(CharacterMoveState.Normal);
        MoveRandom();
    }

    public void ExitShelter()
    {
        // Clears any pending random event so a leaving unit shows no icon.
        m_isRandomEvent = false;
        m_pRandomEventIcon.SetActive(false);
        m_eUnitState = CharacterMoveState.ShelterExit;
        NextPos nextPos = new NextPos();
        nextPos.m_eMoveState = NextPos.DestinationType.ShelterExit;
        // Floor 1 and ENTRANCE_X are the door; Arrive destroys the unit there.
        nextPos.m_iFloor = 1;
        nextPos.m_vPos = new Vector2(LobbyScene_Controller.ENTRANCE_X, LobbyScene_Room.WALK_Y);
        SetNextPos(nextPos);
        UpdateTouchAble();
    }

    void Update()
    {
        // Waiting and riding units are moved only by the elevator.
        if (m_isElevatorWait || m_isElevatorRide)
        {
            return;
        }

        if (m_pNextPos == null)
        {
            // Units working, leaving or waiting at the door with no destination stay where they
            // are.
            if (m_eUnitState == CharacterMoveState.Normal)
            {
                m_fIdleTimer -= Time.deltaTime;
                if (m_fIdleTimer <= 0f)
                {
                    MoveRandom();
                }
            }
            return;
        }

        // A floor that is gone (or never built) sends the unit elsewhere.
        if (m_pLobbyScene.GetRoomByNowFloor(m_pNextPos.m_iFloor) == null)
        {
            // Only the floor is replaced; the old target x is kept.
            m_pNextPos.m_iFloor = m_pLobbyScene.GetRandomOpenFloor();
        }

        // Example: a unit on floor 2 heading to floor 4 walks to ELEVATOR_X; once the elevator
        // puts it on floor 4, it walks to m_vPos.x.
        float targetX = (m_iNowFloor == m_pNextPos.m_iFloor) ? m_pNextPos.m_vPos.x : LobbyScene_Elevator.ELEVATOR_X;
        Vector3 pos = transform.localPosition;
        float step = m_fMoveSpeed * Time.deltaTime;
        // Snaps to the target when within one step, so it never overshoots. Example: x 1.00,
        // target 1.01, step 0.02 gives x 1.01.
        pos.x = Mathf.Abs(targetX - pos.x) <= step ? targetX : pos.x + (targetX > pos.x ? step : -step);
        transform.localPosition = pos;

        if (Mathf.Abs(pos.x - targetX) < 0.0001f)
        {
            if (m_iNowFloor != m_pNextPos.m_iFloor)
            {
                // At the shaft on the wrong floor, the unit queues with the elevator and freezes.
                // m_pNextPos is kept, so it walks on after ElevatorArrive.
                m_isElevatorWait = true;
                m_pLobbyScene.m_pLobbyElevator.AddWaitCitizen(this);
                UpdateTouchAble();
            }
            else
            {
                Arrive();
            }
        }
    }

    void Arrive()
    {
        NextPos arrived = m_pNextPos;
        // Cleared before the switch, so each case leaves the unit without a destination.
        m_pNextPos = null;
        switch (arrived.m_eMoveState)
        {
            case NextPos.DestinationType.FreeMove:
                // After a free walk, the unit idles 1 to 4 seconds before the next random walk.
                m_fIdleTimer = UnityEngine.Random.Range(1f, 4f);
                break;
            case NextPos.DestinationType.Slot:
                m_eUnitState = CharacterMoveState.SlotEntry;
                break;
            case NextPos.DestinationType.ShelterExit:
                // Units sent out here were already removed from the controller's unit list by
                // CitizenExitShelterMove or MutationSlotDelete.
                Destroy(gameObject);
                break;
        }
        UpdateTouchAble();
    }

    // The elevator takes the unit in its car.
    public void ElevatorRide(Transform car)
    {
        m_isElevatorWait = false;
        m_isElevatorRide = true;
        // Parented to the car, so the unit moves with it.
        transform.SetParent(car);
        transform.localPosition = new Vector3(0f, 0f, -3f);
    }

    // The elevator lets the unit out on floor, where it walks on to its destination.
    public void ElevatorArrive(int floor)
    {
        m_isElevatorRide = false;
        LobbyScene_Room room = m_pLobbyScene.GetRoomByNowFloor(floor);
        if (room == null)
        {
            // A floor that is no longer built lets the unit out on floor 1.
            room = m_pLobbyScene.GetRoomByNowFloor(1);
        }
        // Clearing the ride flag resumes Update. If this is not the destination floor, the unit is
        // already at ELEVATOR_X and queues again on the next frame.
        PlaceAt(room, new Vector2(LobbyScene_Elevator.ELEVATOR_X, room.GetWalkYPos()));
        UpdateTouchAble();
    }

    public bool IsInElevator()
    {
        return m_isElevatorWait || m_isElevatorRide;
    }

    public bool IsTouchAble()
    {
        // Units in the elevator never take taps, whatever their state.
        if (IsInElevator())
        {
            return false;
        }
        return m_eUnitState == CharacterMoveState.Normal || m_eUnitState == CharacterMoveState.SlotEntry || m_eUnitState == CharacterMoveState.ExploreWait;
    }

    public void UpdateTouchAble()
    {
        BoxCollider collider = GetComponent<BoxCollider>();
        // Units without a BoxCollider just skip the update.
        if (collider != null)
        {
            collider.enabled = IsTouchAble();
        }
    }

    // Plays a one-off animation (a jump for "jump").
    public void StartShotAnimation(int trackIndex, string animationName)
    {
        if (m_pShotSeq != null)
        {
            // A running shot is stopped and the body reset to its rest position, so a second call
            // never starts mid-jump.
            m_pShotSeq.Kill();
        }
        Transform body = m_pBody.transform;
        body.localPosition = new Vector3(0f, 0f, 0f);
        m_pShotSeq = DOTween.Sequence();
        if (animationName == "jump")
        {
            // The jump rises 0.4 in 0.15 seconds and falls back in 0.15 seconds; any other name
            // just waits 0.3 seconds.
            m_pShotSeq.Append(body.DOLocalMoveY(0.4f, 0.15f));
            m_pShotSeq.Append(body.DOLocalMoveY(0f, 0.15f));
        }
        else
        {
            m_pShotSeq.AppendInterval(0.3f);
        }
        m_pShotSeq.AppendCallback(delegate ()
        {
            // Nulling the field on finish keeps a later call from killing a sequence that has
            // already ended.
            m_pShotSeq = null;
        });
        m_pShotSeq.Play();
    }
}
