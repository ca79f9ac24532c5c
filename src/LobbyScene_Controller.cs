/*
 * Start builds the floors and the character units from the lists the scene change kept, or from
 * the managers' own lists. It then marks the lobby ready, fills the UI and runs the lobby step
 * checks; if paid purchases are still pending, those are claimed first. Floors are children of
 * m_pRooms in list order, and floor n is always child n−1. The selection fields are set by taps
 * and list choices before the panels and web requests read them. Panels share m_pBlackBG, whose
 * being active blocks taps on floors, citizens and alarms. SecondUpdate runs every second to keep
 * production timers and alarms current.
 */
using UnityEngine;
using System.Collections.Generic;
using ChemiJson;
using DG.Tweening;

/// <summary>
/// The lobby: the shelter's floors and the citizens walking in them, the goods and alarm bar, and
/// every lobby panel, each opened with what the caller hands it and closed again.
/// </summary>
public class LobbyScene_Controller : MonoBehaviour
{
    public const float ROOM_HEIGHT = 3.2f;          // distance between two floors
    public const float ENTRANCE_X = -4.6f;          // the shelter door on the first floor
    const float GOLD_EFFECT_SCALE = 0.003f;         // UI pixels of GettingGoldEffect to world units

    /// <summary>
    /// The theme id last passed to OpenAutoExplorePanel.
    /// </summary>
    public int autoExploreResurrectionThema;
    public CharacterExplainPanel characterExplainPanel;
    public CollectionEventPanel collectionEventPanel;
    public CollectionRewardPanel collectionRewardPanel;
    public LobbyScene_ItemExplainPanel itemExplainPanel;
    public bool m_isAutoExploreReturnEndCheck;
    /// <summary>
    /// Units made by MakeCharacterUnit. Units sent out of the shelter are removed before they walk
    /// away, and lookups skip entries that have been destroyed.
    /// </summary>
    public List<LobbyScene_CharacterUnit> m_lCharacterUnitList = new List<LobbyScene_CharacterUnit>();
    public GameObject m_pAutoExplorePanel;
    public GameObject m_pBanishPointPanel;
    public GameObject m_pBasicPanel;
    public GameObject m_pBlackBG;
    public GameObject m_pBoxRewardInfoPanel;
    public GameObject m_pCharacterUnitRes;
    public GameObject m_pCitizenInfoPanel;
    public GameObject m_pCitizenListPanel;
    public GameObject m_pCouponPanel;
    public GameObject m_pEquipItemListPanel;
    public GameObject m_pExploreReturnPanel;
    public UI_FeedbackPanel m_pFeedBackPanel;
    public UIAtlas m_pInvenAtlas;
    public UIAtlas m_pItemAtlas;
    public UIAtlas m_pLobbyAtlas;
    public GameObject m_pItemListPanel;
    public LobbyScene_AlarmList m_pLobbyAlarm;
    public LobbyScene_Elevator m_pLobbyElevator;
    public LobbyScene_PvPControl m_pLobbyPvP;
    public GameObject m_pLobbyRandomAdBoxObj;
    public LobbyScene_WebRequest m_pLobbyWebRequest;
    public GameObject m_pMapSelectPanel;
    public GameObject m_pMarketPanel;               // the open market panel; null while closed
    public GameObject m_pMissionPanel;
    public GameObject m_pMutationListPanel;
    public GameObject m_pNationSelectPanel;
    public GameObject m_pOccupationCitizenListPanel;
    public GameObject m_pRoomPanel;
    public GameObject m_pRooms;
    /// <summary>
    /// The citizen that taps, list choices and panels act on; the web requests and panels opened
    /// afterwards read it.
    /// </summary>
    public CharacterManager.CharacterOwn m_pSelectCharacter;
    public List<CharacterManager.CharacterOwn> m_pSelectCharacterList = new List<CharacterManager.CharacterOwn>();
    /// <summary>
    /// The floor and slot picked by TapRoom and TapSlot, read by slot entry and exit and by floor
    /// unlocking.
    /// </summary>
    public LobbyScene_Room m_pSelectRoom;
    public LobbyScene_RoomSlot m_pSelectSlot;

    // Panels and prefabs of this scene that no other file names
    public GameObject m_pSettingPanel;
    public GameObject m_pLanguagePanel;
    public GameObject m_pStoragePanel;
    public GameObject m_pTotalRankPanel;
    public GameObject m_pItemRecipeGetPanel;
    public GameObject m_pItemRecipeListPanel;
    public GameObject m_pRewardResultPanel;
    public GameObject m_pProductItemResultPanel;
    public GameObject m_pUnLockRoomPanel;
    public GameObject m_pMappingRegistPanel;
    public GameObject m_pMappingLoginPanel;
    public GameObject m_pPromoCodeInputPanel;
    public GameObject m_pCreditsPanel;
    public GameObject m_pDailyRewardPanel;
    public GameObject m_pGuideListPanel;
    public GameObject m_pOccupationPanel;
    public GameObject m_pAutoExploreListPanel;
    public GameObject m_pDecomposeItemListPanel;
    public GameObject m_pGuideFocus;
    public UI_BanishOkCancel m_pBanishOkCancel;
    public GameObject m_pRoomRes;
    public GameObject m_pMarketPanelRes;
    public GameObject m_pLobbyRandomAdBoxRes;
    public GameObject m_pUnlockFloorItemContentRes;
    public GameObject m_pUnlockFloorJobContentRes;

    /// <summary>
    /// Turned on only after Start has made the first units, so they are placed directly while later
    /// units walk in.
    /// </summary>
    bool m_isLobbyReady = false;
    /// <summary>
    /// Set from outside while the camera is scrolled for the player.
    /// </summary>
    bool m_isRoomScrollLock = false;
    /// <summary>
    /// Remembers whether the daily reward came from the settings, so closing it returns there.
    /// </summary>
    bool m_isDailyRewardFromOption = false;
    /// <summary>
    /// The server-time second at which production gold can be collected, set by CreateTimeCheck.
    /// </summary>
    int m_iCreateEndTime = 0;
    /// <summary>
    /// The guide marker's current target and its original parent, which GuideFocusOff restores.
    /// </summary>
    Transform m_pGuideFocusTarget = null;
    Transform m_pGuideFocusParent = null;
    Tween m_pGuideFocusTween = null;

    // The back key, as the login scene takes it: the SDK's meta value decides between quitting and the EXIT dialog.
    void Update()
    {
        // The back key is ignored while a server request is running or while a feedback dialog is
        // open.
        if (Input.GetKeyDown(KeyCode.Escape) && !WebServer.Instance.GetIsRequesting()
            && !m_pFeedBackPanel.m_pOkCancelPanel.activeSelf && !m_pFeedBackPanel.m_pOkPanel.activeSelf)
        {
            PhoneManager.Instance.GetMetaBooleanValue();
        }
    }

    void Start()
    {
        SceneTransManager pTrans = SceneTransManager.GetInst();

        // The camera starts on the top floor for the player's own view.
        if (pTrans.GetViewPoint() == SceneTransManager.ViewPoint.ePlayerView && Camera.main != null)
        {
            Vector3 camPos = Camera.main.transform.position;
            camPos.y = 0f;
            Camera.main.transform.position = camPos;
        }

        // Unlocked floors, then the first locked one, which the player can unlock next.
        List<RoomManager.RoomFloorData> floorList = GetFloorList();
        // Example: floors [open, open, locked, locked] build three rooms, because the loop stops
        // right after the first locked floor.
        for (int i = 0; i < floorList.Count; i++)
        {
            MakeRoom(floorList[i]);
            if (floorList[i].m_isLock)
            {
                break;
            }
        }

        // Falls back to the player's own list when the scene change kept none.
        List<CharacterManager.CharacterOwn> characterList = pTrans.GetCharacterList() ?? PlayerManager.GetInst().m_lCharacterList;
        for (int i = 0; i < characterList.Count; i++)
        {
            // Characters on auto-exploration are away, so they get no unit.
            if (IsAutoExploring(characterList[i].m_iId))
            {
                continue;
            }
            MakeCharacterUnit(characterList[i]);
        }
        // Set after the units exist, so SetStartState placed them instead of walking them in.
        m_isLobbyReady = true;

        SetGoodsUI();
        SetCitizenCount();
        StorageCountUpdate();
        SetActiveCollectionEventButton(!CollectionEventManager.Instance.isEndAllEvent());
        SetActiveCollectionRewardButton(CollectionRewardManager.Instance.list_ThemaData.Count != 0);
        FloorUnlockStateCheck();
        CreateTimeCheck();
        CitizenTouchAbleUpdate();

        // The first call comes after one second, then one each second.
        InvokeRepeating("SecondUpdate", 1f, 1f);

        // Purchases paid but never delivered are claimed first; the lobby steps follow their answer.
        if (InAppManager.Instance.m_lBuyProductData != null && InAppManager.Instance.m_lBuyProductData.Count != 0)
        {
            m_pLobbyWebRequest.RemainInAppProductGet();
        }
        else
        {
            LobbySceneStepCheck();
        }
    }

