using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class LobbyScene_Controller : MonoBehaviour
{
    public int autoExploreResurrectionThema;
    public CharacterExplainPanel characterExplainPanel;
    public CollectionEventPanel collectionEventPanel;
    public CollectionRewardPanel collectionRewardPanel;
    public LobbyScene_ItemExplainPanel itemExplainPanel;
    public bool m_isAutoExploreReturnEndCheck;
    public List<LobbyScene_CharacterUnit> m_lCharacterUnitList;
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
    public GameObject m_pItemListPanel;
    public LobbyScene_AlarmList m_pLobbyAlarm;
    public LobbyScene_Elevator m_pLobbyElevator;
    public LobbyScene_PvPControl m_pLobbyPvP;
    public GameObject m_pLobbyRandomAdBoxObj;
    public LobbyScene_WebRequest m_pLobbyWebRequest;
    public GameObject m_pMapSelectPanel;
    public object m_pMarketPanel;
    public GameObject m_pMissionPanel;
    public GameObject m_pMutationListPanel;
    public GameObject m_pNationSelectPanel;
    public GameObject m_pOccupationCitizenListPanel;
    public GameObject m_pRoomPanel;
    public GameObject m_pRooms;
    public CharacterManager.CharacterOwn m_pSelectCharacter;
    public List<CharacterManager.CharacterOwn> m_pSelectCharacterList;
    public LobbyScene_Room m_pSelectRoom;
    public LobbyScene_RoomSlot m_pSelectSlot;
    public void AddNextRoom() { }
    public void CitizenExitShelterMove(List<int> srls) { }
    public void CitizenHpCheck() { }
    public void CitizenSlotEntryMove() { }
    public void CitizenSlotExitMove() { }
    public void CitizenTouchAbleUpdate() { }
    public void CloseAutoExploreListPanel() { }
    public void CloseCitizenInfoPanel() { }
    public void CloseCitizenListPanel() { }
    public void CloseEquipItemListPanel() { }
    public void CloseExploreFindListPanel() { }
    public void CloseItemRecipeListPanel() { }
    public void CloseLoadingPanel() { }
    public void CloseMapSelectPanel() { }
    public void CloseMappingRegistPanel() { }
    public void CloseMarketPanel() { }
    public void CloseMissionPanel() { }
    public void CloseMutationListPanel() { }
    public void ClosePromoCodeInputPanel() { }
    public void CloseRoomPanel() { }
    public void CloseStorageListPanel() { }
    public void CloseUnLockRoomPanel() { }
    public void CreateTimeCheck() { }
    public void ExploreReturnMove() { }
    public void FloorUnlockStateCheck() { }
    public LobbyScene_Room GetRoomById(int m_iId) { return default; }
    public LobbyScene_Room GetRoomByNowFloor(int m_iNowFloor) { return default; }
    public void GettingGoldEffect(Vector3 position, int p1, int p2, int p3, int p4, int p5) { }
    public void GuideFocusOff(Transform transform) { }
    public void GuideFocusOn(Transform transform, bool p1) { }
    public void LobbySceneStepCheck() { }
    public void MakeLobbyRandomAdBox() { }
    public void MutationSlotDelete() { }
    public void OpenAutoExploreListPanel() { }
    public void OpenAutoExplorePanel(LobbyScene_AutoExploreInfoPanel.PanelState List, int autoExploreResurrectionThema) { }
    public void OpenBanishPointPanel(LobbyScene_BanishPointPanel.PanelState InsideCitizenList) { }
    public void OpenCitizenInfoPanel(LobbyScene_CitizenInfoPanel.PanelState AutoExpore) { }
    public void OpenCreditsPanel() { }
    public void OpenDailyRewardPanel(bool p0) { }
    public void OpenDecomposeItemList(bool p0, bool p1) { }
    public void OpenEquipItemListPanel(object p0) { }
    public void OpenExploreFindListPanel(bool p0, LobbyScene_ExploreReturnPanel.Type Normal, object p2) { }
    public void OpenGuideListPanel(LobbyScene_GuideListPanel.PanelState Option) { }
    public void OpenItemListPanel(bool p0, LobbyScene_InventoryPanel.Type Normal, LobbyScene_InventoryPanel.PanelState m_ePanelState) { }
    public void OpenItemRecipeGetPanel() { }
    public void OpenLanguagePanel() { }
    public void OpenLoadingPanel(string str) { }
    public void OpenMapSelectPanel() { }
    public void OpenMappingLoginPanel() { }
    public void OpenMappingRegistPanel() { }
    public void OpenMissionPanel(bool p0) { }
    public void OpenMutationListPanel(LobbyScene_MutationListPanel.PanelState InComeWait, bool p1) { }
    public void OpenNationSelectPanel() { }
    public void OpenOccuatpionCitizenListPanel(object p0) { }
    public void OpenOccupationPanel() { }
    public void OpenOkCancelPanel(string p0, UI_OkCancel.State DropOut) { }
    public void OpenOkCancelPanel(string p0, UI_OkCancel.State GoogleMapping, bool p2, JsonObjectCollection p3) { }
    public void OpenOkCancelPanel(string p0, UI_OkCancel.State InventoryUp, bool p2) { }
    public void OpenOkPanel(string str, UI_Ok.State state) { }
    public void OpenPanelAnimation(GameObject m_pCouponPanel) { }
    public void OpenProductItemResultPanel(int itemId) { }
    public void OpenPromoCodeInputPanel() { }
    public void OpenRewardResultPanel(LobbyScene_RewardResultPanel.PanelState Storage, LobbyScene_RewardResultPanel.BoxType Default) { }
    public void OpenRoomPanel(object p0) { }
    public void OpenSettingPanel() { }
    public void OpenStorageListPanel() { }
    public void OpenTotalRankPanel(string p0) { }
    public void RandomCreateGold() { }
    public void SetActiveCollectionEventButton(bool p0) { }
    public void SetCitizenCount() { }
    public void SetGoodsUI() { }
    public void SetRoomScrollLock(bool p0) { }
    public void ShelterCreateGoldRoomCheck() { }
    public void StorageCountUpdate() { }
    public void StorageNewUpdate(bool p0) { }
}
