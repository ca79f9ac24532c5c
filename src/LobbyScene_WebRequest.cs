using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.IO;
using ChemiJson;
using System;
using ChemiUtility;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;


public class LobbyScene_WebRequest : MonoBehaviour
{
    public LobbyScene_Controller m_pLobbyScene;

    #region 아이템 착용
    public void EquipItem(int characterSrl, int itemType, int itemId,  bool isUnEquip)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("srl", characterSrl);
        data.Add("itemType", itemType);
        data.Add("itemId", itemId);
        data.Add("isUnequip", isUnEquip);
        WebServer.Instance.StartWebRequest("character/equipItem", data, true, WebServer.RequestData.Type.Play);
    }
    public void EquipItemComplete()
    {
        for (int i = 0; i < m_pLobbyScene.m_lCharacterUnitList.Count; i++)
        {
            if (m_pLobbyScene.m_lCharacterUnitList[i].m_pCharacterOwn.m_iId == m_pLobbyScene.m_pSelectCharacter.m_iId)
            {
                CharacterManager.CharacterOwn characterOwn = m_pLobbyScene.m_lCharacterUnitList[i].m_pCharacterOwn;
                CharacterManager.GetInst().SetEquipItemCostume(m_pLobbyScene.m_lCharacterUnitList[i].m_pSkeletonAnim, characterOwn.m_pData, characterOwn.m_lEquipItem);
                break;
            }
        }
        SoundManager.Instance.PlayShot("uw_snd_change");
        m_pLobbyScene.SetGoodsUI();
        m_pLobbyScene.CloseEquipItemListPanel();
    }
    public void EquipItemFail(int failType)
    {
        string message = LanguageManager.GetInst().GetText("EQUIP_ITEM_ERROR_" + failType);
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 아이템 분해
    public void DecomposeItem(int itemId)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("id", itemId);
        WebServer.Instance.StartWebRequest("item/decompose", data, true, WebServer.RequestData.Type.Play);
    }
    public void DecomposeItemComplete()
    {
        SoundManager.Instance.PlayShot("etc-sound0032");
        m_pLobbyScene.OpenDecomposeItemList(true, true);
    }
    public void DecomposeItemFail(int failType)
    {
        string message = LanguageManager.GetInst().GetText("DECOMPOSE_ITEM_ERROR_" + failType);
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 아이템 조각화
    public void FuelItmes(Dictionary<int, int> dItems, int characterSrl = 0)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        List<object> fuelDatas = new List<object>();
        foreach (KeyValuePair<int, int> item in dItems)
        {
            List<object> fuelData = new List<object>();
            fuelData.Add(item.Key);
            fuelData.Add(item.Value);
            fuelDatas.Add(fuelData);
        }
        data.Add("items", fuelDatas);
        if (characterSrl != 0)
        {
            data.Add("characterSrl", characterSrl);
        }
        WebServer.Instance.StartWebRequest("lobby/createFuels", data, true, WebServer.RequestData.Type.Play);
    }   
    public void FuelItemsComplete()
    {
        if (m_pLobbyScene.m_pItemListPanel.activeSelf) {
            m_pLobbyScene.OpenItemListPanel(false, LobbyScene_InventoryPanel.Type.Normal, m_pLobbyScene.m_pItemListPanel.GetComponent<LobbyScene_InventoryPanel>().m_ePanelState);
        }
        else if (m_pLobbyScene.m_pExploreReturnPanel.activeSelf) {
            m_pLobbyScene.OpenExploreFindListPanel(false, LobbyScene_ExploreReturnPanel.Type.Normal, m_pLobbyScene.m_pExploreReturnPanel.GetComponent<LobbyScene_ExploreReturnPanel>().GetPanelState());
        }
    }
    public void FuelItemsFail(int failType)
    {
        string message = "lobby/createFuels" + "\n" + failType;
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 아이템 판매
    public void SellItems(Dictionary<int, int> dItems, int characterSrl = 0)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        List<object> sellDatas = new List<object>();
        foreach (KeyValuePair<int, int> item in dItems)
        {
            List<object> sellData = new List<object>();
            sellData.Add(item.Key);
            sellData.Add(item.Value);
            sellDatas.Add(sellData);
        }
        data.Add("items", sellDatas);
        if (characterSrl != 0)
        {
            data.Add("characterSrl", characterSrl);
        }
        WebServer.Instance.StartWebRequest("item/sells", data, true, WebServer.RequestData.Type.Play);
    }
    public void CharacterSellsItemComplete(List<object> items)
    {
        int getGold = 0;
        for (int i = 0; i < items.Count; i++)
        {
            List<object> itemData = (List<object>)items[i];
            int itemId = (int)itemData[0];
            int ea = (int)itemData[1];
            ItemManager.ItemData itemOriginData = ItemManager.GetInst().GetItemData(itemId);
            ItemManager.ItemGrade itemGradeData = ItemManager.GetInst().GetItemGrade(itemOriginData.m_iType, itemOriginData.m_iGrade, itemOriginData.m_iGradeLevel);
            getGold += (itemGradeData.m_iSellGold * ea);
        }
        m_pLobbyScene.GettingGoldEffect(m_pLobbyScene.m_pExploreReturnPanel.transform.Find("SellsBack/Sprite").position, 0, 360, 50, 80, RoomManager.GetInst().GetGoldIconCnt(getGold));
        m_pLobbyScene.OpenExploreFindListPanel(false, LobbyScene_ExploreReturnPanel.Type.Normal, m_pLobbyScene.m_pExploreReturnPanel.GetComponent<LobbyScene_ExploreReturnPanel>().GetPanelState());
        if (PlayerManager.GetInst().GetGold() >= int.Parse(GlobalManager.GetInst().GetConstValue("GOLD_LIMITED")) && PlayerPrefs.GetInt("GOLD_LIMITED", 0) == 0)
        {
            PlayerPrefs.SetInt("GOLD_LIMITED", 1);
            m_pLobbyScene.m_pFeedBackPanel.OpenImgOkPanel(LanguageManager.GetInst().GetText("GOLD_LIMITED2"), LanguageManager.GetInst().GetText("GOLD_LIMITED_WARNING", GlobalManager.GetInst().GetConstValue("GOLD_LIMITED")), "caution_7", UI_ImgOk.State.Normal);
        }
    }
    public void InventorySellsItemComplete(List<object> items)
    {
        int getGold = 0;
        for (int i = 0; i < items.Count; i++)
        {
            List<object> itemData = (List<object>)items[i];
            int itemId = (int)itemData[0];
            int ea = (int)itemData[1];
            ItemManager.ItemData itemOriginData = ItemManager.GetInst().GetItemData(itemId);
            ItemManager.ItemGrade itemGradeData = ItemManager.GetInst().GetItemGrade(itemOriginData.m_iType, itemOriginData.m_iGrade, itemOriginData.m_iGradeLevel);
            getGold += (itemGradeData.m_iSellGold * ea);
        }
        m_pLobbyScene.GettingGoldEffect(m_pLobbyScene.m_pItemListPanel.transform.Find("BundlesBack/Sprite").position, 0, 360, 50, 80, RoomManager.GetInst().GetGoldIconCnt(getGold));
        m_pLobbyScene.OpenItemListPanel(false, LobbyScene_InventoryPanel.Type.Normal, m_pLobbyScene.m_pItemListPanel.GetComponent<LobbyScene_InventoryPanel>().m_ePanelState);
        if (PlayerManager.GetInst().GetGold() >= int.Parse(GlobalManager.GetInst().GetConstValue("GOLD_LIMITED")) && PlayerPrefs.GetInt("GOLD_LIMITED", 0) == 0)
        {
            PlayerPrefs.SetInt("GOLD_LIMITED", 1);
            m_pLobbyScene.m_pFeedBackPanel.OpenImgOkPanel(LanguageManager.GetInst().GetText("GOLD_LIMITED2"), LanguageManager.GetInst().GetText("GOLD_LIMITED_WARNING", GlobalManager.GetInst().GetConstValue("GOLD_LIMITED")), "caution_7", UI_ImgOk.State.Normal);
        }

    }
    public void SellItemsFail(int failType)
    {
        string message = LanguageManager.GetInst().GetText("SELL_ITEM_ERROR_" + failType);
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 아이템 제작
    public void ProductItemStart(int recipeId)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("characterSrl", m_pLobbyScene.m_pSelectCharacter.m_iId);
        data.Add("itemRecipeId", recipeId);
        WebServer.Instance.StartWebRequest("shelterFloor/procFactorySetItemRecipe", data, true, WebServer.RequestData.Type.Play);
    }
    public void ProductItemStartComplete()
    {
        m_pLobbyScene.SetGoodsUI();
        m_pLobbyScene.CloseItemRecipeListPanel(); ;   
    }
    public void ProductItemStartFail(int failType)
    {
        string message = LanguageManager.GetInst().GetText("SELECT_PRODUCT_ITEM_ERROR_" + failType);
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }

    public void ProductItem(bool isAccel, int recipeId)
    {
        AnalyticsManager.GetInst().ItemProductComplete(recipeId);
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("characterSrl", m_pLobbyScene.m_pSelectCharacter.m_iId);
        data.Add("isAccel", isAccel);
        data.Add("itemRecipeId", recipeId);
        WebServer.Instance.StartWebRequest("shelterFloor/procFactoryCreateItem", data, true, WebServer.RequestData.Type.Play);
    }
    public void ProductItemComplete(int recipeId)
    {
        SocialManager.GetInst().ReportProgress("Achievement_7", 100, null);
        m_pLobbyScene.SetGoodsUI();
        m_pLobbyScene.CloseRoomPanel();
        int itemId = ItemManager.GetInst().GetItemRecipeData(recipeId).m_iProductItemId;
        m_pLobbyScene.OpenProductItemResultPanel(itemId);
    }
    public void ProductItemFail(int failType)
    {
        string message = LanguageManager.GetInst().GetText("PRODUCT_ITEM_ERROR_" + failType);
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 골드 생산
    public void CreateGold()
    {
        AnalyticsManager.GetInst().FirstCreateGold();
        Dictionary<string, object> data = new Dictionary<string, object>();

        WebServer.Instance.StartWebRequest("shelterFloor/procProduction", data, true, WebServer.RequestData.Type.Play);
    }
    public void CreateGoldComplete()
    {
        int goldCnt = RoomManager.GetInst().GetTotalProductionAmount();
        MissionManager.GetInst().IncreaseActiveMissionData(MissionManager.MissionType.ProductionGold, 0, goldCnt, 0);
        m_pLobbyScene.ShelterCreateGoldRoomCheck();
        m_pLobbyScene.m_pLobbyAlarm.CompleteCreateCheck();
        m_pLobbyScene.CreateTimeCheck();
        if (PlayerManager.GetInst().GetGold() >= int.Parse(GlobalManager.GetInst().GetConstValue("GOLD_LIMITED")) && PlayerPrefs.GetInt("GOLD_LIMITED", 0) == 0)
        {
            PlayerPrefs.SetInt("GOLD_LIMITED", 1);
            m_pLobbyScene.m_pFeedBackPanel.OpenImgOkPanel(LanguageManager.GetInst().GetText("GOLD_LIMITED2"), LanguageManager.GetInst().GetText("GOLD_LIMITED_WARNING", GlobalManager.GetInst().GetConstValue("GOLD_LIMITED")), "caution_7", UI_ImgOk.State.Normal);
        }
    }
    public void CreateGoldFail(int failType)
    {
        string message = LanguageManager.GetInst().GetText("CREATE_GOLD_ERROR_" + failType);
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 치료
    public void CureMutation(bool isAccel, bool isDirect)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("characterSrl", m_pLobbyScene.m_pSelectCharacter.m_iId);
        data.Add("isAccel", isAccel);
        data.Add("isDirect", isDirect);

        WebServer.Instance.StartWebRequest("shelterFloor/procCure", data, true, WebServer.RequestData.Type.Play);
    }
    public void CureMutationComplete(bool isDirect)
    {

        if (!isDirect)
        {
            UIReuseGrid reuseGrid = m_pLobbyScene.m_pRoomPanel.GetComponent<LobbyScene_RoomPanel>().m_pMutationReuseGrid;

            for (int i = 0; i < reuseGrid.transform.childCount; i++)
            {
                LobbyScene_MutationListContent content = reuseGrid.transform.GetChild(i).GetComponent<LobbyScene_MutationListContent>();
                if (content.GetCellData() != null && content.GetCellData().m_pCharacterOwn != null && content.GetCellData().m_pCharacterOwn.m_iId == m_pLobbyScene.m_pSelectCharacter.m_iId)
                {
                    GameObject effect = Instantiate(ResourcesManager.GetInst().GetEffectResources("CureEffect")) as GameObject;
                    effect.transform.parent = reuseGrid.transform.GetChild(i);
                    effect.transform.localPosition = reuseGrid.transform.GetChild(i).Find("CitizenImg").localPosition;
                    m_pLobbyScene.SetGoodsUI();
                    m_pLobbyScene.m_pLobbyAlarm.CompleteCureCheck();
                    content.UpdateData(content.GetCellData());
                    break;
                }
            }
        }
        else
        {
            m_pLobbyScene.SetGoodsUI();
            m_pLobbyScene.m_pLobbyAlarm.CompleteCureCheck();
        }
        for (int i = 0; i < m_pLobbyScene.m_lCharacterUnitList.Count; i++)
        {
            if (m_pLobbyScene.m_lCharacterUnitList[i].m_pCharacterOwn.m_iId == m_pLobbyScene.m_pSelectCharacter.m_iId)
            {
                m_pLobbyScene.m_lCharacterUnitList[i].UpdateState();
                break;
            }
        }
    }
    public void CureMutationFail(int failType)
    {
        string message = LanguageManager.GetInst().GetText("MUTATION_CURE_ERROR_" + failType);
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 변이체 교체
    public void ChangeMutation(bool isDirect)
    {
        AnalyticsManager.GetInst().FirstCitizenGet();
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("characterSrl", m_pLobbyScene.m_pSelectCharacter.m_iId);
        data.Add("isDirect", isDirect);


        WebServer.Instance.StartWebRequest("shelterFloor/procCureOkAndExit", data, true, WebServer.RequestData.Type.Play);
    }
    public void ChangeMutationComplete(bool isDirect)
    {
        SoundManager.Instance.PlayShot("uw_snd_rebirth");
        for (int i = 0; i < m_pLobbyScene.m_lCharacterUnitList.Count; i++)
        {
            if (m_pLobbyScene.m_lCharacterUnitList[i].m_pCharacterOwn.m_iId == m_pLobbyScene.m_pSelectCharacter.m_iId)
            {
                DestroyImmediate(m_pLobbyScene.m_lCharacterUnitList[i].gameObject);
                m_pLobbyScene.m_lCharacterUnitList.RemoveAt(i);
                break;
            }
        }
        m_pLobbyScene.m_pLobbyAlarm.CompleteCureCheck();
        m_pLobbyScene.m_pLobbyAlarm.WaitCitizenCheck();
        m_pLobbyScene.m_pSelectRoom.SetRoom();
        if (!isDirect)
        {
            m_pLobbyScene.CloseRoomPanel();
        }
        
        m_pLobbyScene.OpenCitizenInfoPanel(LobbyScene_CitizenInfoPanel.PanelState.ChangeCitizen);
    }
    public void ChangeMutationFail(int failType)
    {
        string message = LanguageManager.GetInst().GetText("MUTATION_CHANGE_CITIZEN_ERROR_" + failType);
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 근무 중인 시민 빼내기
    public void RoomSlotExit(bool isDirect, bool isAccel)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("isDirect", isDirect);
        data.Add("characterSrl", m_pLobbyScene.m_pSelectCharacter.m_iId);
        if (isAccel)
        {
            data.Add("onAccelIfEffect", null);
        }
        WebServer.Instance.StartWebRequest("shelterFloor/exit", data, true, WebServer.RequestData.Type.Play);
    }
    public void RoomSlotExitComplete(bool isDirect)
    {
        RoomManager.RoomsData roomData = RoomManager.GetInst().GetRoomData(m_pLobbyScene.m_pSelectRoom.m_pFloorData.m_iShelterRoomId);
        for (int i = 0; i < m_pLobbyScene.m_lCharacterUnitList.Count; i++)
        {
            if (m_pLobbyScene.m_lCharacterUnitList[i].m_pCharacterOwn.m_iId == m_pLobbyScene.m_pSelectCharacter.m_iId)
            {
                if (m_pLobbyScene.m_lCharacterUnitList[i].m_isRandomEvent)
                {
                    m_pLobbyScene.m_lCharacterUnitList[i].m_isRandomEvent = false;
                    m_pLobbyScene.m_lCharacterUnitList[i].m_pRandomEventIcon.SetActive(false);
                }
                m_pLobbyScene.m_lCharacterUnitList[i].UpdateState();
                break;
            }
        }
        if (roomData.m_iType == (int)LobbyScene_Room.RoomType.Live || roomData.m_iType == (int)LobbyScene_Room.RoomType.Create || roomData.m_iType == (int)LobbyScene_Room.RoomType.Gate || roomData.m_iType == (int)LobbyScene_Room.RoomType.Product)
        {
            m_pLobbyScene.CitizenSlotExitMove();
            if (roomData.m_iType == (int)LobbyScene_Room.RoomType.Live)
            {
                if (!isDirect)
                {
                    m_pLobbyScene.OpenRoomPanel(LobbyScene_RoomPanel.PanelState.Live);
                }
            }
            else if (roomData.m_iType == (int)LobbyScene_Room.RoomType.Create)
            {
                m_pLobbyScene.OpenRoomPanel(LobbyScene_RoomPanel.PanelState.Create);
            }
            else if (roomData.m_iType == (int)LobbyScene_Room.RoomType.Gate)
            {
                m_pLobbyScene.OpenRoomPanel(LobbyScene_RoomPanel.PanelState.Gate);
            }
            else if (roomData.m_iType == (int)LobbyScene_Room.RoomType.Product)
            {
                m_pLobbyScene.OpenRoomPanel(LobbyScene_RoomPanel.PanelState.Product);
            }
        }
        else if (roomData.m_iType == (int)LobbyScene_Room.RoomType.Cure)
        {
            m_pLobbyScene.MutationSlotDelete();
            m_pLobbyScene.m_pLobbyAlarm.CompleteCureCheck();
            m_pLobbyScene.OpenRoomPanel(LobbyScene_RoomPanel.PanelState.Cure);
        }
        m_pLobbyScene.SetGoodsUI();
        m_pLobbyScene.CitizenTouchAbleUpdate();
        m_pLobbyScene.CreateTimeCheck();
        m_pLobbyScene.GetRoomById(m_pLobbyScene.m_pSelectRoom.m_pFloorData.m_iId).SetRoom();
    }
    public void RoomSlotExitFail(int failType)
    {
        string message = LanguageManager.GetInst().GetText("SLOT_EXIT_ERROR_" + failType);
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 시민카드 근무 슬롯에 배치
    public void RoomSlotEntry(bool isSelectSlot)
    {
        AnalyticsManager.GetInst().FirstCitizenEntry();
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("id", m_pLobbyScene.m_pSelectRoom.m_pFloorData.m_iId);
        data.Add("slot", m_pLobbyScene.m_pSelectSlot.m_iSlot);
        data.Add("characterSrl", m_pLobbyScene.m_pSelectCharacter.m_iId);
        data.Add("isSelectSlot", isSelectSlot);
        WebServer.Instance.StartWebRequest("shelterFloor/entry", data, true, WebServer.RequestData.Type.Play);
    }

    public void RoomSlotEntryComplete(bool isSelectSlot)
    {
        SoundManager.Instance.PlayShot("slot");
        RoomManager.RoomsData roomData = RoomManager.GetInst().GetRoomData(m_pLobbyScene.m_pSelectRoom.m_pFloorData.m_iShelterRoomId);
        for (int i = 0; i < m_pLobbyScene.m_lCharacterUnitList.Count; i++)
        {
            if (m_pLobbyScene.m_lCharacterUnitList[i].m_pCharacterOwn.m_iId == m_pLobbyScene.m_pSelectCharacter.m_iId)
            {
                m_pLobbyScene.m_lCharacterUnitList[i].UpdateState();
                break;
            }
        }

        if (roomData.m_iType == (int)LobbyScene_Room.RoomType.Live || roomData.m_iType == (int)LobbyScene_Room.RoomType.Create || roomData.m_iType == (int)LobbyScene_Room.RoomType.Gate || roomData.m_iType == (int)LobbyScene_Room.RoomType.Product)
        {
            m_pLobbyScene.CitizenSlotEntryMove();

            m_pLobbyScene.CloseCitizenListPanel();

            if (!TutorialManager.Instance.isEnable)
            {
                if (PlayerPrefs.GetInt("HpCure", 0) == 0 && PlayerPrefs.GetInt("GuideStep", 1) == 3)
                {
                    for (int i = 0; i < m_pLobbyScene.m_pRooms.transform.childCount; i++)
                    {
                        LobbyScene_Room room = m_pLobbyScene.m_pRooms.transform.GetChild(i).GetComponent<LobbyScene_Room>();
                        if (RoomManager.GetInst().GetRoomData(room.m_pFloorData.m_iShelterRoomId).m_iType == (int)LobbyScene_Room.RoomType.Live)
                        {
                            PlayerPrefs.SetInt("GuideStep", 4);
                            PlayerPrefs.SetInt("HpCure", 1);
                            m_pLobbyScene.GuideFocusOff(room.transform);
                            if (PlayerPrefs.GetInt("MutationGet", 0) == 0 && PlayerPrefs.GetInt("GuideStep", 1) == 4 && m_pLobbyScene.m_pLobbyAlarm.GetAlarm((int)LobbyScene_AlarmList.Type.Cure) != null)
                            {
                                m_pLobbyScene.GuideFocusOn(m_pLobbyScene.m_pLobbyAlarm.GetAlarm((int)LobbyScene_AlarmList.Type.Cure).transform, true);
                            }
                            break;
                        }
                    }
                }
            }
            else if (roomData.m_iType == (int)LobbyScene_Room.RoomType.Live)
            {
                m_pLobbyScene.OpenRoomPanel(LobbyScene_RoomPanel.PanelState.Live);
            }
            else if (roomData.m_iType == (int)LobbyScene_Room.RoomType.Create)
            {
                m_pLobbyScene.OpenRoomPanel(LobbyScene_RoomPanel.PanelState.Create);
            }
            else if (roomData.m_iType == (int)LobbyScene_Room.RoomType.Gate)
            {
                m_pLobbyScene.OpenRoomPanel(LobbyScene_RoomPanel.PanelState.Gate);
            }
            else if (roomData.m_iType == (int)LobbyScene_Room.RoomType.Product)
            {
                m_pLobbyScene.OpenRoomPanel(LobbyScene_RoomPanel.PanelState.Product);
            }
        }
        else if (roomData.m_iType == (int)LobbyScene_Room.RoomType.Cure)
        {
            GameObject newCharacterUnit = Instantiate(m_pLobbyScene.m_pCharacterUnitRes);
            m_pLobbyScene.m_lCharacterUnitList.Add(newCharacterUnit.GetComponent<LobbyScene_CharacterUnit>());
            newCharacterUnit.GetComponent<LobbyScene_CharacterUnit>().Init(m_pLobbyScene.m_pSelectCharacter, m_pLobbyScene);
            newCharacterUnit.GetComponent<LobbyScene_CharacterUnit>().SetStartState();

            if (!TutorialManager.Instance.isEnable && PlayerPrefs.GetInt("MutationGet", 0) == 0 && PlayerPrefs.GetInt("GuideStep", 1) == 4)
            {
                PlayerPrefs.SetInt("GuideStep", 5);
                PlayerPrefs.SetInt("MutationGet", 1);
                if (m_pLobbyScene.m_pLobbyAlarm.GetAlarm((int)LobbyScene_AlarmList.Type.Cure) != null)
                {
                    m_pLobbyScene.GuideFocusOff(m_pLobbyScene.m_pLobbyAlarm.GetAlarm((int)LobbyScene_AlarmList.Type.Cure).transform);
                }
            }
            m_pLobbyScene.m_pLobbyAlarm.WaitMutationCheck();

            if (!isSelectSlot)
            {
                int mutationWaitCount = 0;
                for (int i = 0; i < PlayerManager.GetInst().m_lWaitCharacterList.Count; i++)
                {
                    if (PlayerManager.GetInst().m_lWaitCharacterList[i].m_pData.m_iGrade == 1)
                    {
                        mutationWaitCount++;
                    }
                }
                if (mutationWaitCount == 0)
                {
                    m_pLobbyScene.CloseMutationListPanel();
                }
                else
                {
                    m_pLobbyScene.OpenMutationListPanel(LobbyScene_MutationListPanel.PanelState.InComeWait, true);
                }
            }
            else
            {
                m_pLobbyScene.CloseMutationListPanel();
                m_pLobbyScene.OpenRoomPanel(LobbyScene_RoomPanel.PanelState.Cure);
            }
            if (!TutorialManager.Instance.isEnable)
            {
                if (PlayerPrefs.GetInt("FirstMutationCure", 0) == 0)
                {
                    PlayerPrefs.SetInt("FirstMutationCure", 1);
                    m_pLobbyScene.m_pBasicPanel.gameObject.SetActive(false);
                    if (!isSelectSlot)
                    {
                        m_pLobbyScene.CloseMutationListPanel();
                    }
                    else
                    {
                        m_pLobbyScene.CloseRoomPanel();
                    }
                    m_pLobbyScene.SetRoomScrollLock(true);
                    Vector3 originCameraPos = Camera.main.transform.position;
                    float originCameraSize = Camera.main.orthographicSize;
                    Vector3 targetPos = originCameraPos;
                    targetPos.x = newCharacterUnit.transform.position.x;
                    targetPos.y = newCharacterUnit.transform.position.y;

                    Sequence cameraSeq = DOTween.Sequence();
                    cameraSeq.Append(Camera.main.transform.DOMove(targetPos, 0.5f));

                    float size = originCameraSize;
                    cameraSeq.Join(DOTween.To(() => size, x => { size = x; Camera.main.orthographicSize = size;}, 3f, 0.5f));
                    cameraSeq.AppendInterval(1.5f);
                    cameraSeq.Append(Camera.main.transform.DOMove(originCameraPos, 0.5f));
                    cameraSeq.Join(DOTween.To(() => size, x => { size = x; Camera.main.orthographicSize = size; }, originCameraSize, 0.5f));
                    cameraSeq.AppendCallback(delegate() {
                        Camera.main.transform.position = originCameraPos;
                        Camera.main.orthographicSize = originCameraSize;
                        m_pLobbyScene.SetRoomScrollLock(false);
                        m_pLobbyScene.m_pBasicPanel.gameObject.SetActive(true);
                        cameraSeq.Kill();
                    });
                    cameraSeq.Play();
                }
                else
                {
                    m_pLobbyScene.OpenOkPanel(LanguageManager.GetInst().GetText("MUTATION_SLOT_ENTRY", m_pLobbyScene.m_pSelectCharacter.m_pData.m_strName), UI_Ok.State.Normal);
                }
            }
        }

        m_pLobbyScene.CitizenTouchAbleUpdate();
        m_pLobbyScene.CreateTimeCheck();
        m_pLobbyScene.GetRoomById(m_pLobbyScene.m_pSelectRoom.m_pFloorData.m_iId).SetRoom();
    }
    public void RoomSlotEntryFail(int failType)
    {
        string message = LanguageManager.GetInst().GetText("SLOT_ENTRY_ERROR_" + failType);
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 시민/변이체 대기 중 근무 슬롯에 배치
    public void CitizenConvertInside(int srl)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("srl", srl);
        WebServer.Instance.StartWebRequest("character/convertInside", data, true, WebServer.RequestData.Type.Play);
    }
    public void CitizenConvertInsideComplete(Dictionary<string, object> request)
    {
        GameObject newCharacterObj = Instantiate(m_pLobbyScene.m_pCharacterUnitRes);
        newCharacterObj.GetComponent<LobbyScene_CharacterUnit>().Init(m_pLobbyScene.m_pSelectCharacter, m_pLobbyScene);
        newCharacterObj.GetComponent<LobbyScene_CharacterUnit>().m_iNowFloor = 1;
        newCharacterObj.GetComponent<LobbyScene_CharacterUnit>().SetUnitState(LobbyScene_CharacterUnit.CharacterMoveState.Normal);
        
        float xSize = -4f;
        float ySize = m_pLobbyScene.GetRoomByNowFloor(newCharacterObj.GetComponent<LobbyScene_CharacterUnit>().m_iNowFloor).GetWalkYPos();
        newCharacterObj.transform.SetParent(m_pLobbyScene.GetRoomByNowFloor(newCharacterObj.GetComponent<LobbyScene_CharacterUnit>().m_iNowFloor).transform);
        newCharacterObj.transform.localPosition = new Vector3(xSize, ySize, -3+ySize);
        LobbyScene_CharacterUnit.NextPos nextPos = new LobbyScene_CharacterUnit.NextPos();
        nextPos.m_eMoveState = LobbyScene_CharacterUnit.NextPos.DestinationType.FreeMove;
        nextPos.m_iFloor = RoomManager.GetInst().GetRandomFloor();
        nextPos.m_vPos = new Vector2(UnityEngine.Random.Range(-2.8f, 2.8f), m_pLobbyScene.GetRoomByNowFloor(nextPos.m_iFloor).GetWalkYPos());
        newCharacterObj.GetComponent<LobbyScene_CharacterUnit>().SetNextPos(nextPos);
        m_pLobbyScene.FloorUnlockStateCheck();
        m_pLobbyScene.m_lCharacterUnitList.Add(newCharacterObj.GetComponent<LobbyScene_CharacterUnit>());
        m_pLobbyScene.SetCitizenCount();
        m_pLobbyScene.CitizenTouchAbleUpdate();
        m_pLobbyScene.m_pLobbyAlarm.WaitCitizenCheck();

        int citizenWaitCount = 0;
        for (int i = 0; i < PlayerManager.GetInst().m_lWaitCharacterList.Count; i++)
        {
            if (PlayerManager.GetInst().m_lWaitCharacterList[i].m_pData.m_iGrade == 2)
            {
                citizenWaitCount++;
            }
        }
        if (citizenWaitCount != 0)
        {
            UIReuseGrid reuseGrid = m_pLobbyScene.m_pCitizenListPanel.GetComponent<LobbyScene_CitizenListPanel>().m_pReuseGrid;
            for (int i = 0; i < reuseGrid.DataList.Count; i++)
            {
                LobbyScene_CitizenListContent.CitizenListItemCellData data = reuseGrid.DataList[i] as LobbyScene_CitizenListContent.CitizenListItemCellData;
                if (data.m_pCharacterOwn.m_iId == int.Parse(request["srl"].ToString()))
                {
                    reuseGrid.RemoveItem(reuseGrid.GetCellData(data.Index), true);
                }
            }
        }
        else
        {
            m_pLobbyScene.CloseCitizenListPanel();
        }
    }
    public void CitizenConvertInsideFail(int failType)
    {
        string message = LanguageManager.GetInst().GetText("CONVERT_INSIDE_ERROR_" + failType);
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 캐릭터 추방
    public void RemoveCharacter(List<int> srls, int type)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("srls", srls);
        data.Add("type", type);
        WebServer.Instance.StartWebRequest("character/remove", data, true, WebServer.RequestData.Type.Play);
    }

    public void RemoveInsideCitizenListComplete(Dictionary<string, object> request)
    {
        List<int> srls = (List<int>)request["srls"];
        m_pLobbyScene.CitizenExitShelterMove(srls);
        m_pLobbyScene.SetCitizenCount();
        m_pLobbyScene.m_pLobbyAlarm.ExploreWaitCharacterCheck();
        UIReuseGrid reuseGrid = m_pLobbyScene.m_pCitizenListPanel.GetComponent<LobbyScene_CitizenListPanel>().m_pReuseGrid;
        for (int i = 0; i < srls.Count; i++)
        {
            for (int j = 0; j < reuseGrid.DataList.Count; j++)
            {
                LobbyScene_CitizenListContent.CitizenListItemCellData data = reuseGrid.DataList[j] as LobbyScene_CitizenListContent.CitizenListItemCellData;
                if (data.m_pCharacterOwn.m_iId == srls[i])
                {
                    reuseGrid.RemoveItem(reuseGrid.GetCellData(data.Index), true);
                    break;
                }
            }
        }
        m_pLobbyScene.CloseCitizenListPanel();
        m_pLobbyScene.OpenBanishPointPanel(LobbyScene_BanishPointPanel.PanelState.InsideCitizenList);
    }
    public void RemoveInsideCitizenInfoComplete(Dictionary<string, object> request)
    {
        List<int> srls = (List<int>)request["srls"];
        m_pLobbyScene.CitizenExitShelterMove(srls);
        m_pLobbyScene.SetCitizenCount();
        UIReuseGrid reuseGrid = m_pLobbyScene.m_pCitizenListPanel.GetComponent<LobbyScene_CitizenListPanel>().m_pReuseGrid;
        if (reuseGrid.DataList != null)
        {
            for (int i = 0; i < srls.Count; i++)
            {
                for (int j = 0; j < reuseGrid.DataList.Count; j++)
                {
                    LobbyScene_CitizenListContent.CitizenListItemCellData data = reuseGrid.DataList[j] as LobbyScene_CitizenListContent.CitizenListItemCellData;
                    if (data.m_pCharacterOwn.m_iId == srls[i])
                    {
                        reuseGrid.RemoveItem(reuseGrid.GetCellData(data.Index), true);
                        break;
                    }
                }
            }
        }
        if (m_pLobbyScene.m_pCitizenInfoPanel.GetComponent<LobbyScene_CitizenInfoPanel>().GetPanelState() == LobbyScene_CitizenInfoPanel.PanelState.Normal)
        {
            m_pLobbyScene.m_pCitizenInfoPanel.GetComponent<LobbyScene_CitizenInfoPanel>().OnlyClosePanel();
            m_pLobbyScene.OpenBanishPointPanel(LobbyScene_BanishPointPanel.PanelState.InsideCitizenList);
        }
        else if (m_pLobbyScene.m_pCitizenInfoPanel.GetComponent<LobbyScene_CitizenInfoPanel>().GetPanelState() == LobbyScene_CitizenInfoPanel.PanelState.DirectSelect)
        {
            m_pLobbyScene.m_pCitizenInfoPanel.GetComponent<LobbyScene_CitizenInfoPanel>().OnlyClosePanel();
            m_pLobbyScene.OpenBanishPointPanel(LobbyScene_BanishPointPanel.PanelState.Menu);
        }
        m_pLobbyScene.m_pLobbyAlarm.ExploreWaitCharacterCheck();
    }
    public void RemoveChangeCitizenInfoComplete()
    {
        m_pLobbyScene.CloseCitizenInfoPanel();
        m_pLobbyScene.OpenBanishPointPanel(LobbyScene_BanishPointPanel.PanelState.ChangeCitizenInfo);
        m_pLobbyScene.m_pLobbyAlarm.WaitCitizenCheck();
    }

    public void RemoveWaitCitizenListComplete(Dictionary<string, object> request)
    {
        int citizenWaitCount = 0;
        for (int i = 0; i < PlayerManager.GetInst().m_lWaitCharacterList.Count; i++)
        {
            if (PlayerManager.GetInst().m_lWaitCharacterList[i].m_pData.m_iGrade == 2)
            {
                citizenWaitCount++;
            }
        }
        if (citizenWaitCount != 0)
        {
            List<int> srls = (List<int>)request["srls"];
            UIReuseGrid reuseGrid = m_pLobbyScene.m_pCitizenListPanel.GetComponent<LobbyScene_CitizenListPanel>().m_pReuseGrid;
            for (int i = 0; i < srls.Count; i++)
            {
                for (int j = 0; j < reuseGrid.DataList.Count; j++)
                {
                    LobbyScene_CitizenListContent.CitizenListItemCellData data = reuseGrid.DataList[j] as LobbyScene_CitizenListContent.CitizenListItemCellData;
                    if (data.m_pCharacterOwn.m_iId == srls[i])
                    {
                        reuseGrid.RemoveItem(reuseGrid.GetCellData(data.Index), true);
                        break;
                    }
                }
            }
        }
        m_pLobbyScene.CloseCitizenListPanel();
        m_pLobbyScene.OpenBanishPointPanel(LobbyScene_BanishPointPanel.PanelState.waitCitizenList);
        m_pLobbyScene.m_pLobbyAlarm.WaitCitizenCheck();
    }
    public void RemoveWaitMutationListComplete(Dictionary<string, object> request)
    {
        int mutationWaitCount = 0;
        for (int i = 0; i < PlayerManager.GetInst().m_lWaitCharacterList.Count; i++)
        {
            if (PlayerManager.GetInst().m_lWaitCharacterList[i].m_pData.m_iGrade == 1)
            {
                mutationWaitCount++;
            }
        }
        if (mutationWaitCount != 0)
        {
            List<int> srls = (List<int>)request["srls"];
            UIReuseGrid reuseGrid = m_pLobbyScene.m_pMutationListPanel.GetComponent<LobbyScene_MutationListPanel>().m_pReuseGrid;
            for (int i = 0; i < srls.Count; i++)
            {
                for (int j = 0; j < reuseGrid.DataList.Count; j++)
                {
                    LobbyScene_MutationListContent.MutationListItemCellData data = reuseGrid.DataList[j] as LobbyScene_MutationListContent.MutationListItemCellData;
                    if (data.m_pCharacterOwn.m_iId == srls[i])
                    {
                        reuseGrid.RemoveItem(reuseGrid.GetCellData(data.Index), true);
                        break;
                    }
                }
            }
        }
        else
        {
            m_pLobbyScene.CloseMutationListPanel();
        }
        m_pLobbyScene.m_pLobbyAlarm.WaitMutationCheck();
    }
    public void RemoveRescueMutationComplete()
    {
        m_pLobbyScene.OpenExploreFindListPanel(false, LobbyScene_ExploreReturnPanel.Type.Normal, m_pLobbyScene.m_pExploreReturnPanel.GetComponent<LobbyScene_ExploreReturnPanel>().GetPanelState());
    }
    public void RemoveCharacterFail(int failType)
    {
    }
    #endregion

    #region 탐사
    public void ExploreReturn()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("srl", m_pLobbyScene.m_pSelectCharacter.m_iId);

        WebServer.Instance.StartWebRequest("character/reportExplore",data, true, WebServer.RequestData.Type.Play);
    }
    public void ExploreReturnComplete(Dictionary<string, object> request)
    {
        if (!TutorialManager.Instance.isEnable)
        {
            if (PlayerPrefs.GetInt("ExploreReturn", 0) == 0 && PlayerPrefs.GetInt("GuideStep", 1) == 2)
            {
                PlayerPrefs.SetInt("GuideStep", 3);
                PlayerPrefs.SetInt("ExploreReturn", 1);

                if (m_pLobbyScene.m_pLobbyAlarm.GetAlarm((int)LobbyScene_AlarmList.Type.Hospital) != null)
                {
                    m_pLobbyScene.GuideFocusOff(m_pLobbyScene.m_pLobbyAlarm.GetAlarm((int)LobbyScene_AlarmList.Type.Hospital).transform);
                }
            }

            m_pLobbyScene.CitizenHpCheck();
        }


        UIReuseGrid reuseGrid = m_pLobbyScene.m_pCitizenListPanel.GetComponent<LobbyScene_CitizenListPanel>().m_pReuseGrid;
        if (reuseGrid.DataList != null)
        {
            for (int i = 0; i < reuseGrid.DataList.Count; i++)
            {
                LobbyScene_CitizenListContent.CitizenListItemCellData data = reuseGrid.DataList[i] as LobbyScene_CitizenListContent.CitizenListItemCellData;
                if (data.m_pCharacterOwn.m_iId == int.Parse(request["srl"].ToString()))
                {
                    reuseGrid.RemoveItem(reuseGrid.GetCellData(data.Index), true);
                    break;
                }
            }
        }

        m_pLobbyScene.ExploreReturnMove();
        m_pLobbyScene.CloseExploreFindListPanel();

        m_pLobbyScene.m_pLobbyAlarm.WaitMutationCheck();
        m_pLobbyScene.m_pLobbyAlarm.ExploreWaitCharacterCheck();

        bool isEquipment = false;
        for (int i = 0; i < RoomManager.GetInst().m_lRoomFloorData.Count; i++) {
            RoomManager.RoomFloorData floorData = RoomManager.GetInst().m_lRoomFloorData[i];
            if (!floorData.m_isLock) {
                RoomManager.RoomsData roomData = RoomManager.GetInst().GetRoomData(floorData.m_iShelterRoomId);
                if (roomData.m_iType == (int)LobbyScene_Room.RoomType.Product) {
                    isEquipment = true;
                    break;
                }
            }
        }

        if (isEquipment && ItemManager.GetInst().m_lNewItemRecipeDataList.Count != 0) {
            m_pLobbyScene.m_pCitizenListPanel.GetComponent<LobbyScene_CitizenListPanel>().SetPanelState(LobbyScene_CitizenListPanel.PanelState.ExploreWait);
            m_pLobbyScene.CloseCitizenListPanel();
            m_pLobbyScene.OpenItemRecipeGetPanel();
        }
    }
    public void ExploreReturnFail(int failType)
    {

        string message = LanguageManager.GetInst().GetText("EXPLORE_RETURN_ERROR_" + failType);
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 층 업그레이드
    public void UpgradeFloor()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("id", m_pLobbyScene.m_pSelectRoom.m_pFloorData.m_iId);
        WebServer.Instance.StartWebRequest("shelterFloor/upgrade", data, true, WebServer.RequestData.Type.Play);
    }
    public void UpgradeFloorComplete()
    {
        SoundManager.Instance.PlayShot("uw_snd_roomup");
        m_pLobbyScene.SetGoodsUI();
        m_pLobbyScene.SetCitizenCount();
        m_pLobbyScene.CloseRoomPanel();
        m_pLobbyScene.m_pSelectRoom.UpgradeAnim();
        m_pLobbyScene.m_pLobbyAlarm.NextMapUnlockCheck();
    }
    public void UpgradeFloorFail(int failType)
    {
        string message = LanguageManager.GetInst().GetText("ROOM_UPGRADE_ERROR_" + failType);
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 층 열기
    public void UnlockFloor(int id)
    {
        AnalyticsManager.GetInst().FirstUnlockFloor();
        AnalyticsManager.GetInst().UnlockFloor(id);
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("id", id);

        WebServer.Instance.StartWebRequest("shelterFloor/unlock", data, true, WebServer.RequestData.Type.Play);
    }
    public void UnlockFloorComplete()
    {
        SoundManager.Instance.PlayShot("uw_snd_roomup");
        for( int i=0;i<m_pLobbyScene.m_pRooms.transform.childCount;i++)
        {
            m_pLobbyScene.m_pRooms.transform.GetChild(i).GetComponent<LobbyScene_Room>().SetRoom();
        }

        if (!TutorialManager.Instance.isEnable && PlayerPrefs.GetInt("CreateGold", 0) == 0 && PlayerPrefs.GetInt("GuideStep",1 ) == 5)
        {
            for (int i = 0; i < m_pLobbyScene.m_pRooms.transform.childCount; i++)
            {
                m_pLobbyScene.GuideFocusOff(m_pLobbyScene.m_pRooms.transform.GetChild(i));
            }
            PlayerPrefs.SetInt("CreateGold", 1);
        }

        m_pLobbyScene.SetGoodsUI();
        m_pLobbyScene.AddNextRoom();
        m_pLobbyScene.FloorUnlockStateCheck();
        m_pLobbyScene.CloseUnLockRoomPanel();
        m_pLobbyScene.m_pLobbyAlarm.NextMapUnlockCheck();
    }
    public void UnlockFloorFail(int failType)
    {
        string message = LanguageManager.GetInst().GetText("ROOM_UNLOCK_ERROR_" + failType);
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 테마 열기
    public void UnlockMap(int id)
    {
        AnalyticsManager.GetInst().ExploreMapUnlock(id);
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("mapId", id);
        WebServer.Instance.StartWebRequest("explore/unlockMap", data, true, WebServer.RequestData.Type.Play);
    }
    public void UnlockMapComplete(Dictionary<string, object> request)
    {
        int mapId = int.Parse(request["mapId"].ToString());
        m_pLobbyScene.SetGoodsUI();
        m_pLobbyScene.OpenMapSelectPanel();
        m_pLobbyScene.m_pLobbyAlarm.NextMapUnlockCheck();
        if (mapId == 3) {
            return;
        }
        if (mapId == int.Parse(GlobalManager.GetInst().GetConstValue("INVASION_UNLOCK_MAP_ID"))) {
            m_pLobbyScene.OpenOkPanel(LanguageManager.GetInst().GetText("INVASION_UNLOCK_SHOW"), UI_Ok.State.UnlockOccupation);
        }
    }
    public void UnlockMapFail(int failType)
    {
        string message = LanguageManager.GetInst().GetText("MAP_UNLOCK_ERROR_" + failType);
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 탐사 시작
    public void ExploreStart(int playType)
    {
        AnalyticsManager.GetInst().FirstExploreStart();
        AnalyticsManager.GetInst().ExploreStart(MapManager.GetInst().GetNowSelectMap().m_iId);
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("characterSrl", m_pLobbyScene.m_pSelectCharacter.m_iId);
        data.Add("mapId", MapManager.GetInst().GetNowSelectMap().m_iId);
        data.Add("prepareBuffIds", BuffManager.GetInst().m_lSelectPrepareBuffIds);
        data.Add("playType", playType);

        WebServer.Instance.StartWebRequest("explore/start", data, true, WebServer.RequestData.Type.Play);
    }
    public void ExploreStartComplete()
    {
        if (!TutorialManager.Instance.isEnable && PlayerPrefs.GetInt("ExploreStart", 0) == 0 && PlayerPrefs.GetInt("GuideStep", 1) == 1)
        {
            PlayerPrefs.SetInt("GuideStep", 2);
            PlayerPrefs.SetInt("ExploreStart", 1);
        }
        m_pLobbyScene.m_pCitizenInfoPanel.GetComponent<LobbyScene_CitizenInfoPanel>().MinusPrepareBuff();
    }

    public void ExploreStartFail(int failType)
    {
        m_pLobbyScene.CloseLoadingPanel();
        string message = LanguageManager.GetInst().GetText("EXPLORE_START_ERROR_" + failType);
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 우편함

    public void StorageGet()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        WebServer.Instance.StartWebRequest("post/gets", data, true, WebServer.RequestData.Type.Play);
    }
    public void StorageGetComplete()
    {
        m_pLobbyScene.OpenStorageListPanel();
    }
    public void StorageGetFail(int failType)
    {

    }

    public void StorageReward(int srl)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("srl", srl);
        WebServer.Instance.StartWebRequest("post/reward", data, true, WebServer.RequestData.Type.Play);
    }
    public void StorageRewardComplete()
    {
        m_pLobbyScene.SetGoodsUI();
        m_pLobbyScene.m_pLobbyAlarm.WaitMutationCheck();
        m_pLobbyScene.m_pLobbyAlarm.WaitCitizenCheck();
        m_pLobbyScene.CloseStorageListPanel();
        m_pLobbyScene.OpenRewardResultPanel(LobbyScene_RewardResultPanel.PanelState.Storage, LobbyScene_RewardResultPanel.BoxType.Default);
    }
    public void StorageRewardFail(int failType)
    {
        string message = LanguageManager.GetInst().GetText("POST_REWARD_ERROR_" + failType);
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }

    public void StorageDelete(List<int> srls)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("srls", srls);
        WebServer.Instance.StartWebRequest("post/removes", data, true, WebServer.RequestData.Type.Play);
    }
    public void StorageDeleteComplete()
    {
        m_pLobbyScene.CloseStorageListPanel();
    }
    public void StorageDeleteFail(int failType)
    {
    }
    #endregion

    #region 게임 종료 시 광고
    public void RewardAd(int type)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("adType", type);
        WebServer.Instance.StartWebRequest("lobby/rewardAd", data, true, WebServer.RequestData.Type.Play);
    }
    public void RewardAdExploreEndComplete( int type)
    {
        m_pLobbyScene.m_pBoxRewardInfoPanel.GetComponent<LobbyScene_BoxRewardInfoPanel>().CloseOnlyPanel();
        if (type == 1)
        {
            if (m_pLobbyScene.m_pLobbyRandomAdBoxObj != null)
            {
                DestroyImmediate(m_pLobbyScene.m_pLobbyRandomAdBoxObj);
            }
            m_pLobbyScene.OpenRewardResultPanel(LobbyScene_RewardResultPanel.PanelState.LobbyRandomAdBox, LobbyScene_RewardResultPanel.BoxType.AdBox);
        }
        else if (type == 2)
        {
            m_pLobbyScene.OpenRewardResultPanel(LobbyScene_RewardResultPanel.PanelState.ExploreReturnBox, LobbyScene_RewardResultPanel.BoxType.AdBox);
        }
        else if (type == 3)
        {
            m_pLobbyScene.OpenRewardResultPanel(LobbyScene_RewardResultPanel.PanelState.ExploreReturnBox, LobbyScene_RewardResultPanel.BoxType.AdBox);
        }
    }
    public void RewardAdFail(int failType)
    {

    }
    #endregion

    #region 토벌전 대전 상대
    public void PvPMatching()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        WebServer.Instance.StartWebRequest("pvp/match", data, true, WebServer.RequestData.Type.Play);
    }
    #endregion

    #region 토벌전 시작
    public void PvPBattleStart()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        List<int> characterIds = new List<int>();
        foreach (var character in m_pLobbyScene.m_pSelectCharacterList)
        {
            characterIds.Add(character.m_iId);
        }
        data.Add("characterSrls", characterIds);

        WebServer.Instance.StartWebRequest("pvp/battleStart", data, true, WebServer.RequestData.Type.Play);
    }
    public void PvPBattleEnd()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();

        Dictionary<string, object> characterPerSrls = new Dictionary<string, object>();

        foreach (var character in PvPManager.GetInst().m_lBattleUnitList)
        {
            Dictionary<string, object> perSrl = new Dictionary<string, object>();
            perSrl.Add("hp", character.m_iHp);
            perSrl.Add("rp", character.m_iRp);
            characterPerSrls.Add(character.m_iId.ToString(), perSrl);
        }

        Dictionary<string, object> report = new Dictionary<string, object>();
        report.Add("randomSeed", PvPManager.GetInst().GetSeed());
        report.Add("isWin", !PvPManager.GetInst().m_isWin);
        report.Add("striker", PvPManager.GetInst().m_pMyStrikers);
        report.Add("strikerName", PlayerManager.GetInst().GetNickName());
        report.Add("enemy", PvPManager.GetInst().m_pEnemyData);
        

        data.Add("isWin", PvPManager.GetInst().m_isWin);
        data.Add("gateHp", SceneTransManager.GetInst().GetGateHp());
        data.Add("characterPerSrl", characterPerSrls);
        data.Add("report", report);

        WebServer.Instance.StartWebRequest("pvp/battleEnd", data, true, WebServer.RequestData.Type.Play);
    }

    #endregion

    #region 미션 변경
    public void MissionChange(int iCloseId, int iOpenId, bool isFree)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("closeId", iCloseId);
        data.Add("openId", iOpenId);
        data.Add("isFree", isFree);

        WebServer.Instance.StartWebRequest("mission/change", data, true, WebServer.RequestData.Type.Play);
    }
    public void MissionChangeComplete()
    {
        SoundManager.Instance.PlayShot("etc-sound0016");
        m_pLobbyScene.SetGoodsUI();
        m_pLobbyScene.OpenMissionPanel(true);
    }
    public void MissionChangeFail(int failType)
    {

    }
    #endregion

    #region 미션 완료
    public void MissionComplete(int completeId, int openId)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        List<int> completeIds = new List<int>();
        List<int> openIds = new List<int>();
        completeIds.Add(completeId);
        openIds.Add(openId);

        data.Add("completeIds", completeIds);
        data.Add("openIds", openIds);
        AnalyticsManager.GetInst().MissionComplete(completeId);

        WebServer.Instance.StartWebRequest("mission/updates", data, true, WebServer.RequestData.Type.Play);
    }

    public void MissionCompleteComplete(Dictionary<string, object> request)
    {
        LobbyScene_MissionPanel missionPanel = m_pLobbyScene.m_pMissionPanel.GetComponent<LobbyScene_MissionPanel>();
        for (int i = 0; i < missionPanel.m_pMissionGrid.transform.childCount; i++)
        {
            LobbyScene_MissionContent content = missionPanel.m_pMissionGrid.transform.GetChild(i).GetComponent<LobbyScene_MissionContent>();
            List<int> completeIds = (List<int>)request["completeIds"];
            if (content.m_pMissionData.m_iId == completeIds[0])
            {
                m_pLobbyScene.GettingGoldEffect(content.transform.Find("Reward").transform.position,0,360,50,80, 10);
                break;
            }
        }
        m_pLobbyScene.m_pLobbyAlarm.CompleteMissionCheck();
        m_pLobbyScene.m_pLobbyAlarm.NextMapUnlockCheck();
        m_pLobbyScene.OpenMissionPanel(true);
    }
    public void MissionCompleteFail(int failType)
    {

    }
    #endregion

    #region 인벤토리 업그레이드
    public void InventoryLevelUp()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();

        WebServer.Instance.StartWebRequest("lobby/upgradeInventory", data, true, WebServer.RequestData.Type.Play);
    }
    public void InventoryLevelUpComlete()
    {
        SoundManager.Instance.PlayShot("etc-sound0037");
        m_pLobbyScene.m_pItemListPanel.GetComponent<LobbyScene_InventoryPanel>().UpdatePanel(false);
        m_pLobbyScene.SetGoodsUI();
    }
    public void InventoryLevelUpFail(int failType)
    {
        if (failType == 1)
        {
            m_pLobbyScene.OpenOkPanel("", UI_Ok.State.Normal);
        }
    }
    #endregion

    #region 우연한 마주침
    public void RandomEvent(int srl)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("characterSrl", srl);

        WebServer.Instance.StartWebRequest("lobby/rewardRandomEvent", data, true, WebServer.RequestData.Type.Play);
    }
    public void RandomEventComplete()
    {
        m_pLobbyScene.RandomCreateGold();
        for (int i = 0; i < m_pLobbyScene.m_lCharacterUnitList.Count; i++)
        {
            if (m_pLobbyScene.m_lCharacterUnitList[i].m_pCharacterOwn.m_iId == m_pLobbyScene.m_pSelectCharacter.m_iId)
            {
                m_pLobbyScene.m_lCharacterUnitList[i].m_isRandomEvent = false;
                m_pLobbyScene.m_lCharacterUnitList[i].m_pRandomEventIcon.SetActive(false);
                m_pLobbyScene.m_lCharacterUnitList[i].UpdateState();
                if (m_pLobbyScene.m_lCharacterUnitList[i].GetUnitState() == LobbyScene_CharacterUnit.CharacterMoveState.SlotEntry)
                {
                    m_pLobbyScene.m_lCharacterUnitList[i].StartShotAnimation(0, "jump");
                }

                m_pLobbyScene.m_lCharacterUnitList[i].m_pTextMesh.GetComponent<TextMesh>().text = "+"+PlayerManager.GetInst().m_iRandomEventGold+"N";
                m_pLobbyScene.m_lCharacterUnitList[i].m_pTextMesh.Init();

                m_pLobbyScene.m_lCharacterUnitList[i].m_pTextMesh.SetTextColor(new Color(1f, 0.92f, 0f));
                m_pLobbyScene.m_lCharacterUnitList[i].m_pTextMesh.SetOutLineColor(new Color(0.15f, 0.15f, 0f));

                Transform textTrans = m_pLobbyScene.m_lCharacterUnitList[i].m_pTextMesh.transform;
                textTrans.gameObject.SetActive(true);
                textTrans.localPosition = new Vector3(0, 1.1f, 0);
                textTrans.localScale = new Vector3(1.2f, 1.2f,1);
                Sequence seq = DOTween.Sequence();
                seq.Append(textTrans.DOLocalMoveY(1.5f, 1.5f));
                float alpha = 1;
                seq.Append(DOTween.To(() => alpha, x =>
                {
                    alpha = x;
                    m_pLobbyScene.m_lCharacterUnitList[i].m_pTextMesh.SetTextColor(new Color(1f, 0.92f, 0f,alpha));
                    m_pLobbyScene.m_lCharacterUnitList[i].m_pTextMesh.SetOutLineColor(new Color(0.15f, 0.15f, 0f,alpha));

                }, 0, 1).SetEase(Ease.Linear));
                seq.AppendCallback(delegate ()
                {
                    textTrans.gameObject.SetActive(false);
                    seq.Kill();
                });
                seq.Play();
                break;
            }
        }

        if (PlayerManager.GetInst().GetGold() >= int.Parse(GlobalManager.GetInst().GetConstValue("GOLD_LIMITED")) && PlayerPrefs.GetInt("GOLD_LIMITED", 0) == 0)
        {
            PlayerPrefs.SetInt("GOLD_LIMITED", 1);
            m_pLobbyScene.m_pFeedBackPanel.OpenImgOkPanel(LanguageManager.GetInst().GetText("GOLD_LIMITED2"), LanguageManager.GetInst().GetText("GOLD_LIMITED_WARNING", GlobalManager.GetInst().GetConstValue("GOLD_LIMITED")), "caution_7", UI_ImgOk.State.Normal);
        }
    }
    public void RandomEventFail(int failType)
    {

    }
    #endregion

    #region 성문 체력 회복
    public void RepairGateReq()
    {
        RoomManager.RoomLevelData roomLevelData = RoomManager.GetInst().GetRoomNowLevelData(m_pLobbyScene.m_pSelectRoom.m_pFloorData);

        int fullRepairHp = roomLevelData.m_iHp - SceneTransManager.GetInst().GetGateHp();
        int gold = fullRepairHp * int.Parse(GlobalManager.GetInst().GetConstValue("GATE_REPAIR_PRICE_PER_HP"));

        AnalyticsManager.GetInst().GateRepair(gold);

        Dictionary<string, object> data = new Dictionary<string, object>();
        WebServer.Instance.StartWebRequest("shelterFloor/repairGateHp", data, true, WebServer.RequestData.Type.Play);
    }
    public void RepairGateHpComplete()
    {
        m_pLobbyScene.SetGoodsUI();
        m_pLobbyScene.OpenRoomPanel(LobbyScene_RoomPanel.PanelState.Gate);
        m_pLobbyScene.m_pSelectRoom.UpdateGateState();       
    }
    #endregion

    #region 시장
    public void MarketBuy(int marketId, int marketType = 0)
    {
        AnalyticsManager.GetInst().MarketBuy(marketId);
        Dictionary<string, object> data = new Dictionary<string, object>();

        data.Add("id", marketId);
        data.Add("marketType", marketType);
        WebServer.Instance.StartWebRequest("lobby/buyMarketSale", data, true, WebServer.RequestData.Type.Play);
    }
    public void MarketBuy(int marketId, string verify, int marketType = 0)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();

        data.Add("id", marketId);
        data.Add("inAppPaidObj", verify);
        data.Add("marketType", marketType);
        int platformType = 0;