    // Units made once the lobby stands walk in through the door.
    public bool IsLobbyReady()
    {
        return m_isLobbyReady;
    }

    void SecondUpdate()
    {
        UpdateCreateTimeLabels();
        m_pLobbyAlarm.CompleteCreateCheck();
        m_pLobbyAlarm.CompleteCureCheck();
    }

    #region Rooms
    // The floors the scene change kept (the managers' own list when the lobby is loaded again).
    List<RoomManager.RoomFloorData> GetFloorList()
    {
        return SceneTransManager.GetInst().GetRoomFloorList() ?? RoomManager.GetInst().m_lRoomFloorData;
    }

    LobbyScene_Room MakeRoom(RoomManager.RoomFloorData floorData)
    {
        GameObject roomObj = Instantiate(m_pRoomRes);
        // Parented before Init, so the child count gives each new room its floor number: 1 for the
        // first room, 2 for the next, and so on.
        roomObj.transform.SetParent(m_pRooms.transform);
        LobbyScene_Room room = roomObj.GetComponent<LobbyScene_Room>();
        room.Init(floorData, m_pRooms.transform.childCount, this);
        return room;
    }

    public LobbyScene_Room GetRoomById(int id)
    {
        for (int i = 0; i < m_pRooms.transform.childCount; i++)
        {
            LobbyScene_Room room = m_pRooms.transform.GetChild(i).GetComponent<LobbyScene_Room>();
            // The first room whose floor data has this id, or null when no built room has it.
            if (room.m_pFloorData.m_iId == id)
            {
                return room;
            }
        }
        return null;
    }

    // Floors count from 1 at the top, in the order of the floor list.
    public LobbyScene_Room GetRoomByNowFloor(int floor)
    {
        // Example: with three rooms built, floor 4 or floor 0 gives null.
        if (floor < 1 || floor > m_pRooms.transform.childCount)
        {
            return null;
        }
        return m_pRooms.transform.GetChild(floor - 1).GetComponent<LobbyScene_Room>();
    }

    public int GetRandomOpenFloor()
    {
        List<int> floors = new List<int>();
        for (int i = 0; i < m_pRooms.transform.childCount; i++)
        {
            if (!m_pRooms.transform.GetChild(i).GetComponent<LobbyScene_Room>().m_pFloorData.m_isLock)
            {
                floors.Add(i + 1);
            }
        }
        // With no open floor the answer is 1, whether or not floor 1 is locked.
        if (floors.Count == 0)
        {
            return 1;
        }
        // The integer Range excludes its upper bound, so every open floor is equally likely.
        return floors[UnityEngine.Random.Range(0, floors.Count)];
    }

    List<LobbyScene_Room> GetOpenRoomsByType(LobbyScene_Room.RoomType type)
    {
        List<LobbyScene_Room> rooms = new List<LobbyScene_Room>();
        for (int i = 0; i < m_pRooms.transform.childCount; i++)
        {
            LobbyScene_Room room = m_pRooms.transform.GetChild(i).GetComponent<LobbyScene_Room>();
            if (!room.m_pFloorData.m_isLock && room.GetRoomType() == type)
            {
                rooms.Add(room);
            }
        }
        return rooms;
    }

    // After an unlock the floor below the new one is shown, locked, as the next to open.
    public void AddNextRoom()
    {
        List<RoomManager.RoomFloorData> floorList = GetFloorList();
        int builtCount = m_pRooms.transform.childCount;
        // Nothing more to show once every floor in the list is built.
        if (builtCount >= floorList.Count)
        {
            return;
        }
        LobbyScene_Room lastRoom = GetRoomByNowFloor(builtCount);
        // While the last built floor is still locked, no further floor is added, so only one
        // locked floor is shown at a time.
        if (lastRoom != null && lastRoom.m_pFloorData.m_isLock)
        {
            return;
        }
        // Example: five floors in the list, three built, floor 3 just unlocked; list entry 3 is
        // built as floor 4.
        MakeRoom(floorList[builtCount]);
    }

    /// <summary>
    /// Marks each locked floor whose unlock conditions are all met: item conditions against the
    /// inventory, job conditions against the citizens inside.
    /// </summary>
    public void FloorUnlockStateCheck()
    {
        for (int i = 0; i < m_pRooms.transform.childCount; i++)
        {
            LobbyScene_Room room = m_pRooms.transform.GetChild(i).GetComponent<LobbyScene_Room>();
            if (room.m_pFloorData.m_isLock)
            {
                room.SetUnlockAble(IsFloorUnlockAble(room.m_pFloorData));
            }
        }
    }

    public bool IsFloorUnlockAble(RoomManager.RoomFloorData floorData)
    {
        // A floor with no condition list can always be unlocked.
        if (floorData.m_aUnlockConditionId == null)
        {
            return true;
        }
        for (int i = 0; i < floorData.m_aUnlockConditionId.Length; i++)
        {
            RoomManager.FloorUnlockCondition condition = RoomManager.GetInst().GetFloorUnlockCondition(floorData.m_aUnlockConditionId[i]);
            int haveCount = 0;
            if (condition.m_iType == (int)RoomManager.eUnlockConditionType.Item)
            {
                for (int j = 0; j < InventoryManager.GetInst().m_lItemInventory.Count; j++)
                {
                    if (InventoryManager.GetInst().m_lItemInventory[j].m_iId == condition.m_iRefId)
                    {
                        // Only the first inventory stack of that item is counted.
                        haveCount = InventoryManager.GetInst().m_lItemInventory[j].m_iCount;
                        break;
                    }
                }
            }
            else
            {
                // Counts every grade 2 character with the job, whether working, exploring or idle.
                for (int j = 0; j < PlayerManager.GetInst().m_lCharacterList.Count; j++)
                {
                    CharacterManager.CharacterOwn character = PlayerManager.GetInst().m_lCharacterList[j];
                    if (character.m_pData.m_iGrade == 2 && character.m_pData.m_iJobId == condition.m_iRefId)
                    {
                        haveCount++;
                    }
                }
            }
            // Every condition must be met. Example: a job condition needing 2 with one matching
            // citizen fails at once.
            if (haveCount < condition.m_iRef)
            {
                return false;
            }
        }
        return true;
    }

    // What tapping a floor does: a locked floor shows its unlock conditions, an open one its panel.
    // Floors, citizens and alarms take no tap while a panel is open (its black background takes it).
    public void TapRoom(int floorId)
    {
        LobbyScene_Room room = GetRoomById(floorId);
        // Ignored while any panel's black background is up or the camera is being scrolled.
        if (room == null || m_pBlackBG.activeSelf || m_isRoomScrollLock)
        {
            return;
        }
        m_pSelectRoom = room;
        if (room.m_pFloorData.m_isLock)
        {
            OpenUnLockRoomPanel();
        }
        else
        {
            // The room type is cast straight into the panel state, so the two enums must keep
            // matching values.
            OpenRoomPanel((LobbyScene_RoomPanel.PanelState)room.GetRoomType());
        }
    }

