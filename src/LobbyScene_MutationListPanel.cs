using UnityEngine;
using UnityEngine.UI.ReuseGridExtensions;

/// <summary>
/// The mutations waiting outside, in a reuse grid; each can be taken into a cure slot or banished.
/// </summary>
public class LobbyScene_MutationListPanel : MonoBehaviour
{
    public enum PanelState
    {
        InComeWait,     // from the alarm: a free cure slot is found for the chosen mutation
        SlotEntry,      // from a free cure slot: the chosen mutation goes into that slot
    }

    public UIReuseGrid m_pReuseGrid;

    LobbyScene_Controller m_pLobbyScene;
    PanelState m_ePanelState = PanelState.InComeWait;

    // isRefresh: the list is rebuilt where it was scrolled to (after an entry); else from the top.
    public void OpenPanel(PanelState state, bool isRefresh)
    {
        m_pLobbyScene = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
        m_ePanelState = state;
        gameObject.SetActive(true);
        transform.Find("Title").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("MUTATION_LIST");

        int count = 0;
        m_pReuseGrid.ClearItem(false);
        for (int i = 0; i < PlayerManager.GetInst().m_lWaitCharacterList.Count; i++)
        {
            CharacterManager.CharacterOwn character = PlayerManager.GetInst().m_lWaitCharacterList[i];
            if (character.m_pData.m_iGrade == 1)
            {
                LobbyScene_MutationListContent.MutationListItemCellData data = new LobbyScene_MutationListContent.MutationListItemCellData();
                data.m_pCharacterOwn = character;
                m_pReuseGrid.AddItem(data, false);
                count++;
            }
        }
        m_pReuseGrid.UpdateAllCellData();
        if (!isRefresh)
        {
            m_pReuseGrid.transform.parent.GetComponent<UIScrollView>().SetDragAmount(0f, 0f, false);
        }
        transform.Find("Empty").gameObject.SetActive(count == 0);
    }

    /// <summary>
    /// Puts the mutation into a cure slot: the slot chosen before, or the first free slot of an
    /// open cure floor.
    /// </summary>
    public void EntryMutation(CharacterManager.CharacterOwn mutation)
    {
        m_pLobbyScene.m_pSelectCharacter = mutation;
        if (m_ePanelState == PanelState.SlotEntry && m_pLobbyScene.m_pSelectSlot != null && m_pLobbyScene.m_pSelectSlot.m_pCharacterOwn == null)
        {
            m_pLobbyScene.m_pLobbyWebRequest.RoomSlotEntry(true);
            return;
        }
        for (int i = 0; i < m_pLobbyScene.m_pRooms.transform.childCount; i++)
        {
            LobbyScene_Room room = m_pLobbyScene.m_pRooms.transform.GetChild(i).GetComponent<LobbyScene_Room>();
            if (!room.m_pFloorData.m_isLock && room.GetRoomType() == LobbyScene_Room.RoomType.Cure && room.GetEmptySlot() != null)
            {
                m_pLobbyScene.m_pSelectRoom = room;
                m_pLobbyScene.m_pSelectSlot = room.GetEmptySlot();
                m_pLobbyScene.m_pLobbyWebRequest.RoomSlotEntry(false);
                return;
            }
        }
        m_pLobbyScene.OpenOkPanel(LanguageManager.GetInst().GetText("CURE_SLOT_FULL"), UI_Ok.State.Normal);
    }

    public void BanishMutation(CharacterManager.CharacterOwn mutation)
    {
        m_pLobbyScene.m_pSelectCharacter = mutation;
        m_pLobbyScene.OpenBanishOkCancel(LanguageManager.GetInst().GetText("BANISH_MUTATION"), mutation.m_pData.m_strName, UI_BanishOkCancel.State.WaitMutationKick, true);
    }

    public void AllBanishBtn()
    {
        m_pLobbyScene.OpenBanishOkCancel(LanguageManager.GetInst().GetText("BANISH_ALL_MUTATION"), string.Empty, UI_BanishOkCancel.State.MutationAllRemove, true);
    }

    public void ClosePanel()
    {
        GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>().m_pBlackBG.SetActive(false);
        gameObject.SetActive(false);
    }
}