#if ChemiCBT
        platformType = (int)PlayerManager.Type.GOOGLE_MARKET;
#elif ChemiStore
        platformType = (int)PlayerManager.Type.ONE_STORE;
#else
        platformType = (int)PlayerManager.Type.GOOGLE_MARKET;
#endif

        data.Add("platformType", platformType);
        WebServer.Instance.StartWebRequest("lobby/buyMarketSale", data, true, WebServer.RequestData.Type.Play);
    }

    public void MarketBuyComplete(Dictionary<string, object> request)
    {
        MarketManager.MarketSaleData marketData = MarketManager.GetInst().GetMarketSaleData(int.Parse(request["id"].ToString()));

        if (request.ContainsKey("inAppPaidObj"))
        {
            InAppManager.Instance.ConfirmPendingPurchase(marketData.m_strInAppName);
        }

        m_pLobbyScene.SetGoodsUI();
        m_pLobbyScene.m_pLobbyAlarm.WaitMutationCheck();
        m_pLobbyScene.m_pLobbyAlarm.WaitCitizenCheck();
        if (int.Parse(request["marketType"].ToString()) == 1)
        {
            if (m_pLobbyScene.m_pMapSelectPanel.activeSelf)
            {
                m_pLobbyScene.CloseMapSelectPanel();
            }
            if (m_pLobbyScene.m_pFeedBackPanel.isStaterPackBuying)
            {
                m_pLobbyScene.m_pFeedBackPanel.CloseStarerPackage();
            }

        }
        else
        {
            if (m_pLobbyScene.m_pMarketPanel != null)
            {
                m_pLobbyScene.CloseMarketPanel();
            }
        }

        LobbyScene_RewardResultPanel.BoxType rewardBoxType;
        if (marketData.m_iRewardType == RewardManager.Type.Package)
        {
            if (marketData.m_iRewardRefId == 1)
            {
                rewardBoxType = LobbyScene_RewardResultPanel.BoxType.Starter1;
            }
            else
            {
                rewardBoxType = LobbyScene_RewardResultPanel.BoxType.Starter2;
            }
        }
        else if (marketData.m_iRewardType == RewardManager.Type.Gacha)
        {
            if (marketData.m_iGrade == 1)
            {
                rewardBoxType = LobbyScene_RewardResultPanel.BoxType.Normal;
            }
            else if (marketData.m_iGrade == 2)
            {
                rewardBoxType = LobbyScene_RewardResultPanel.BoxType.Rare;
            }
            else
            {
                rewardBoxType = LobbyScene_RewardResultPanel.BoxType.Uniq;
            }
        }
        else if (marketData.m_iRewardType == RewardManager.Type.Gold)
        {
            rewardBoxType = LobbyScene_RewardResultPanel.BoxType.Gold;
        }
        else if (marketData.m_iRewardType == RewardManager.Type.Ruby)
        {
            rewardBoxType = LobbyScene_RewardResultPanel.BoxType.Ruby;
        }
        else
        {
            rewardBoxType = LobbyScene_RewardResultPanel.BoxType.Default;
        }

        if (int.Parse(request["marketType"].ToString()) == 1)
        {
            m_pLobbyScene.OpenRewardResultPanel(LobbyScene_RewardResultPanel.PanelState.StaterLeadPopUp, rewardBoxType);
        }
        else
        {
            m_pLobbyScene.OpenRewardResultPanel(LobbyScene_RewardResultPanel.PanelState.LobbyMarket, rewardBoxType);
        }

    }
    public void MarketBuyFail(int failType, Dictionary<string, object> request)
    {
        string message = LanguageManager.GetInst().GetText("MARKET_BUY_ERROR_" + failType);
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
        if (failType == 2)
        {
            MarketManager.MarketSaleData marketData = MarketManager.GetInst().GetMarketSaleData(int.Parse(request["id"].ToString()));
            InAppManager.Instance.ConfirmPendingPurchase(marketData.m_strInAppName);
        }
    }
    #endregion

    #region 치료비
    public void RpCure(int id, int type)
    {
        Dictionary<string, object > data = new Dictionary<string, object>();
        data.Add("srl", id);
        data.Add("type",type);
        WebServer.Instance.StartWebRequest("character/cureRp", data, true, WebServer.RequestData.Type.Play);
    }
    public void RpCureComplete(Dictionary<string, object> request)
    {
        int srl = int.Parse(request["srl"].ToString());
        int type = int.Parse(request["type"].ToString());
        if (type == 1)
        {
            LobbyScene_CitizenInfoPanel citizenInfoPanel = m_pLobbyScene.m_pCitizenInfoPanel.GetComponent<LobbyScene_CitizenInfoPanel>();
            citizenInfoPanel.OpenPanel(citizenInfoPanel.GetPanelState());
        }
        else if (type == 2)
        {
            LobbyScene_CitizenListPanel citizenListPanel = m_pLobbyScene.m_pCitizenListPanel.GetComponent<LobbyScene_CitizenListPanel>();
            for (int i = 0; i < citizenListPanel.m_pReuseGrid.transform.childCount; i++)
            {
                LobbyScene_CitizenListContent citizenListContent = citizenListPanel.m_pReuseGrid.transform.GetChild(i).GetComponent<LobbyScene_CitizenListContent>();
                if (citizenListContent.GetCharacterOwn().m_iId == srl)
                {
                    citizenListContent.UpdateData(citizenListContent.GetCellData());
                    break;
                }
            }
        }
        SoundManager.Instance.PlayShot("etc-sound0005");
        m_pLobbyScene.SetGoodsUI();
    }
    public void RpCureFail(int failType)
    {
        string message = LanguageManager.GetInst().GetText("CURE_RP_ERROR_" + failType);
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 게스트 탈퇴
    public void DropOut()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        WebServer.Instance.StartWebRequest("user/dropout", data, true, WebServer.RequestData.Type.Play);
    }
    public void DropOutComplete()
    {
        PlayerPrefs.SetString("LoginType", string.Empty);
        PlayerPrefs.SetString("GuestLoginID", string.Empty);
        PlayerPrefs.SetString("GoogleLoginID", string.Empty);
        AutoFade.LoadLevel("LoginScene");
    }
    public void DropOutFail(int failType)
    {
    }
    #endregion

    #region 튜토리얼 스킵 || 포기
    public void ClearTutorial(bool isSkip, bool isOnGoing)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("tutorialProcType", isSkip ? 1 : 2);
        data.Add("isOnGoing", isOnGoing);

        AnalyticsManager.GetInst().FirstTutorialComplete();
        AnalyticsManager.GetInst().TutorialComplete(isSkip);

        WebServer.Instance.StartWebRequest("user/updateTutorialProcType", data, true, WebServer.RequestData.Type.Play);
    }
    public void ClearTutorialComplete(bool isOnGoing)
    {
        if (isOnGoing)
        {
            TutorialManager.Instance.SkipTutorial();
        }
        else
        {
            m_pLobbyScene.OpenOkPanel(LanguageManager.GetInst().GetText("TUTORIAL_FIRST_CANCEL"), UI_Ok.State.Normal);
        }
    }
    public void ClearTutorialFail(int failType)
    {
    }
    #endregion

    #region 유저 이름 변경
    public void ChangeCharacterName(int srl, string name)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();

        data.Add("srl", srl);
        data.Add("name",name); 

        WebServer.Instance.StartWebRequest("character/updateName", data, true, WebServer.RequestData.Type.Play);
    }
    public void ChangeCharacterNameComplete()
    {
        LobbyScene_CitizenInfoPanel citizenInfoPanel = m_pLobbyScene.m_pCitizenInfoPanel.GetComponent<LobbyScene_CitizenInfoPanel>();
        citizenInfoPanel.CloseChangeName();
        m_pLobbyScene.OpenCitizenInfoPanel(citizenInfoPanel.GetPanelState());
    }
    public void ChangeCharacterNameFail(int failType)
    {
        string message = LanguageManager.GetInst().GetText("CHANGE_NAME_ERROR_" + failType);
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 욕구 변경
    public void DesireClear(int srl)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("srl", srl);
        WebServer.Instance.StartWebRequest("character/desireReset", data, true, WebServer.RequestData.Type.Play);
    }
    public void DesireClearComplete()
    {
        m_pLobbyScene.SetGoodsUI();
        m_pLobbyScene.CreateTimeCheck();
        m_pLobbyScene.OpenCitizenInfoPanel(m_pLobbyScene.m_pCitizenInfoPanel.GetComponent<LobbyScene_CitizenInfoPanel>().GetPanelState());
    }
    public void DesireClearFail(int failType)
    {
        string message = LanguageManager.GetInst().GetText("DESIRE_CLEAR_ERROR_" + failType);
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 프로모션 코드
    public void PromoWithChemi(string code)
    {
        Dictionary<string,object> data = new Dictionary<string, object>();

        data.Add("userCode", code);
        WebServer.Instance.StartWebRequest("event/promoUwOpenWithChemi", data,true, WebServer.RequestData.Type.Play);
    }

    public void PromoWithChemiComplete()
    {
        m_pLobbyScene.ClosePromoCodeInputPanel();
        m_pLobbyScene.OpenOkPanel(LanguageManager.GetInst().GetText("CHEMI_PROMO_COMPLETE"), UI_Ok.State.Normal);
    }
    public void PromoWithChemiFail(int failType)
    {
        string message = LanguageManager.GetInst().GetText("PROMO_ERROR_" + failType);
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 매핑 id 중복 검사
    public void GetUser(int channelType, string channelId)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        List<object> channels = new List<object>();
        channels.Add(channelType);
        channels.Add(channelId);
        data.Add("channel", channels);

        WebServer.Instance.StartWebRequest("user/getNameByChannel", data, true, WebServer.RequestData.Type.Play);
    }
    public void GetUserComplete()
    {
        m_pLobbyScene.OpenOkCancelPanel(LanguageManager.GetInst().GetText("MAPPING_ALLREADY", PlayerManager.GetInst().m_strTempNickName), UI_OkCancel.State.GoogleMapping, false, null);
    }
    public void GetUserFail(int failType)
    {
        if (failType == 1)
        {
            m_pLobbyScene.OpenOkCancelPanel(LanguageManager.GetInst().GetText("MAPPING_START"), UI_OkCancel.State.GoogleMapping, false, null);
        }
    }
    #endregion

    #region 매핑채널 업데이트
    public void UpdateChannel(int channelType, string channelId)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        List<object> channels = new List<object>();
        channels.Add(channelType);
        channels.Add(channelId);
        data.Add("channel", channels);

        WebServer.Instance.StartWebRequest("user/updateChannel", data, true, WebServer.RequestData.Type.Play);
    }
    public void UpdateChannelComplete()
    {
        m_pLobbyScene.OpenOkPanel(LanguageManager.GetInst().GetText("MAPPING_SUCCESS"), UI_Ok.State.Normal);
        m_pLobbyScene.OpenSettingPanel();
    }
    public void UpdateChannelFail(int failType)
    {

    }
    #endregion


    #region 시민 경험치 상승
    public void UpdateExp(int srl)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();

        data.Add("characterSrl", srl);
        WebServer.Instance.StartWebRequest("shelterFloor/procExpUp",data , true, WebServer.RequestData.Type.Play);     
    }
    public void UpdateExpComplete(Dictionary<string, object> request)
    {     
        for(int i=0;i<m_pLobbyScene.m_lCharacterUnitList.Count;i++)
        {
            if(m_pLobbyScene.m_lCharacterUnitList[i].m_pCharacterOwn.m_iId == int.Parse(request["characterSrl"].ToString()))
            {
                m_pLobbyScene.m_lCharacterUnitList[i].UpdateState();
                if (m_pLobbyScene.m_lCharacterUnitList[i].GetUnitState() == LobbyScene_CharacterUnit.CharacterMoveState.SlotEntry)
                {
                    m_pLobbyScene.m_lCharacterUnitList[i].StartShotAnimation(0, "jump");
                }

                int level = CharacterManager.GetInst().GetCitizenLevelByExp(m_pLobbyScene.m_lCharacterUnitList[i].m_pCharacterOwn.GetExp());
                m_pLobbyScene.m_lCharacterUnitList[i].m_pTextMesh.GetComponent<TextMesh>().text = "Lv."+ level;
                m_pLobbyScene.m_lCharacterUnitList[i].m_pTextMesh.Init();

                m_pLobbyScene.m_lCharacterUnitList[i].m_pTextMesh.SetTextColor(new Color(1f, 0.92f, 0f));
                m_pLobbyScene.m_lCharacterUnitList[i].m_pTextMesh.SetOutLineColor(new Color(0.15f, 0.15f, 0f));

                Transform textTrans = m_pLobbyScene.m_lCharacterUnitList[i].m_pTextMesh.transform;
                textTrans.gameObject.SetActive(true);
                textTrans.localPosition = new Vector3(0, 1.1f, 0);
                textTrans.localScale = new Vector3(1.2f, 1.2f, 1);
                Sequence seq = DOTween.Sequence();
                seq.Append(textTrans.DOLocalMoveY(1.5f, 1.5f));
                float alpha = 1;
                seq.Append(DOTween.To(() => alpha, x =>
                {
                    alpha = x;
                    m_pLobbyScene.m_lCharacterUnitList[i].m_pTextMesh.SetTextColor(new Color(1f, 0.92f, 0f, alpha));
                    m_pLobbyScene.m_lCharacterUnitList[i].m_pTextMesh.SetOutLineColor(new Color(0.15f, 0.15f, 0f, alpha));

                }, 0, 1).SetEase(Ease.Linear));
                seq.AppendCallback(delegate ()
                {
                    textTrans.gameObject.SetActive(false);
                    seq.Kill();
                });
                seq.Play();

                m_pLobbyScene.CreateTimeCheck();
                break;
            }
        }

    }
    public void UpdateExpFail(int failType)
    {
        string message = LanguageManager.GetInst().GetText("PROC_EXP_UP_ERROR_" + failType);
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 광고 제거 재조사
    public void LobbyRandomAdReNew()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        WebServer.Instance.StartWebRequest("lobby/refreshRandomAdTs", data, true, WebServer.RequestData.Type.Play);
    }
    public void LobbyRandomAdReNewComplete()
    {
        m_pLobbyScene.MakeLobbyRandomAdBox();
    }
    public void LobbyRandomAdReNewFail(int failType)
    {
        string message = "lobby/refreshRandomAdTs" + "\n" + failType;
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 시민 한번에 치료하기
    public void AllCitizenRpCure(int type)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();

        data.Add("type",type);

        WebServer.Instance.StartWebRequest("character/cureAllRp", data, true, WebServer.RequestData.Type.Play);
    }
    public void AllCitizenRpCureComplete(Dictionary<string,object> request)
    {
        int type = int.Parse(request["type"].ToString());
        if (type == 2)
        {
            m_pLobbyScene.m_pOccupationCitizenListPanel.GetComponent<LobbyScene_OccuaptionCitizenPanel>().UpdateMyGroupInfo();
            m_pLobbyScene.m_pOccupationCitizenListPanel.GetComponent<LobbyScene_OccuaptionCitizenPanel>().UpdateCitizenList();
        }

        m_pLobbyScene.SetGoodsUI();
    }
    public void AllCitizenRpCureFail(int failType)
    {
        string message = "character/cureAllRp" + "\n" + failType;
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 마을 파괴 시나리오 시작
    public void InvasionStart(int id)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();

        data.Add("id", id);

        WebServer.Instance.StartWebRequest("occupation/captureStart", data, true, WebServer.RequestData.Type.Play);
    }
    public void InvasionStartComplete()
    {
        AutoFade.LoadLevel("InvasionScene");
    }
    public void InvasionStartFail(int failType)
    {
        string message = "occupation/captureStart" + "\n" + failType;
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 골드레벨업
    public void GoldLevelUp(int srl,int failCount)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("characterSrl", srl);
        data.Add("failCount", failCount);
        WebServer.Instance.StartWebRequest("character/lvUpByGold", data, true, WebServer.RequestData.Type.Play);
    }
    public void GoldLevelUpComplete(Dictionary<string, object> request)
    {
        int srl = int.Parse(request["characterSrl"].ToString());
        for (int i = 0; i < m_pLobbyScene.m_lCharacterUnitList.Count; i++)
        {
            if (m_pLobbyScene.m_lCharacterUnitList[i].m_pCharacterOwn.m_iId == srl)
            {
                m_pLobbyScene.m_lCharacterUnitList[i].UpdateState();
                break;
            }
        }

        m_pLobbyScene.OpenCitizenInfoPanel(m_pLobbyScene.m_pCitizenInfoPanel.GetComponent<LobbyScene_CitizenInfoPanel>().GetPanelState());
        m_pLobbyScene.SetGoodsUI();

        CharacterManager.CharacterOwn pCharacterData = null;
        for (int i = 0; i < PlayerManager.GetInst().m_lCharacterList.Count; i++)
        {
            if (PlayerManager.GetInst().m_lCharacterList[i].m_iId == srl)
            {
                pCharacterData = PlayerManager.GetInst().m_lCharacterList[i];
                break;
            }
        }
        if (PlayerManager.GetInst().m_iLevelUpFailCount == 0)
        {
            m_pLobbyScene.m_pCitizenInfoPanel.GetComponent<LobbyScene_CitizenInfoPanel>().UpdateLevelUpInfoCount(true);
        }
        else
        {
            m_pLobbyScene.m_pCitizenInfoPanel.GetComponent<LobbyScene_CitizenInfoPanel>().UpdateLevelUpInfoCount(false);
        }
    }
    public void GoldLevelUpFail(int failType)
    {
        string message = "character/lvUpByGold" + "\n" + failType;
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 오픈토벌전 랭킹 불러오기
    public void GetPvPRank()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        WebServer.Instance.StartWebRequest("pvp/getWeeklyRank", data, true, WebServer.RequestData.Type.Play);
    }
    public void GetPvPRankComplete()
    {
        if (PvPManager.GetInst().m_pPrevSeasonRankData != null)
        {
            m_pLobbyScene.m_pLobbyPvP.ClosePvPPanel();
            m_pLobbyScene.m_pLobbyPvP.OpenPvPRewardPanel();
        }
        else
        {
            m_pLobbyScene.m_pLobbyPvP.OpenPvPPanel();
        }
    }
    public void GetPvPRankFail(int failType)
    {
        string message = "pvp/getWeeklyRank" + "\n" + failType;
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion
    #region 매핑 ID/PW 등록
    public void MappingRegist(string id, string pw)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();

        data.Add("id", id);
        data.Add("pw", pw);
        WebServer.Instance.StartWebRequest("user/setIdPw", data, true, WebServer.RequestData.Type.Play);
    }
    public void MappingRegistComplete()
    {
        m_pLobbyScene.CloseMappingRegistPanel();
        m_pLobbyScene.OpenOkPanel(LanguageManager.GetInst().GetText("MAPPING_REGIST_SUCCESS"), UI_Ok.State.Normal);
    }
    public void MappingRegistFail(int failType)
    {
        string message = "user/setIdPw" + "\n" + LanguageManager.GetInst().GetText("USER_MAPPING_SET_ID_PW_" + failType);
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 매핑 ID/PW 계정 불러오기
    public void MappingGet(string id, string pw)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();

        data.Add("id", id);
        data.Add("pw", pw);
        WebServer.Instance.StartWebRequest("user/findAccount", data, true, WebServer.RequestData.Type.Play);
    }
    public void MappingGetComplete(JsonObjectCollection data, Dictionary<string, object> request)
    {
        JsonObjectCollection m_data = new JsonObjectCollection();
        m_data.Add(new JsonStringValue("id", request["id"].ToString()));
        m_data.Add(new JsonStringValue("pw", request["pw"].ToString()));
        m_pLobbyScene.OpenOkCancelPanel(LanguageManager.GetInst().GetText("MAPPING_GET_SUCCESS", data["nickName"].GetValue().ToString()), UI_OkCancel.State.MappingLogin, false, m_data);
    }
    public void MappingGetFail(int failType)
    {
        string message = "user/findAccount" + "\n" + LanguageManager.GetInst().GetText("USER_MAPPING_GET_ACCOUNT_" + failType);
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 매핑 ID/PW 계정 교체
    public void MappingLogin(string id, string pw)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();

        data.Add("id", id);
        data.Add("pw", pw);
        WebServer.Instance.StartWebRequest("user/changeAccount", data, true, WebServer.RequestData.Type.Play);
    }
    public void MappingLoginComplete()
    {
        AutoFade.LoadLevel("LoginScene");
    }
    public void MappingLoginFail(int failType)
    {
        string message = "user/changeAccount" + "\n" + LanguageManager.GetInst().GetText("USER_MAPPING_CHANGE_ACCOUNT_" + failType);
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 보상형 시나리오 보너스 광고 10 버프
    public void AdRewardPrepareBuff(int id)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();

        data.Add("id", id);
        WebServer.Instance.StartWebRequest("lobby/rewardAdPick", data, true, WebServer.RequestData.Type.Play);
    }
    public void AdRewardPrepareBuffComplete()
    {
        LobbyScene_CitizenInfoPanel citizenInfoPanel = m_pLobbyScene.m_pCitizenInfoPanel.GetComponent<LobbyScene_CitizenInfoPanel>();
        for (int i = 0; i < citizenInfoPanel.m_pExploreBack.transform.Find("Grid").childCount; i++)
        {
            citizenInfoPanel.m_pExploreBack.transform.Find("Grid").GetChild(i).GetComponent<LobbyScene_PrepareBuffContent>().CountUpdate();
        }   
        m_pLobbyScene.SetGoodsUI();
    }
    public void AdRewardPrepareBuffFail(int failType)
    {
        string message = "lobby/rewardAdPick" + "\n" + failType;
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 반다이크 포인트 가챠
    public void BanishPointGacha()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        WebServer.Instance.StartWebRequest("lobby/rewardBanish", data, true, WebServer.RequestData.Type.Play);
    }
    public void BanishPointGachaComplete()
    {
        m_pLobbyScene.SetGoodsUI();
        m_pLobbyScene.m_pLobbyAlarm.WaitMutationCheck();
        m_pLobbyScene.m_pLobbyAlarm.WaitCitizenCheck();
        m_pLobbyScene.m_pBanishPointPanel.GetComponent<LobbyScene_BanishPointPanel>().OnlyClosePanel();
        m_pLobbyScene.OpenRewardResultPanel(LobbyScene_RewardResultPanel.PanelState.BanishPointGacha, LobbyScene_RewardResultPanel.BoxType.Default);
    }
    public void BanishPointGachaFail(int failType)
    {
        string message = "lobby/rewardBanish" + "\n" + failType;
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 채널 id로 string 데이터들 한번에 가져오기
    public void GetUserNameByChannelId(List<PlayerManager.ChannelData> channels, string leaderBoardId)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        List<object> channelObj = new List<object>();

        for (int i = 0; i < channels.Count; i++)
        {

            List<object> channel = new List<object>();
            channel.Add(channels[i].m_iType);
            channel.Add(channels[i].m_strName);
            channelObj.Add(channel);

        }         
        data.Add("channel", channelObj);
        data.Add("leaderBoardId", leaderBoardId);
        WebServer.Instance.StartWebRequest("user/getNameByChannels", data, true, WebServer.RequestData.Type.Play);
    }
    public void GetUserNameByChannelIdComplete(Dictionary<string, object> request)
    {
        m_pLobbyScene.OpenTotalRankPanel(request["leaderBoardId"].ToString());
    }
    public void GetUserNameByChannelIdFail(int failType)
    {
        string message = "user/getNameByChannels" + "\n" + failType;
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 자동탐사 시작
    public void AutoExploreStart(int characterSrl, int themaId, int type)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();

        data.Add("characterSrl", characterSrl);
        data.Add("themaId", themaId);
        data.Add("type", type);

        WebServer.Instance.StartWebRequest("autoExplore/start", data, true, WebServer.RequestData.Type.Play);
    }
    public void AutoExploreStartComplete(Dictionary<string, object> request)
    {
        m_pLobbyScene.SetGoodsUI();
        m_pLobbyScene.m_pCitizenInfoPanel.GetComponent<LobbyScene_CitizenInfoPanel>().OnlyClosePanel();

        m_pLobbyScene.m_pLobbyAlarm.AutoExploreCheck();
        if (int.Parse(request["type"].ToString()) == 1)
        {
            m_pLobbyScene.OpenAutoExplorePanel(LobbyScene_AutoExploreInfoPanel.PanelState.Explore, int.Parse(request["themaId"].ToString()));
        }
        else
        {
            m_pLobbyScene.OpenAutoExplorePanel(LobbyScene_AutoExploreInfoPanel.PanelState.List, int.Parse(request["themaId"].ToString()));
        }

        int characterSrl = int.Parse(request["characterSrl"].ToString());
        for (int i = 0; i < m_pLobbyScene.m_lCharacterUnitList.Count; i++)
        {
            if (m_pLobbyScene.m_lCharacterUnitList[i].m_pCharacterOwn.m_iId == characterSrl)
            {
                LobbyScene_CharacterUnit character = m_pLobbyScene.m_lCharacterUnitList[i];
                if (m_pLobbyScene.m_pLobbyElevator.m_pElevatorInCitizen != null && character.m_pCharacterOwn.m_iId == m_pLobbyScene.m_pLobbyElevator.m_pElevatorInCitizen.m_pCharacterOwn.m_iId)
                {
                    m_pLobbyScene.m_pLobbyElevator.m_pElevatorInCitizen = null;
                    if (m_pLobbyScene.m_pLobbyElevator.m_isElevatorMoving) {
                        m_pLobbyScene.m_pLobbyElevator.m_fElevatorTimer = 0f;
                        m_pLobbyScene.m_pLobbyElevator.m_isElevatorMoving = false;
                        m_pLobbyScene.m_pLobbyElevator.ElevatorLeaveNextMoveCheck();
                    }
                }
                for(int j = 0; j < m_pLobbyScene.m_pLobbyElevator.m_lElevatorWaitCitizenList.Count; j++) {
                    if (character.m_pCharacterOwn.m_iId == m_pLobbyScene.m_pLobbyElevator.m_lElevatorWaitCitizenList[j].m_pCharacterOwn.m_iId) {
                        m_pLobbyScene.m_pLobbyElevator.m_lElevatorWaitCitizenList.RemoveAt(j);
                        m_pLobbyScene.m_pLobbyElevator.ElevatorLeaveNextMoveCheck();
                        break;
                    }
                }
                Destroy(character.gameObject);
                m_pLobbyScene.m_lCharacterUnitList.RemoveAt(i);
                break;
            }
        }
    }
    public void AutoExploreStartFail(int failType)
    {
        string message = "autoExplore/start" + "\n" + failType;
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 자동 탐사 실시간 업데이트
    public void AutoExploreUpdate(List<MapManager.AutoExploreInfo> autoExplores, int type)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();

        List<object> autoExploreDatas = new List<object>();
        for (int i = 0; i < autoExplores.Count; i++)
        {
            Dictionary<string, object> autoExploreData = new Dictionary<string, object>();
            autoExploreData.Add("characterSrl", autoExplores[i].m_iCharacterSrl);
            autoExploreData.Add("themaId", autoExplores[i].m_iThemaId);
            autoExploreDatas.Add(autoExploreData);
        }
        data.Add("autoExploreDatas", autoExploreDatas);
        data.Add("type", type);
        WebServer.Instance.StartWebRequest("autoExplore/check", data, true, WebServer.RequestData.Type.Play);
    }
    public void AutoExploreUpdateComplete(JsonObjectCollection data, Dictionary<string, object> request)
    {
        int type = int.Parse(request["type"].ToString());
        if (type == 1)
        {
            List<object> autoExploreDatas = (List<object>)request["autoExploreDatas"];
            for (int j = 0; j < autoExploreDatas.Count; j++)
            {
                Dictionary<string, object> autoExploreData = (Dictionary<string, object>)autoExploreDatas[j];

                int themeId = int.Parse(autoExploreData["themaId"].ToString());
                m_pLobbyScene.CloseMapSelectPanel();
                m_pLobbyScene.OpenAutoExplorePanel(LobbyScene_AutoExploreInfoPanel.PanelState.Explore, themeId);
                break;

            }

        }
        else if (type == 2)
        {
            List<object> autoExploreDatas = (List<object>)request["autoExploreDatas"];
            for (int j = 0; j < autoExploreDatas.Count; j++)
            {
                Dictionary<string, object> autoExploreData = (Dictionary<string, object>)autoExploreDatas[j];

                int themeId = int.Parse(autoExploreData["themaId"].ToString());
                m_pLobbyScene.CloseAutoExploreListPanel();
                m_pLobbyScene.OpenAutoExplorePanel(LobbyScene_AutoExploreInfoPanel.PanelState.List, themeId);
                break;

            }
        }
        else if (type == 3)
        {
            LobbyScene_AutoExploreInfoPanel panel = m_pLobbyScene.m_pAutoExplorePanel.GetComponent<LobbyScene_AutoExploreInfoPanel>();
            panel.SetSecondUpdateLock(false);
            panel.CharacterStateUpdate();
        }
        else if (type == 4)
        {
            m_pLobbyScene.OpenMapSelectPanel();
        }
        else if (type == 5)
        {
            m_pLobbyScene.OpenAutoExploreListPanel();
        }
    }
    public void AutoExploreUpdateFail(int failType)
    {
        string message = "autoExplore/check" + "\n" + failType;
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 국가 코드 변경
    public void SetNationCode(int nationCode)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();

        data.Add("countryCode", nationCode);
        WebServer.Instance.StartWebRequest("user/updateCountryCode", data, true, WebServer.RequestData.Type.Play);
    }
    public void SetNationCodeComplete()
    {
        m_pLobbyScene.m_pNationSelectPanel.GetComponent<LobbyScene_FlagSelectPanel>().NowFlagSet();
    }
    public void SetNationCodeFail(int failType)
    {
        string message = "user/updateCountryCode" + "\n" + failType;
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 탐사 복귀 시작
    public void AutoExploreReturnStart(int characterSrl, int themaId)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();

        data.Add("characterSrl", characterSrl);
        data.Add("themaId", themaId);

        WebServer.Instance.StartWebRequest("autoExplore/return", data, true, WebServer.RequestData.Type.Play);
    }
    public void AutoExploreReturnStartComplete()
    {
        m_pLobbyScene.m_pAutoExplorePanel.GetComponent<LobbyScene_AutoExploreInfoPanel>().SetSecondUpdateLock(false);
        m_pLobbyScene.m_pAutoExplorePanel.GetComponent<LobbyScene_AutoExploreInfoPanel>().CharacterStateUpdate();
    }
    public void AutoExploreReturnStartFail(int failType)
    {
        string message = "autoExplore/return" + "\n" + failType;
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 탐사 재도전
    public void AutoExploreReExplore(int characterSrl, int themaId)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();

        data.Add("characterSrl", characterSrl);
        data.Add("themaId", themaId);

        WebServer.Instance.StartWebRequest("autoExplore/reExplore", data, true, WebServer.RequestData.Type.Play);
    }
    public void AutoExploreReExploreComplete()
    {
        m_pLobbyScene.m_pAutoExplorePanel.GetComponent<LobbyScene_AutoExploreInfoPanel>().SetSecondUpdateLock(false);
        m_pLobbyScene.m_pAutoExplorePanel.GetComponent<LobbyScene_AutoExploreInfoPanel>().CharacterStateUpdate();
    }
    public void AutoExploreReExploreFail(int failType)
    {
        string message = "autoExplore/reExplore" + "\n" + failType;
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 자동 탐사 복귀 완료.
    public void AutoExploreReturnEnd(int characterSrl, int themaId)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();

        data.Add("characterSrl", characterSrl);
        data.Add("themaId", themaId);

        WebServer.Instance.StartWebRequest("autoExplore/end", data, true, WebServer.RequestData.Type.Play);
    }
    public void AutoExploreReturnEndComplete(Dictionary<string, object> request)
    {
        for (int i = 0; i < PlayerManager.GetInst().m_lCharacterList.Count; i++)
        {
            if (PlayerManager.GetInst().m_lCharacterList[i].m_iId == int.Parse(request["characterSrl"].ToString()))
            {
                GameObject newCharacterObj = Instantiate(m_pLobbyScene.m_pCharacterUnitRes);
                newCharacterObj.GetComponent<LobbyScene_CharacterUnit>().Init(PlayerManager.GetInst().m_lCharacterList[i], m_pLobbyScene);
                newCharacterObj.GetComponent<LobbyScene_CharacterUnit>().SetStartState();
                m_pLobbyScene.m_lCharacterUnitList.Add(newCharacterObj.GetComponent<LobbyScene_CharacterUnit>());
                PlayerManager.GetInst().m_lExploreWaitList.Add(PlayerManager.GetInst().m_lCharacterList[i]);
                break;
            }
        }
        if (m_pLobbyScene.m_pAutoExplorePanel.activeSelf)
        {
            m_pLobbyScene.m_pBlackBG.SetActive(false);
            m_pLobbyScene.m_pAutoExplorePanel.SetActive(false);
        }
        m_pLobbyScene.m_isAutoExploreReturnEndCheck = true;
        m_pLobbyScene.m_pLobbyAlarm.AutoExploreCheck();
        m_pLobbyScene.m_pLobbyAlarm.ExploreWaitCharacterCheck();
    }
    public void AutoExploreReturnEndFail(int failType)
    {
        string message = "autoExplore/end" + "\n" + failType;
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 자동 탐사 즉시 복귀
    public void AutoExploreFastReturnEnd(int characterSrl, int themaId)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();

        data.Add("characterSrl", characterSrl);
        data.Add("themaId", themaId);

        WebServer.Instance.StartWebRequest("autoExplore/fastReturn", data, true, WebServer.RequestData.Type.Play);
    }
    public void AutoExploreFastReturnEndComplete(Dictionary<string, object> request)
    {
        for (int i = 0; i < PlayerManager.GetInst().m_lCharacterList.Count; i++)
        {
            if (PlayerManager.GetInst().m_lCharacterList[i].m_iId == int.Parse(request["characterSrl"].ToString()))
            {
                GameObject newCharacterObj = Instantiate(m_pLobbyScene.m_pCharacterUnitRes);
                newCharacterObj.GetComponent<LobbyScene_CharacterUnit>().Init(PlayerManager.GetInst().m_lCharacterList[i], m_pLobbyScene);
                newCharacterObj.GetComponent<LobbyScene_CharacterUnit>().SetStartState();
                m_pLobbyScene.m_lCharacterUnitList.Add(newCharacterObj.GetComponent<LobbyScene_CharacterUnit>());
                PlayerManager.GetInst().m_lExploreWaitList.Add(PlayerManager.GetInst().m_lCharacterList[i]);
                break;
            }
        }
        m_pLobbyScene.SetGoodsUI();
        m_pLobbyScene.m_pBlackBG.SetActive(false);
        m_pLobbyScene.m_pAutoExplorePanel.SetActive(false);
        m_pLobbyScene.m_pLobbyAlarm.AutoExploreCheck();
        m_pLobbyScene.m_pLobbyAlarm.ExploreWaitCharacterCheck();
    }
    public void AutoExploreFastReturnEndFail(int failType)
    {
        string message = "autoExplore/fastReturn" + "\n" + failType;
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 자동 탐사 부활 하기
    public void AutoExploreRevival(int characterSrl, int themaId)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();

        data.Add("characterSrl", characterSrl);
        data.Add("themaId", themaId);

        WebServer.Instance.StartWebRequest("autoExplore/resurrection", data, true, WebServer.RequestData.Type.Play);
    }
    public void AutoExploreRevivalComplete()
    {
        m_pLobbyScene.m_pAutoExplorePanel.GetComponent<LobbyScene_AutoExploreInfoPanel>().SetSecondUpdateLock(false);
        m_pLobbyScene.m_pAutoExplorePanel.GetComponent<LobbyScene_AutoExploreInfoPanel>().CharacterStateUpdate();
    }
    public void AutoExploreRevivalFail(int failType)
    {
        string message = "autoExplore/resurrection" + "\n" + failType;
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 자동 탐사 시민 포기 하기
    public void AutoExploreGiveUp(int characterSrl,int themaId)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();

        data.Add("characterSrl", characterSrl);
        data.Add("themaId", themaId);

        WebServer.Instance.StartWebRequest("autoExplore/giveup", data, true, WebServer.RequestData.Type.Play);
    }
    public void AutoExploreGiveUpComplete(Dictionary<string, object> request)
    {
        for (int i = 0; i < PlayerManager.GetInst().m_lCharacterList.Count; i++)
        {
            if (PlayerManager.GetInst().m_lCharacterList[i].m_iId == int.Parse(request["characterSrl"].ToString()))
            {
                GameObject newCharacterObj = Instantiate(m_pLobbyScene.m_pCharacterUnitRes);
                newCharacterObj.GetComponent<LobbyScene_CharacterUnit>().Init(PlayerManager.GetInst().m_lCharacterList[i], m_pLobbyScene);
                newCharacterObj.GetComponent<LobbyScene_CharacterUnit>().SetStartState();
                m_pLobbyScene.m_lCharacterUnitList.Add(newCharacterObj.GetComponent<LobbyScene_CharacterUnit>());
                PlayerManager.GetInst().m_lExploreWaitList.Add(PlayerManager.GetInst().m_lCharacterList[i]);
                break;
            }
        }
        m_pLobbyScene.m_pBlackBG.SetActive(false);
        m_pLobbyScene.m_pAutoExplorePanel.SetActive(false);
        m_pLobbyScene.m_pLobbyAlarm.AutoExploreCheck();
        m_pLobbyScene.m_pLobbyAlarm.ExploreWaitCharacterCheck();
    }
    public void AutoExploreGiveUpFail(int failType)
    {
        string message = "autoExplore/giveup" + "\n" + failType;
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 챌린지 보상 획득
    public void ChallengeRewardGet(int themaId, int rewardId)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("themaId", themaId);
        data.Add("challengeReward", rewardId);
        WebServer.Instance.StartWebRequest("lobby/rewardChallenge", data, true, WebServer.RequestData.Type.Play);
    }
    public void ChallengeRewardGetComplete()
    {
        m_pLobbyScene.CloseMapSelectPanel();
        m_pLobbyScene.OpenRewardResultPanel(LobbyScene_RewardResultPanel.PanelState.ChallengeReward, LobbyScene_RewardResultPanel.BoxType.Default);
    }
    public void ChallengeRewardGetFail(int failType)
    {
        string message = "lobby/rewardChallenge" + "\n" + failType;
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 지급받지 못한 인앱 아이템들 재지급 요청
    public void RemainInAppProductGet()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        List<object> products = new List<object>();
        for (int i = 0; i < InAppManager.Instance.m_lBuyProductData.Count; i++)
        {
            Dictionary<string, object> product = new Dictionary<string, object>();

            product.Add("id", MarketManager.GetInst().GetMarketSaleData(InAppManager.Instance.m_lBuyProductData[i].m_strProductId).m_iId);
            product.Add("inAppPaidObj", InAppManager.Instance.m_lBuyProductData[i].m_strInAppPaidObj);
            int platformType = 0;
#if ChemiCBT
            platformType = (int)PlayerManager.Type.GOOGLE_MARKET;
#elif ChemiStore
            platformType = (int)PlayerManager.Type.ONE_STORE;
#else
            platformType = (int)PlayerManager.Type.GOOGLE_MARKET;
#endif
            product.Add("platformType", platformType);
            products.Add(product);
        }
        data.Add("products", products);

        WebServer.Instance.StartWebRequest("lobby/rePayment", data, true, WebServer.RequestData.Type.Play);
    }
    public void RemainInAppProductGetComplete(Dictionary<string, object> request)
    {
        List<object> products = (List<object>)request["products"];
        for (int i = 0; i < products.Count; i++)
        {
            Dictionary<string, object> product = (Dictionary<string, object>)products[i];
            InAppManager.Instance.ConfirmPendingPurchase(MarketManager.GetInst().GetMarketSaleData(int.Parse(product["id"].ToString())).m_strInAppName);
        }

        string message = LanguageManager.GetInst().GetText("INAPP_FAIL_ITEM_STORAGE_GET");
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
        m_pLobbyScene.LobbySceneStepCheck();
    }
    public void RemainInAppProductGetFail(int failType)
    {
        string message = "lobby/rePayment" + "\n" + failType;
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 목표 미션 보상 받기
    public void GetGuideMissionReward(int id)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();

        data.Add("tutorialDepth", id);

        WebServer.Instance.StartWebRequest("lobby/rewardTutorial", data, true, WebServer.RequestData.Type.Play);
    }
    public void GetGuideMissionRewardComplete(Dictionary<string,object> request)
    {
        m_pLobbyScene.CloseMissionPanel();
        GuideManager.GuideStepData rewardData = GuideManager.GetInst().GetGuideStepData(int.Parse(request["tutorialDepth"].ToString()));
        if (rewardData.m_iRewardType == 1)
        {
            m_pLobbyScene.OpenRewardResultPanel(LobbyScene_RewardResultPanel.PanelState.GuideMissionReward, LobbyScene_RewardResultPanel.BoxType.Gold);
        }
        if (rewardData.m_iRewardType == 2)
        {
            m_pLobbyScene.OpenRewardResultPanel(LobbyScene_RewardResultPanel.PanelState.GuideMissionReward, LobbyScene_RewardResultPanel.BoxType.Ruby);
        }
    }
    public void GetGuideMissionRewardFail(int failType)
    {
        string message = "lobby/rewardTutorial" + "\n" + failType;
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 쿠폰 정보 입력하기
    public void CouponInput(string code)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("coupon", code);
        WebServer.Instance.StartWebRequest("lobby/rewardCoupon", data, true, WebServer.RequestData.Type.Play);
    }
    public void CouponInputComplete()
    {
        string message = LanguageManager.GetInst().GetText("COUPON_SUCCESS");
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    public void CouponInputFail(int failType)
    {
        string message = LanguageManager.GetInst().GetText("COUPON_INPUT_FAIL_" + failType);
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 출격 골드 모으기
    public void RewardCoinPick()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        WebServer.Instance.StartWebRequest("lobby/rewardCoinPick", data, true, WebServer.RequestData.Type.Play);
    }
    public void RewardCoinPickComplete(JsonObjectCollection recvData)
    {
        LobbyScene_CitizenInfoPanel citizenInfoPanel = m_pLobbyScene.m_pCitizenInfoPanel.GetComponent<LobbyScene_CitizenInfoPanel>();
        for (int i = 0; i < citizenInfoPanel.m_pExploreBack.transform.Find("Grid").childCount; i++)
        {
            citizenInfoPanel.m_pExploreBack.transform.Find("Grid").GetChild(i).GetComponent<LobbyScene_PrepareBuffContent>().CountUpdate();
        }
        m_pLobbyScene.SetGoodsUI();

        Dictionary<int, int> goldGetBuff = new Dictionary<int, int>();

        JsonArrayCollection rewards = (JsonArrayCollection)recvData["rewards"];
        for (int i = 0; i < rewards.Count; i++)
        {
            JsonObjectCollection reward = (JsonObjectCollection)rewards[i];
            if (int.Parse(reward["type"].GetValue().ToString()) == (int)RewardManager.Type.PrepareBuff)
            {
                int prepareBuffId = int.Parse(reward["refId"].GetValue().ToString());
                int getCount = int.Parse(reward["ref"].GetValue().ToString());
                if (goldGetBuff.ContainsKey(prepareBuffId))
                {
                    goldGetBuff[prepareBuffId] += getCount;
                }
                else
                {
                    goldGetBuff.Add(prepareBuffId, getCount);

                }
            }
        }

        foreach (KeyValuePair<int, int> buffData in goldGetBuff)
        {
            for (int j = 0; j < citizenInfoPanel.m_pExploreBack.transform.Find("Grid").childCount; j++)
            {
                LobbyScene_PrepareBuffContent prepareBuffContent = citizenInfoPanel.m_pExploreBack.transform.Find("Grid").GetChild(j).GetComponent<LobbyScene_PrepareBuffContent>();
                if (prepareBuffContent.m_pPrepareBuff.m_iId == buffData.Key)
                {
                    prepareBuffContent.GetEffect(buffData.Value);
                    break;
                }
            }			
        }

        citizenInfoPanel.PrepareGachaGoldUpdate();
    }
    public void RewardCoinPickFail(int failType)
    {
        string message = "lobby/rewardCoinPick" + "\n" + failType;
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 우편함 카운터 확인
    public void PostCntUpdate()
    {
        Dictionary<string, object> data = new Dictionary<string,object>();
        WebServer.Instance.StartWebRequest("lobby/postCounter", data, false, WebServer.RequestData.Type.Play);
    }

    public void PostCntUpdateComplete(JsonObjectCollection data)
    {
        if (StorageManager.GetInst().m_iOldStorageCount != int.Parse(data["postCnt"].GetValue().ToString()))
        {
            m_pLobbyScene.SetGoodsUI();
            m_pLobbyScene.m_pLobbyAlarm.WaitMutationCheck();
            m_pLobbyScene.m_pLobbyAlarm.WaitCitizenCheck();

            int buyMarketId = PhoneManager.Instance.buyData.m_iId;
            MarketManager.GetInst().GetMarketSaleData(buyMarketId).m_iNowBuyCnt++;
            MarketManager.GetInst().GetMarketSaleData(buyMarketId).m_iRefreshTs = SubUtill.GetServerTime();
            PhoneManager.Instance.buyData = null;
            m_pLobbyScene.StorageCountUpdate();
            m_pLobbyScene.OpenOkPanel(LanguageManager.GetInst().GetText("INAPP_SUCCESS_POST"), UI_Ok.State.PaySuccess_OpenMail);
            m_pLobbyScene.CloseLoadingPanel();
        }

        else
        {
            PhoneManager.Instance.StartPostCountUpdate();
        }
    }
    public void PostCntUpdateFail(int failType)
    {
        string message = "lobby/postCounter" + "\n" + failType;
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }

    #endregion

    #region 다회차 이벤트 보상 획득
    public void GetCollectionReward(int _srl)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("eventSrl", _srl);

        WebServer.Instance.StartWebRequest("lobby/rewardCollection", data, true, WebServer.RequestData.Type.Play);
    }

    public void GetCollectionRewardSuccess()
    {
        m_pLobbyScene.collectionEventPanel.Hide();
        m_pLobbyScene.SetGoodsUI();
        m_pLobbyScene.m_pLobbyAlarm.WaitMutationCheck();
        m_pLobbyScene.m_pLobbyAlarm.WaitCitizenCheck();
        m_pLobbyScene.OpenRewardResultPanel(LobbyScene_RewardResultPanel.PanelState.CollectionEvent, LobbyScene_RewardResultPanel.BoxType.Default);
    }

    public void GetCollectionRewardFail(int failType)
    {
        string message = "lobby/rewardCollection" + "\n" + failType;
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 캐릭터별 보상 정보 획득
    public void GetCharacterReward(int _characterId, int _id)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("characterId", _characterId);
        data.Add("id", _id);

        WebServer.Instance.StartWebRequest("lobby/rewardCharacter", data, true, WebServer.RequestData.Type.Play);
    }

    public void GetCharacterRewardSuccess()
    {
        m_pLobbyScene.collectionRewardPanel.Hide();
        m_pLobbyScene.SetGoodsUI();
        m_pLobbyScene.m_pLobbyAlarm.WaitMutationCheck();
        m_pLobbyScene.m_pLobbyAlarm.WaitCitizenCheck();
        m_pLobbyScene.OpenRewardResultPanel(LobbyScene_RewardResultPanel.PanelState.CollectionCharacter, LobbyScene_RewardResultPanel.BoxType.Default);
    }

    public void GetCharacterRewardFail(int failType)
    {
        string message = "lobby/rewardCharacter" + "\n" + failType;
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion

    #region 연작 보상 받기
    public void GetSetCharacterReward(int _id)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("id", _id);

        WebServer.Instance.StartWebRequest("lobby/rewardSetCharacter", data, true, WebServer.RequestData.Type.Play);
    }

    public void GetSetCharacterRewardSuccess()
    {
        m_pLobbyScene.collectionRewardPanel.Hide();
        m_pLobbyScene.SetGoodsUI();
        m_pLobbyScene.m_pLobbyAlarm.WaitMutationCheck();
        m_pLobbyScene.m_pLobbyAlarm.WaitCitizenCheck();
        m_pLobbyScene.OpenRewardResultPanel(LobbyScene_RewardResultPanel.PanelState.CollectionCharacter, LobbyScene_RewardResultPanel.BoxType.Default);
    }

    public void GetSetCharacterRewardFail(int failType)
    {
        string message = "lobby/rewardSetCharacter" + "\n" + failType;
        m_pLobbyScene.OpenOkPanel(message, UI_Ok.State.Normal);
    }
    #endregion
}