    // What tapping a slot of the selected floor does: its worker's info, or the list to fill it.
    public void TapSlot(int slot)
    {
        if (m_pSelectRoom == null || m_pSelectRoom.GetSlot(slot) == null)
        {
            return;
        }
        m_pSelectSlot = m_pSelectRoom.GetSlot(slot);
        // The room panel is closed before the next panel opens.
        CloseRoomPanel();
        // A filled slot opens its worker's info. An empty cure slot lists mutations, and any other
        // empty slot lists free citizens.
        if (m_pSelectSlot.m_pCharacterOwn != null)
        {
            m_pSelectCharacter = m_pSelectSlot.m_pCharacterOwn;
            OpenCitizenInfoPanel(LobbyScene_CitizenInfoPanel.PanelState.DirectSelect);
        }
        else if (m_pSelectRoom.GetRoomType() == LobbyScene_Room.RoomType.Cure)
        {
            OpenMutationListPanel(LobbyScene_MutationListPanel.PanelState.SlotEntry, false);
        }
        else
        {
            OpenCitizenListPanel(LobbyScene_CitizenListPanel.PanelState.SlotEntry);
        }
    }

    // While the camera is moved for the player, the floors and citizens take no taps.
    public void SetRoomScrollLock(bool isLock)
    {
        m_isRoomScrollLock = isLock;
    }

    #endregion

    #region Citizens
    LobbyScene_CharacterUnit MakeCharacterUnit(CharacterManager.CharacterOwn character)
    {
        GameObject unitObj = Instantiate(m_pCharacterUnitRes);
        LobbyScene_CharacterUnit unit = unitObj.GetComponent<LobbyScene_CharacterUnit>();
        // Init must come before SetStartState, which needs the lobby reference that Init sets.
        unit.Init(character, this);
        unit.SetStartState();
        m_lCharacterUnitList.Add(unit);
        return unit;
    }

    public LobbyScene_CharacterUnit GetCharacterUnit(int srl)
    {
        for (int i = 0; i < m_lCharacterUnitList.Count; i++)
        {
            // A destroyed unit compares equal to null in Unity, so it is skipped.
            if (m_lCharacterUnitList[i] != null && m_lCharacterUnitList[i].m_pCharacterOwn.m_iId == srl)
            {
                return m_lCharacterUnitList[i];
            }
        }
        return null;
    }

    public bool IsAutoExploring(int srl)
    {
        List<MapManager.AutoExploreInfo> autoExploreList = MapManager.GetInst().m_lAutoExploreInfoList;
        // No auto-exploration list means no one is away.
        if (autoExploreList == null)
        {
            return false;
        }
        for (int i = 0; i < autoExploreList.Count; i++)
        {
            if (autoExploreList[i].m_iCharacterSrl == srl)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// What tapping a citizen does: the random-event gold when it carries one, what it brought
    /// back when it waits at the door, otherwise its info.
    /// </summary>
    public void TapCharacter(int srl)
    {
        LobbyScene_CharacterUnit unit = GetCharacterUnit(srl);
        // No tap reaches a unit that is missing, busy, behind a panel or under a camera scroll.
        if (unit == null || !unit.IsTouchAble() || m_pBlackBG.activeSelf || m_isRoomScrollLock)
        {
            return;
        }
        m_pSelectCharacter = unit.m_pCharacterOwn;
        if (unit.m_isRandomEvent)
        {
            m_pLobbyWebRequest.RandomEvent(srl);
        }
        else if (unit.GetUnitState() == LobbyScene_CharacterUnit.CharacterMoveState.ExploreWait)
        {
            OpenExploreFindListPanel(true, LobbyScene_ExploreReturnPanel.Type.Normal, LobbyScene_ExploreReturnPanel.PanelState.Direct);
        }
        else
        {
            OpenCitizenInfoPanel(LobbyScene_CitizenInfoPanel.PanelState.DirectSelect);
        }
    }

    public void CitizenSlotEntryMove()
    {
        // Uses the selected character, room and slot; nothing happens if the unit or slot is
        // missing.
        LobbyScene_CharacterUnit unit = GetCharacterUnit(m_pSelectCharacter.m_iId);
        if (unit != null && m_pSelectSlot != null)
        {
            unit.MoveToSlot(m_pSelectRoom, m_pSelectSlot.m_iSlot);
        }
    }

    public void CitizenSlotExitMove()
    {
        LobbyScene_CharacterUnit unit = GetCharacterUnit(m_pSelectCharacter.m_iId);
        if (unit != null)
        {
            unit.LeaveSlot();
        }
    }

    // Banished citizens walk out through the door and are gone; they leave the lists and their slots at once.
    public void CitizenExitShelterMove(List<int> srls)
    {
        for (int i = 0; i < srls.Count; i++)
        {
            LobbyScene_CharacterUnit unit = GetCharacterUnit(srls[i]);
            if (unit != null)
            {
                // Removed from the list first, so lookups no longer find the unit while it walks
                // out.
                m_lCharacterUnitList.Remove(unit);
                unit.ExitShelter();
            }
        }
        for (int i = 0; i < m_pRooms.transform.childCount; i++)
        {
            // Each floor redraws its slots, and the unlock check runs again because job counts may
            // have dropped.
            m_pRooms.transform.GetChild(i).GetComponent<LobbyScene_Room>().SetRoom();
        }
        FloorUnlockStateCheck();
    }

    // A mutation taken out of the cure room goes back outside to wait.
    public void MutationSlotDelete()
    {
        LobbyScene_CharacterUnit unit = GetCharacterUnit(m_pSelectCharacter.m_iId);
        if (unit != null)
        {
            // Removed before walking out, as for banished citizens.
            m_lCharacterUnitList.Remove(unit);
            unit.ExitShelter();
        }
    }

    // A citizen whose exploration was reported walks in from the door.
    public void ExploreReturnMove()
    {
        LobbyScene_CharacterUnit unit = GetCharacterUnit(m_pSelectCharacter.m_iId);
        if (unit != null)
        {
            // Leaving ExploreWait makes the unit tappable and sends it on a random walk.
            unit.SetUnitState(LobbyScene_CharacterUnit.CharacterMoveState.Normal);
            unit.MoveRandom();
        }
        FloorUnlockStateCheck();
        CitizenTouchAbleUpdate();
    }

    public void CitizenTouchAbleUpdate()
    {
        for (int i = 0; i < m_lCharacterUnitList.Count; i++)
        {
            if (m_lCharacterUnitList[i] != null)
            {
                m_lCharacterUnitList[i].UpdateTouchAble();
            }
        }
    }

    // Guide step 3: after the first return from exploring, point at the living floor to heal.
    public void CitizenHpCheck()
    {
        // Runs only at guide step 3 and only until the HpCure preference is set.
        if (PlayerPrefs.GetInt("HpCure", 0) != 0 || PlayerPrefs.GetInt("GuideStep", 1) != 3)
        {
            return;
        }
        List<LobbyScene_Room> liveRooms = GetOpenRoomsByType(LobbyScene_Room.RoomType.Live);
        if (liveRooms.Count != 0)
        {
            // Points at the first open living floor in floor order.
            GuideFocusOn(liveRooms[0].transform, false);
        }
    }

    public void SetCitizenCount()
    {
        m_pBasicPanel.transform.Find("CitizenCount").GetComponent<UILabel>().text = PlayerManager.GetInst().GetCitizenCount().ToString();
    }

    // One working citizen carries a random event (gold on tap) once per lobby check.
    void RandomEventCheck()
    {
        List<LobbyScene_CharacterUnit> candidates = new List<LobbyScene_CharacterUnit>();
        for (int i = 0; i < m_lCharacterUnitList.Count; i++)
        {
            LobbyScene_CharacterUnit unit = m_lCharacterUnitList[i];
            // Only grade 2 units seated in a slot can carry the event.
            if (unit != null && unit.m_pCharacterOwn.m_pData.m_iGrade == 2 && unit.GetUnitState() == LobbyScene_CharacterUnit.CharacterMoveState.SlotEntry)
            {
                candidates.Add(unit);
            }
        }
        if (candidates.Count == 0)
        {
            return;
        }
        // Picked uniformly; with four working citizens, each has a 1/4 chance.
        LobbyScene_CharacterUnit selected = candidates[UnityEngine.Random.Range(0, candidates.Count)];
        selected.m_isRandomEvent = true;
        selected.m_pRandomEventIcon.SetActive(true);
    }

    public void RandomCreateGold()
    {
        LobbyScene_CharacterUnit unit = GetCharacterUnit(m_pSelectCharacter.m_iId);
        if (unit != null)
        {
            // The number of icons comes from the random event's gold, flying from the unit's world
            // position.
            GettingGoldEffect(unit.transform.position, 0, 360, 50, 80, RoomManager.GetInst().GetGoldIconCnt(PlayerManager.GetInst().m_iRandomEventGold));
        }
        SetGoodsUI();
    }
    #endregion

    #region Gold production
    // Seconds until the gold of the production floors can be collected again.
    public int GetCreateRemainTime()
    {
        // Goes negative once the time has passed. Example: end 1000, now 940 gives 60.
        return m_iCreateEndTime - SubUtill.GetServerTime();
    }

    public bool HasCreateRoom()
    {
        return GetOpenRoomsByType(LobbyScene_Room.RoomType.Create).Count != 0;
    }

    public void CreateTimeCheck()
    {
        // The last collection time plus the PRODUCTION_TIME constant, which must parse as an
        // integer.
        m_iCreateEndTime = PlayerManager.GetInst().m_iLastCreateTime + int.Parse(GlobalManager.GetInst().GetConstValue("PRODUCTION_TIME"));
        UpdateCreateTimeLabels();
        m_pLobbyAlarm.CompleteCreateCheck();
    }

    void UpdateCreateTimeLabels()
    {
        List<LobbyScene_Room> createRooms = GetOpenRoomsByType(LobbyScene_Room.RoomType.Create);
        for (int i = 0; i < createRooms.Count; i++)
        {
            createRooms[i].UpdateCreateTime(GetCreateRemainTime());
        }
    }

    // Gold flies from every production floor to the gold counter after a collection.
    public void ShelterCreateGoldRoomCheck()
    {
        List<LobbyScene_Room> createRooms = GetOpenRoomsByType(LobbyScene_Room.RoomType.Create);
        if (createRooms.Count != 0)
        {
            // Integer division spreads the total evenly. Example: 250 gold over 3 floors gives 83
            // for each floor's icon count.
            int goldPerRoom = RoomManager.GetInst().GetTotalProductionAmount() / createRooms.Count;
            for (int i = 0; i < createRooms.Count; i++)
            {
                GettingGoldEffect(createRooms[i].transform.position, 0, 360, 50, 80, RoomManager.GetInst().GetGoldIconCnt(goldPerRoom));
            }
        }
        SoundManager.Instance.PlayShot("uw_snd_gold");
        SetGoodsUI();
    }

    /// <summary>
    /// count gold icons burst from position, each at a random angle between minAngle and maxAngle
    /// and a random distance between minDist and maxDist (UI pixels), then fly to the gold counter.
    /// </summary>
    public void GettingGoldEffect(Vector3 position, int minAngle, int maxAngle, int minDist, int maxDist, int count)
    {
        Transform goldTarget = m_pBasicPanel.transform.Find("Goods/Gold");
        for (int i = 0; i < count; i++)
        {
            GameObject icon = new GameObject("GoldEffect");
            icon.transform.SetParent(m_pBasicPanel.transform);
            icon.AddComponent<UISprite>().spriteName = "lobby_icon_gold";
            icon.transform.position = position;

            // Degrees are turned into radians for Cos and Sin.
            double angle = UnityEngine.Random.Range((float)minAngle, (float)maxAngle) * Mathf.PI / 180f;
            // Pixel distances become world units: 50 to 80 gives 0.15 to 0.24.
            float dist = UnityEngine.Random.Range((float)minDist, (float)maxDist) * GOLD_EFFECT_SCALE;
            Vector3 spreadPos = position + new Vector3((float)System.Math.Cos(angle) * dist, (float)System.Math.Sin(angle) * dist, 0f);

            Sequence seq = DOTween.Sequence();
            seq.Append(icon.transform.DOMove(spreadPos, 0.3f));
            // Icons wait in turn before flying to the counter; icon 10 waits 0.5 seconds. Each
            // landing refreshes the goods UI.
            seq.AppendInterval(0.05f * i);
            seq.Append(icon.transform.DOMove(goldTarget.position, 0.5f));
            seq.AppendCallback(delegate ()
            {
                Destroy(icon);
                SetGoodsUI();
            });
            seq.Play();
        }
    }
    #endregion

    #region Lobby steps and guide
    /// <summary>
    /// What the lobby checks once it is ready: the alarms, then (outside the tutorial) the random
    /// event, the random ad box and the guide step.
    /// </summary>
    public void LobbySceneStepCheck()
    {
        // The alarms are checked every time, even in the tutorial.
        m_pLobbyAlarm.WaitMutationCheck();
        m_pLobbyAlarm.WaitCitizenCheck();
        m_pLobbyAlarm.ExploreWaitCharacterCheck();
        m_pLobbyAlarm.CompleteCreateCheck();
        m_pLobbyAlarm.CompleteCureCheck();
        m_pLobbyAlarm.CompleteMissionCheck();
        m_pLobbyAlarm.NextMapUnlockCheck();
        m_pLobbyAlarm.AutoExploreCheck();

        if (TutorialManager.Instance.isEnable)
        {
            return;
        }

        if (PlayerManager.GetInst().m_isLobbySceneRandomEventCheck)
        {
            // The flag is cleared before the roll, so the event is rolled once until something
            // sets the flag again.
            PlayerManager.GetInst().m_isLobbySceneRandomEventCheck = false;
            RandomEventCheck();
        }

        int adBoxTime = int.Parse(GlobalManager.GetInst().GetConstValue("LOBBY_RANDOM_AD_TIME"));
        // A box appears only when none exists and the interval has passed. Example: last box at
        // 1000 with an interval of 600 allows a new one from 1600.
        if (m_pLobbyRandomAdBoxObj == null && SubUtill.GetServerTime() >= PlayerManager.GetInst().m_iLastLobbyRandomAdBoxTs + adBoxTime)
        {
            MakeLobbyRandomAdBox();
        }

        GuideStepCheck();
    }

    void GuideStepCheck()
    {
        // Guide progress is kept in PlayerPrefs, and each step stops once its own preference is
        // set.
        int guideStep = PlayerPrefs.GetInt("GuideStep", 1);
        if (guideStep == 1 && PlayerPrefs.GetInt("ExploreStart", 0) == 0)
        {
            GuideFocusOn(m_pBasicPanel.transform.Find("MapBtn"), true);
        }
        else if (guideStep == 2 && PlayerPrefs.GetInt("ExploreReturn", 0) == 0)
        {
            if (m_pLobbyAlarm.GetAlarm((int)LobbyScene_AlarmList.Type.Hospital) != null)
            {
                GuideFocusOn(m_pLobbyAlarm.GetAlarm((int)LobbyScene_AlarmList.Type.Hospital).transform, true);
            }
        }
        else if (guideStep == 3)
        {
            CitizenHpCheck();
        }
        else if (guideStep == 4 && PlayerPrefs.GetInt("MutationGet", 0) == 0)
        {
            if (m_pLobbyAlarm.GetAlarm((int)LobbyScene_AlarmList.Type.Cure) != null)
            {
                GuideFocusOn(m_pLobbyAlarm.GetAlarm((int)LobbyScene_AlarmList.Type.Cure).transform, true);
            }
        }
        else if (guideStep == 5 && PlayerPrefs.GetInt("CreateGold", 0) == 0)
        {
            // Points at the first locked floor; only one locked floor is built at a time.
            for (int i = 0; i < m_pRooms.transform.childCount; i++)
            {
                if (m_pRooms.transform.GetChild(i).GetComponent<LobbyScene_Room>().m_pFloorData.m_isLock)
                {
                    GuideFocusOn(m_pRooms.transform.GetChild(i), false);
                    break;
                }
            }
        }
    }

    // The guide marker sits on target and bobs until it is taken off that target.
    public void GuideFocusOn(Transform target, bool isUI)
    {
        if (target == null)
        {
            return;
        }
        if (m_pGuideFocusParent == null)
        {
            // The marker's first parent is kept so GuideFocusOff can put it back.
            m_pGuideFocusParent = m_pGuideFocus.transform.parent;
        }
        if (m_pGuideFocusTween != null)
        {
            // Any earlier bob is stopped before the marker moves to a new target.
            m_pGuideFocusTween.Kill();
        }
        m_pGuideFocusTarget = target;
        m_pGuideFocus.SetActive(true);
        m_pGuideFocus.transform.SetParent(target);
        // UI targets use 60 pixels and world targets 1.5 units. The bob runs between that height
        // and 1.3 times it, for example 60 to 78.
        float height = isUI ? 60f : 1.5f;
        m_pGuideFocus.transform.localPosition = new Vector3(0f, height, 0f);
        m_pGuideFocusTween = m_pGuideFocus.transform.DOLocalMoveY(height * 1.3f, 0.5f);
        // A loop count of -1 repeats forever.
        m_pGuideFocusTween.SetLoops(-1);
    }

    public void GuideFocusOff(Transform target)
    {
        // Only the current target can take the marker off.
        if (m_pGuideFocusTarget == null || m_pGuideFocusTarget != target)
        {
            return;
        }
        if (m_pGuideFocusTween != null)
        {
            m_pGuideFocusTween.Kill();
            m_pGuideFocusTween = null;
        }
        m_pGuideFocus.transform.SetParent(m_pGuideFocusParent);
        m_pGuideFocus.SetActive(false);
        m_pGuideFocusTarget = null;
    }

    public void MakeLobbyRandomAdBox()
    {
        if (m_pLobbyRandomAdBoxObj != null)
        {
            // A new box replaces the old one.
            Destroy(m_pLobbyRandomAdBoxObj);
        }
        LobbyScene_Room room = GetRoomByNowFloor(GetRandomOpenFloor());
        m_pLobbyRandomAdBoxObj = Instantiate(m_pLobbyRandomAdBoxRes);
        m_pLobbyRandomAdBoxObj.transform.SetParent(room.transform);
        // A random x within ±2.8 on the floor's walk line, with the same height-to-depth rule as
        // the citizens.
        m_pLobbyRandomAdBoxObj.transform.localPosition = new Vector3(UnityEngine.Random.Range(-2.8f, 2.8f), room.GetWalkYPos(), -3f + room.GetWalkYPos());
    }

    // Tapping the ad box offers its reward for watching an ad.
    public void LobbyRandomAdBoxBtn()
    {
        if (m_pLobbyRandomAdBoxObj != null)
        {
            m_pBoxRewardInfoPanel.GetComponent<LobbyScene_BoxRewardInfoPanel>().OpenPanel(1);
        }
    }

    // Tapping an alarm opens what it counts.
    public void TapAlarm(LobbyScene_AlarmList.Type type)
    {
        // Ignored when the alarm is not shown or a panel is open.
        if (m_pLobbyAlarm.GetAlarm((int)type) == null || m_pBlackBG.activeSelf)
        {
            return;
        }
        switch (type)
        {
            case LobbyScene_AlarmList.Type.Cure:
                OpenMutationListPanel(LobbyScene_MutationListPanel.PanelState.InComeWait, false);
                break;
            case LobbyScene_AlarmList.Type.Hospital:
                OpenCitizenListPanel(LobbyScene_CitizenListPanel.PanelState.ExploreWait);
                break;
            case LobbyScene_AlarmList.Type.Citizen:
                OpenCitizenListPanel(LobbyScene_CitizenListPanel.PanelState.Wait);
                break;
            case LobbyScene_AlarmList.Type.Create:
                m_pLobbyWebRequest.CreateGold();
                break;
            case LobbyScene_AlarmList.Type.CureComplete:
                List<LobbyScene_Room> cureRooms = GetOpenRoomsByType(LobbyScene_Room.RoomType.Cure);
                if (cureRooms.Count != 0)
                {
                    // The first open cure floor in floor order is chosen.
                    m_pSelectRoom = cureRooms[0];
                    OpenRoomPanel(LobbyScene_RoomPanel.PanelState.Cure);
                }
                break;
            case LobbyScene_AlarmList.Type.Mission:
                OpenMissionPanel(false);
                break;
            case LobbyScene_AlarmList.Type.MapUnlock:
                OpenMapSelectPanel();
                break;
            case LobbyScene_AlarmList.Type.AutoExplore:
                OpenAutoExploreListPanel();
                break;
        }
    }
    #endregion

    #region Goods and storage
    public void SetGoodsUI()
    {
        Transform goods = m_pBasicPanel.transform.Find("Goods");
        goods.Find("Gold").GetComponent<UILabel>().text = PlayerManager.GetInst().GetGold().ToString();
        goods.Find("Ruby").GetComponent<UILabel>().text = PlayerManager.GetInst().GetRuby().ToString();
        goods.Find("Fuel").GetComponent<UILabel>().text = PlayerManager.GetInst().GetFuel().ToString();
        goods.Find("BanishPoint").GetComponent<UILabel>().text = PlayerManager.GetInst().GetBanishPoint().ToString();
    }

    public void StorageNewUpdate(bool isNew)
    {
        m_pBasicPanel.transform.Find("StorageBtn/New").gameObject.SetActive(isNew);
    }

    // The mail count, marked new while it differs from the count last seen in the mail list.
    public void StorageCountUpdate()
    {
        m_pBasicPanel.transform.Find("StorageBtn/Count").GetComponent<UILabel>().text = StorageManager.GetInst().m_iNowStorageCount.ToString();
        // The new mark shows while the current count differs from the old one.
        StorageNewUpdate(StorageManager.GetInst().m_iNowStorageCount != StorageManager.GetInst().m_iOldStorageCount);
    }

    public void OpenStorageListPanel()
    {
        m_pBlackBG.SetActive(true);
        m_pStoragePanel.GetComponent<LobbyScene_StoragePanel>().OpenPanel();
    }

    // Hides the mail list without sending pending deletions (the panel's own close sends them).
    public void CloseStorageListPanel()
    {
        m_pBlackBG.SetActive(false);
        m_pStoragePanel.SetActive(false);
    }
    #endregion

    #region Collection events
    public void SetActiveCollectionEventButton(bool isActive)
    {
        m_pBasicPanel.transform.Find("CollectionEventBtn").gameObject.SetActive(isActive);
    }

    public void SetActiveCollectionRewardButton(bool isActive)
    {
        m_pBasicPanel.transform.Find("CollectionRewardBtn").gameObject.SetActive(isActive);
    }

    public void CollectionEventBtn()
    {
        collectionEventPanel.Show();
    }

    public void CollectionRewardBtn()
    {
        collectionRewardPanel.Show();
    }
    #endregion

    #region Dialogs
    public void OpenOkPanel(string str, UI_Ok.State state)
    {
        m_pFeedBackPanel.OpenOkPanel(str, state);
    }

    public void OpenOkCancelPanel(string str, UI_OkCancel.State state)
    {
        m_pFeedBackPanel.OpenOkCancelPanel(str, state, false, null);
    }

    public void OpenOkCancelPanel(string str, UI_OkCancel.State state, bool isImg)
    {
        m_pFeedBackPanel.OpenOkCancelPanel(str, state, isImg, null);
    }

    public void OpenOkCancelPanel(string str, UI_OkCancel.State state, bool isImg, JsonObjectCollection data)
    {
        m_pFeedBackPanel.OpenOkCancelPanel(str, state, isImg, data);
    }

    public void OpenLoadingPanel(string str)
    {
        m_pFeedBackPanel.OpenLoadingPanel(str);
    }

    public void CloseLoadingPanel()
    {
        m_pFeedBackPanel.CloseLoadingPanel();
    }

    // Opens the banish confirmation; data carries isListKick for single kicks.
    public void OpenBanishOkCancel(string str1, string str2, UI_BanishOkCancel.State state, bool isListKick)
    {
        JsonObjectCollection data = new JsonObjectCollection();
        // bool.ToString gives "True" or "False".
        data.Add(new JsonStringValue("isListKick", isListKick.ToString()));
        // Uses the feedback panel's own black back, not m_pBlackBG.
        m_pFeedBackPanel.m_pBlackBack.SetActive(true);
        m_pBanishOkCancel.Show(str1, str2, state, data);
    }

    // A panel that pops in: shown with the black background, grown from 80% to full size.
    public void OpenPanelAnimation(GameObject panel)
    {
        m_pBlackBG.SetActive(true);
        panel.SetActive(true);
        float scale = 0.8f;
        panel.transform.localScale = new Vector3(scale, scale, 1f);
        // Tweens the captured local from 0.8 to 1 linearly over 0.2 seconds, rescaling the panel
        // on each set.
        DOTween.To(() => scale, x =>
        {
            scale = x;
            panel.transform.localScale = new Vector3(scale, scale, 1f);
        }, 1f, 0.2f).SetEase(Ease.Linear);
    }
    #endregion

    #region Panels of other classes
    public void OpenItemListPanel(bool isFirst, LobbyScene_InventoryPanel.Type type, LobbyScene_InventoryPanel.PanelState state)
    {
        SetGoodsUI();
        m_pBlackBG.SetActive(true);
        m_pItemListPanel.GetComponent<LobbyScene_InventoryPanel>().OpenPanel(isFirst, type, state);
    }

    public void OpenSettingPanel()
    {
        m_pBlackBG.SetActive(true);
        m_pSettingPanel.GetComponent<LobbyScene_SettingPanel>().OpenPanel();
    }

    public void OpenLanguagePanel()
    {
        m_pBlackBG.SetActive(true);
        m_pLanguagePanel.GetComponent<LobbyScene_LanguagePanel>().OpenPanel();
    }

    public void OpenTotalRankPanel(string leaderBoardId)
    {
        m_pBlackBG.SetActive(true);
        m_pTotalRankPanel.GetComponent<LobbyScene_TotalRankPanel>().OpenPanel(leaderBoardId);
    }

    public void OpenItemRecipeGetPanel()
    {
        m_pBlackBG.SetActive(true);
        m_pItemRecipeGetPanel.GetComponent<LobbyScene_ItemRecipeGetPanel>().OpenPanel();
    }

    public void OpenCitizenInfoPanel(LobbyScene_CitizenInfoPanel.PanelState state)
    {
        m_pBlackBG.SetActive(true);
        m_pCitizenInfoPanel.GetComponent<LobbyScene_CitizenInfoPanel>().OpenPanel(state);
    }

    public void CloseCitizenInfoPanel()
    {
        // Closes through the panel's own class, which also turns off the black background.
        m_pCitizenInfoPanel.GetComponent<LobbyScene_CitizenInfoPanel>().ClosePanel();
    }

    public void OpenCitizenListPanel(LobbyScene_CitizenListPanel.PanelState state)
    {
        m_pBlackBG.SetActive(true);
        m_pCitizenListPanel.GetComponent<LobbyScene_CitizenListPanel>().OpenPanel(state);
    }

    public void CloseCitizenListPanel()
    {
        m_pCitizenListPanel.GetComponent<LobbyScene_CitizenListPanel>().ClosePanel();
    }

    public void OpenMutationListPanel(LobbyScene_MutationListPanel.PanelState state, bool isRefresh)
    {
        m_pBlackBG.SetActive(true);
        m_pMutationListPanel.GetComponent<LobbyScene_MutationListPanel>().OpenPanel(state, isRefresh);
    }

    public void CloseMutationListPanel()
    {
        m_pMutationListPanel.GetComponent<LobbyScene_MutationListPanel>().ClosePanel();
    }

    public void OpenRoomPanel(LobbyScene_RoomPanel.PanelState state)
    {
        m_pBlackBG.SetActive(true);
        m_pRoomPanel.GetComponent<LobbyScene_RoomPanel>().OpenPanel(state);
    }

    public void CloseRoomPanel()
    {
        m_pRoomPanel.GetComponent<LobbyScene_RoomPanel>().ClosePanel();
    }

    public void OpenBanishPointPanel(LobbyScene_BanishPointPanel.PanelState state)
    {
        m_pBlackBG.SetActive(true);
        m_pBanishPointPanel.GetComponent<LobbyScene_BanishPointPanel>().OpenPanel(state);
    }

    public void OpenAutoExplorePanel(LobbyScene_AutoExploreInfoPanel.PanelState state, int themaId)
    {
        // The theme is stored before the panel opens.
        autoExploreResurrectionThema = themaId;
        m_pBlackBG.SetActive(true);
        m_pAutoExplorePanel.GetComponent<LobbyScene_AutoExploreInfoPanel>().OpenPanel(state, themaId);
    }

    public void OpenEquipItemListPanel(LobbyScene_EquipItemPanel.PanelState state)
    {
        m_pBlackBG.SetActive(true);
        m_pEquipItemListPanel.GetComponent<LobbyScene_EquipItemPanel>().OpenPanel(state);
    }

    public void CloseEquipItemListPanel()
    {
        m_pEquipItemListPanel.GetComponent<LobbyScene_EquipItemPanel>().ClosePanel();
    }

    public void OpenExploreFindListPanel(bool isFirst, LobbyScene_ExploreReturnPanel.Type type, LobbyScene_ExploreReturnPanel.PanelState state)
    {
        SetGoodsUI();
        m_pBlackBG.SetActive(true);
        m_pExploreReturnPanel.GetComponent<LobbyScene_ExploreReturnPanel>().OpenPanel(isFirst, type, state);
    }

    public void CloseExploreFindListPanel()
    {
        m_pExploreReturnPanel.GetComponent<LobbyScene_ExploreReturnPanel>().OnlyClosePanel();
    }

    public void OpenGuideListPanel(LobbyScene_GuideListPanel.PanelState state)
    {
        m_pBlackBG.SetActive(true);
        m_pGuideListPanel.GetComponent<LobbyScene_GuideListPanel>().OpenPanel(state);
    }

    public void OpenMissionPanel(bool isRefresh)
    {
        m_pBlackBG.SetActive(true);
        m_pMissionPanel.GetComponent<LobbyScene_MissionPanel>().OpenPanel(isRefresh);
    }

    public void CloseMissionPanel()
    {
        m_pMissionPanel.GetComponent<LobbyScene_MissionPanel>().ClosePanel();
    }

    public void OpenNationSelectPanel()
    {
        m_pBlackBG.SetActive(true);
        m_pNationSelectPanel.GetComponent<LobbyScene_FlagSelectPanel>().OpenPanel();
    }

    public void OpenOccuatpionCitizenListPanel(LobbyScene_OccuaptionCitizenPanel.PanelState state)
    {
        m_pBlackBG.SetActive(true);
        m_pOccupationCitizenListPanel.GetComponent<LobbyScene_OccuaptionCitizenPanel>().OpenPanel(state);
    }

    public void OpenRewardResultPanel(LobbyScene_RewardResultPanel.PanelState state, LobbyScene_RewardResultPanel.BoxType boxType)
    {
        m_pBlackBG.SetActive(true);
        SetGoodsUI();
        m_pRewardResultPanel.GetComponent<LobbyScene_RewardResultPanel>().OpenPanel(state, boxType);
    }
    #endregion

    #region Panels without a class of their own
    void ShowPanel(GameObject panel)
    {
        // Show and Hide pair the panel with the black background; hiding always turns it off.
        m_pBlackBG.SetActive(true);
        panel.SetActive(true);
    }

    void HidePanel(GameObject panel)
    {
        m_pBlackBG.SetActive(false);
        panel.SetActive(false);
    }

    // Unlock conditions of the selected locked floor, one row each, and whether all are met.
    public void OpenUnLockRoomPanel()
    {
        ShowPanel(m_pUnLockRoomPanel);
        RoomManager.RoomFloorData floorData = m_pSelectRoom.m_pFloorData;
        UIGrid grid = m_pUnLockRoomPanel.transform.Find("Grid").GetComponent<UIGrid>();
        for (int i = grid.transform.childCount - 1; i >= 0; i--)
        {
            // Rows are removed immediately, so the child count and Reposition see only the new
            // rows.
            DestroyImmediate(grid.transform.GetChild(i).gameObject);
        }
        if (floorData.m_aUnlockConditionId != null)
        {
            for (int i = 0; i < floorData.m_aUnlockConditionId.Length; i++)
            {
                RoomManager.FloorUnlockCondition condition = RoomManager.GetInst().GetFloorUnlockCondition(floorData.m_aUnlockConditionId[i]);
                if (condition.m_iType == (int)RoomManager.eUnlockConditionType.Item)
                {
                    GameObject row = NGUITools.AddChild(grid.gameObject, m_pUnlockFloorItemContentRes);
                    // Each item row gets the item id, the count needed and the map where the item
                    // appears.
                    row.GetComponent<LobbyScene_UnlockFloorItemContent>().Init(condition.m_iRefId, condition.m_iRef, PublicFunction.FindAppearMap(condition.m_iRefId));
                }
                else
                {
                    GameObject row = NGUITools.AddChild(grid.gameObject, m_pUnlockFloorJobContentRes);
                    row.GetComponent<LobbyScene_UnlockFloorJobContent>().Init(condition);
                }
            }
        }
        grid.Reposition();
        m_pUnLockRoomPanel.transform.Find("Title").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("ROOM_NAME_" + floorData.m_iShelterRoomId);
        // The Able mark repeats the same check that UnLockRoomBtn makes.
        m_pUnLockRoomPanel.transform.Find("UnlockBtn/Able").gameObject.SetActive(IsFloorUnlockAble(floorData));
    }

    public void UnLockRoomBtn()
    {
        // Checked again locally before asking the server; if it fails, the lack message is shown.
        if (IsFloorUnlockAble(m_pSelectRoom.m_pFloorData))
        {
            m_pLobbyWebRequest.UnlockFloor(m_pSelectRoom.m_pFloorData.m_iId);
        }
        else
        {
            OpenOkPanel(LanguageManager.GetInst().GetText("UNLOCK_ROOM_CONDITION_LACK"), UI_Ok.State.Normal);
        }
    }

    // Where the unlock items of the selected floor are found.
    public void UnLockRoomFindItemBtn()
    {
        itemExplainPanel.OpenRoomItemExplain(m_pSelectRoom.m_pFloorData);
    }

    // Where the items a recipe needs are found (a recipe's find button).
    public void RecipeFindItemBtn(int recipeId)
    {
        itemExplainPanel.OpenCreftItemExplain(ItemManager.GetInst().GetItemRecipeData(recipeId));
    }

    public void CloseUnLockRoomPanel()
    {
        HidePanel(m_pUnLockRoomPanel);
    }

    // The recipes the player knows, one line each, to choose what the selected worker makes.
    public void OpenItemRecipeListPanel()
    {
        ShowPanel(m_pItemRecipeListPanel);
        System.Text.StringBuilder list = new System.Text.StringBuilder();
        List<ItemManager.ItemRecipeData> recipes = ItemManager.GetInst().m_lHaveItemRecipeDataList;
        for (int i = 0; i < recipes.Count; i++)
        {
            if (i != 0)
            {
                list.AppendLine();
            }
            // One line per known recipe: its id, then the product's name, for example "12 : "
            // followed by the text of ITEM_301.
            list.Append(recipes[i].m_iId + " : " + LanguageManager.GetInst().GetText("ITEM_" + recipes[i].m_iProductItemId));
        }
        m_pItemRecipeListPanel.transform.Find("List").GetComponent<UILabel>().text = list.ToString();
    }

    // Back to the factory floor once a recipe is chosen.
    public void CloseItemRecipeListPanel()
    {
        HidePanel(m_pItemRecipeListPanel);
        // Returns to the factory panel only when the selected floor is a Product floor.
        if (m_pSelectRoom != null && m_pSelectRoom.GetRoomType() == LobbyScene_Room.RoomType.Product)
        {
            OpenRoomPanel(LobbyScene_RoomPanel.PanelState.Product);
        }
    }

    public void OpenProductItemResultPanel(int itemId)
    {
        ShowPanel(m_pProductItemResultPanel);
        Transform itemImg = m_pProductItemResultPanel.transform.Find("ItemImg");
        // Shows one of the made item, using the item, inventory and lobby atlases.
        PublicFunction.IconSetting((int)RewardManager.Type.Item, itemId, 1, itemImg.GetComponent<UISprite>(), itemImg.Find("Img").GetComponent<UISprite>(), itemImg.Find("Count").GetComponent<UILabel>(), m_pItemAtlas, m_pInvenAtlas, m_pLobbyAtlas);
        m_pProductItemResultPanel.transform.Find("Name").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("ITEM_" + itemId);
        SoundManager.Instance.PlayShot("uw_snd_product");
    }

    public void CloseProductItemResultPanel()
    {
        HidePanel(m_pProductItemResultPanel);
    }

    // Maps in their order, each marked locked or cleared, and the one chosen for exploring.
    public void OpenMapSelectPanel()
    {
        ShowPanel(m_pMapSelectPanel);
        System.Text.StringBuilder list = new System.Text.StringBuilder();
        List<MapManager.MapData> mapList = MapManager.GetInst().m_lMapDataList;
        for (int i = 0; i < mapList.Count; i++)
        {
            if (i != 0)
            {
                list.AppendLine();
            }
            list.Append(LanguageManager.GetInst().GetText("MAP_" + mapList[i].m_iId));
            // A locked map shows LOCK; otherwise a cleared map shows CLEAR.
            if (mapList[i].m_isLock)
            {
                list.Append(" [" + LanguageManager.GetInst().GetText("LOCK") + "]");
            }
            else if (mapList[i].m_isClear)
            {
                list.Append(" [" + LanguageManager.GetInst().GetText("CLEAR") + "]");
            }
        }
        m_pMapSelectPanel.transform.Find("MapList").GetComponent<UILabel>().text = list.ToString();
        m_pMapSelectPanel.transform.Find("SelectMap").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("MAP_" + MapManager.GetInst().GetNowSelectMap().m_iId);
    }

    // Choosing a map keeps it for the next exploration; a locked one asks to be unlocked.
    public void SelectMap(int mapId)
    {
        MapManager.MapData mapData = MapManager.GetInst().GetMapData(mapId);
        if (mapData == null)
        {
            return;
        }
        if (mapData.m_isLock)
        {
            // Choosing a locked map asks to unlock it instead of selecting it.
            m_pLobbyWebRequest.UnlockMap(mapId);
            return;
        }
        MapManager.GetInst().SetNowSelectMap(mapId);
        // Rebuilt so the newly chosen map shows.
        OpenMapSelectPanel();
    }

    public void CloseMapSelectPanel()
    {
        HidePanel(m_pMapSelectPanel);
    }

    public void OpenAutoExploreListPanel()
    {
        ShowPanel(m_pAutoExploreListPanel);
        System.Text.StringBuilder list = new System.Text.StringBuilder();
        List<MapManager.AutoExploreInfo> autoExploreList = MapManager.GetInst().m_lAutoExploreInfoList;
        for (int i = 0; i < autoExploreList.Count; i++)
        {
            if (i != 0)
            {
                list.AppendLine();
            }
            CharacterManager.CharacterOwn character = PlayerManager.GetInst().GetCharacter(autoExploreList[i].m_iCharacterSrl);
            // Falls back to the serial number when the character is not in the player's list.
            list.Append((character != null ? character.m_pData.m_strName : autoExploreList[i].m_iCharacterSrl.ToString()) + " : " + LanguageManager.GetInst().GetText("MAP_THEMA_NAME_" + autoExploreList[i].m_iThemaId));
        }
        m_pAutoExploreListPanel.transform.Find("List").GetComponent<UILabel>().text = list.ToString();
        m_pAutoExploreListPanel.transform.Find("Empty").gameObject.SetActive(autoExploreList.Count == 0);
    }

    // Choosing a theme of the list checks its explorers with the server, then shows them.
    public void SelectAutoExploreThema(int themaId)
    {
        List<MapManager.AutoExploreInfo> infos = new List<MapManager.AutoExploreInfo>();
        for (int i = 0; i < MapManager.GetInst().m_lAutoExploreInfoList.Count; i++)
        {
            if (MapManager.GetInst().m_lAutoExploreInfoList[i].m_iThemaId == themaId)
            {
                infos.Add(MapManager.GetInst().m_lAutoExploreInfoList[i]);
            }
        }
        if (infos.Count != 0)
        {
            // Only themes with at least one explorer send the update, with kind 2.
            m_pLobbyWebRequest.AutoExploreUpdate(infos, 2);
        }
    }

    // Choosing a citizen from the list of auto-explorations, to send it on one.
    public void SelectAutoExploreCitizen(int srl)
    {
        m_pSelectCharacter = PlayerManager.GetInst().GetCharacter(srl);
        CloseAutoExploreListPanel();
        OpenCitizenInfoPanel(LobbyScene_CitizenInfoPanel.PanelState.AutoExpore);
    }

    public void CloseAutoExploreListPanel()
    {
        HidePanel(m_pAutoExploreListPanel);
    }

    public void OpenOccupationPanel()
    {
        ShowPanel(m_pOccupationPanel);
        m_pOccupationPanel.transform.Find("Fuel").GetComponent<UILabel>().text = PlayerManager.GetInst().GetFuel().ToString();
        m_pOccupationPanel.transform.Find("Ap").GetComponent<UILabel>().text = PlayerManager.GetInst().GetTotalAp().ToString();
    }

    // The raid group, coming back here when closed.
    public void OccupationCitizenBtn()
    {
        // The occupation panel is hidden but the black background stays for the citizen list.
        m_pOccupationPanel.SetActive(false);
        OpenOccuatpionCitizenListPanel(LobbyScene_OccuaptionCitizenPanel.PanelState.Raid);
    }

    public void OccupationStartBtn(int areaId)
    {
        m_pLobbyWebRequest.InvasionStart(areaId);
    }

    public void CloseOccupationPanel()
    {
        HidePanel(m_pOccupationPanel);
    }

    // The items that can be broken down, one row each.
    public void OpenDecomposeItemList(bool isRefresh, bool isTopUp)
    {
        ShowPanel(m_pDecomposeItemListPanel);
        UITable table = m_pDecomposeItemListPanel.transform.Find("Scroll View/Table").GetComponent<UITable>();
        for (int i = table.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(table.transform.GetChild(i).gameObject);
        }
        // Rows use the inventory panel's row prefab.
        GameObject rowRes = m_pItemListPanel.GetComponent<LobbyScene_InventoryPanel>().m_pItemListContent;
        for (int i = 0; i < InventoryManager.GetInst().m_lItemInventory.Count; i++)
        {
            ItemManager.Item item = InventoryManager.GetInst().m_lItemInventory[i];
            // Material items are left out of the list.
            if (ItemManager.GetInst().GetItemData(item.m_iId).m_iType == (int)ItemManager.Type.MaterialItem)
            {
                continue;
            }
            GameObject row = NGUITools.AddChild(table.gameObject, rowRes);
            row.GetComponent<LobbyScene_ItemListContent>().Init(item, LobbyScene_ItemListContent.State.Decompose, 0);
        }
        table.Reposition();
        // Scrolls back to the top on a first open or when asked; a plain refresh keeps the scroll
        // position.
        if (isTopUp || !isRefresh)
        {
            table.transform.parent.GetComponent<UIScrollView>().SetDragAmount(0f, 0f, false);
        }
    }

    public void CloseDecomposeItemList()
    {
        HidePanel(m_pDecomposeItemListPanel);
    }

    public void OpenMarketPanel()
    {
        if (m_pMarketPanel == null)
        {
            // The market is made on first open and placed beside the black background; closing
            // destroys it, so each open builds it fresh.
            m_pMarketPanel = Instantiate(m_pMarketPanelRes);
            m_pMarketPanel.transform.SetParent(m_pBlackBG.transform.parent);
        }
        m_pBlackBG.SetActive(true);
        m_pMarketPanel.transform.Find("Gold").GetComponent<UILabel>().text = PlayerManager.GetInst().GetGold().ToString();
        m_pMarketPanel.transform.Find("Ruby").GetComponent<UILabel>().text = PlayerManager.GetInst().GetRuby().ToString();
    }

    // Paid sales go through the store SDK, the others straight to the server.
    public void MarketBuyBtn(int marketId)
    {
        MarketManager.MarketSaleData saleData = MarketManager.GetInst().GetMarketSaleData(marketId);
        if (saleData == null)
        {
            return;
        }
        // A sale with an in-app name is paid through the phone store.
        if (!string.IsNullOrEmpty(saleData.m_strInAppName))
        {
            PhoneManager.Instance.BuyMarketItem(saleData);
        }
        else
        {
            m_pLobbyWebRequest.MarketBuy(marketId);
        }
    }

    public void CloseMarketPanel()
    {
        if (m_pMarketPanel != null)
        {
            Destroy(m_pMarketPanel);
            m_pMarketPanel = null;
        }
        m_pBlackBG.SetActive(false);
    }

    public void OpenMappingRegistPanel()
    {
        ShowPanel(m_pMappingRegistPanel);
        m_pMappingRegistPanel.transform.Find("IdInput").GetComponent<UIInput>().value = string.Empty;
        m_pMappingRegistPanel.transform.Find("PwInput").GetComponent<UIInput>().value = string.Empty;
    }

    public void MappingRegistOkBtn()
    {
        string id = m_pMappingRegistPanel.transform.Find("IdInput").GetComponent<UIInput>().value;
        string pw = m_pMappingRegistPanel.transform.Find("PwInput").GetComponent<UIInput>().value;
        // The id is checked before the password, and only the first failure is shown.
        if (!SubUtill.MappingIdCheck(id))
        {
            OpenOkPanel(LanguageManager.GetInst().GetText("MAPPING_ID_ERROR"), UI_Ok.State.Normal);
        }
        else if (!SubUtill.MappingPasswordCheck(pw))
        {
            OpenOkPanel(LanguageManager.GetInst().GetText("MAPPING_PW_ERROR"), UI_Ok.State.Normal);
        }
        else
        {
            m_pLobbyWebRequest.MappingRegist(id, pw);
        }
    }

    public void CloseMappingRegistPanel()
    {
        HidePanel(m_pMappingRegistPanel);
    }

    public void OpenMappingLoginPanel()
    {
        ShowPanel(m_pMappingLoginPanel);
        m_pMappingLoginPanel.transform.Find("IdInput").GetComponent<UIInput>().value = string.Empty;
        m_pMappingLoginPanel.transform.Find("PwInput").GetComponent<UIInput>().value = string.Empty;
    }

    public void MappingLoginOkBtn()
    {
        string id = m_pMappingLoginPanel.transform.Find("IdInput").GetComponent<UIInput>().value;
        string pw = m_pMappingLoginPanel.transform.Find("PwInput").GetComponent<UIInput>().value;
        m_pLobbyWebRequest.MappingGet(id, pw);
    }

    public void CloseMappingLoginPanel()
    {
        HidePanel(m_pMappingLoginPanel);
    }

    public void OpenPromoCodeInputPanel()
    {
        ShowPanel(m_pPromoCodeInputPanel);
        m_pPromoCodeInputPanel.transform.Find("Input").GetComponent<UIInput>().value = string.Empty;
    }

    public void PromoCodeOkBtn()
    {
        string code = m_pPromoCodeInputPanel.transform.Find("Input").GetComponent<UIInput>().value;
        // Empty input sends nothing; the code is trimmed before sending.
        if (!string.IsNullOrEmpty(code))
        {
            m_pLobbyWebRequest.PromoWithChemi(code.Trim());
        }
    }

    public void ClosePromoCodeInputPanel()
    {
        HidePanel(m_pPromoCodeInputPanel);
    }

    public void OpenCreditsPanel()
    {
        OpenPanelAnimation(m_pCreditsPanel);
    }

    public void CloseCreditsPanel()
    {
        HidePanel(m_pCreditsPanel);
    }

    // isOption: opened from the settings, which it returns to.
    public void OpenDailyRewardPanel(bool isOption)
    {
        m_isDailyRewardFromOption = isOption;
        ShowPanel(m_pDailyRewardPanel);
        m_pDailyRewardPanel.transform.Find("Day").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("DAILY_REWARD_TITLE", PlayerManager.GetInst().m_iLastDailyRewardDay.ToString());
        m_pDailyRewardPanel.transform.Find("Received").gameObject.SetActive(PlayerManager.GetInst().m_isGetDailyReward);
    }

    public void CloseDailyRewardPanel()
    {
        HidePanel(m_pDailyRewardPanel);
        // Returns to the settings only when it was opened from there.
        if (m_isDailyRewardFromOption)
        {
            OpenSettingPanel();
        }
    }
    #endregion
}
