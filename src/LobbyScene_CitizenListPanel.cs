/*
 * One panel serves four lists, chosen by PanelState. OpenPanel fills the reuse grid from
 * GetCitizens for that state. SelectCitizen and BanishCitizen read the same state to decide what a
 * choice does. Cells call back into these methods. Each stores the chosen citizen as the
 * controller's selection first, because the panels and requests it triggers read that selection.
 * SetPanelState changes the state without rebuilding the list.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI.ReuseGridExtensions;

/// <summary>
/// A list of citizens in a reuse grid: those inside, those waiting outside, those back from
/// exploring, or the free ones to put in the selected slot. Choosing one does what the list is for.
/// </summary>
public class LobbyScene_CitizenListPanel : MonoBehaviour
{
    public enum PanelState
    {
        Inside,
        Wait,
        ExploreWait,
        SlotEntry,
    }

    public UIReuseGrid m_pReuseGrid;

    LobbyScene_Controller m_pLobbyScene;
    PanelState m_ePanelState = PanelState.Inside;

    public void SetPanelState(PanelState state)
    {
        m_ePanelState = state;
    }

    public void OpenPanel(PanelState state)
    {
        m_pLobbyScene = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
        m_ePanelState = state;
        gameObject.SetActive(true);
        // The title key comes from the state name in upper case; for example, ExploreWait gives
        // CITIZEN_LIST_EXPLOREWAIT.
        transform.Find("Title").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("CITIZEN_LIST_" + state.ToString().ToUpper());
        // Banishing all is offered only in the list of citizens waiting outside.
        transform.Find("AllBanishBtn").gameObject.SetActive(state == PanelState.Wait);

        List<CharacterManager.CharacterOwn> citizens = GetCitizens();
        // The grid is emptied and refilled with one item per citizen on each open.
        m_pReuseGrid.ClearItem(false);
        for (int i = 0; i < citizens.Count; i++)
        {
            LobbyScene_CitizenListContent.CitizenListItemCellData data = new LobbyScene_CitizenListContent.CitizenListItemCellData();
            data.m_pCharacterOwn = citizens[i];
            m_pReuseGrid.AddItem(data, false);
        }
        m_pReuseGrid.UpdateAllCellData();
        // The Empty mark shows only when the chosen list has no citizens.
        transform.Find("Empty").gameObject.SetActive(citizens.Count == 0);
    }

    List<CharacterManager.CharacterOwn> GetCitizens()
    {
        List<CharacterManager.CharacterOwn> citizens = new List<CharacterManager.CharacterOwn>();
        PlayerManager player = PlayerManager.GetInst();
        switch (m_ePanelState)
        {
            // Inside and SlotEntry both keep grade 2 characters that are not on auto-exploration.
            // For example, a citizen working on a floor is listed as Inside but not as SlotEntry.
            case PanelState.Inside:
            case PanelState.SlotEntry:
                for (int i = 0; i < player.m_lCharacterList.Count; i++)
                {
                    CharacterManager.CharacterOwn character = player.m_lCharacterList[i];
                    if (character.m_pData.m_iGrade != 2 || m_pLobbyScene.IsAutoExploring(character.m_iId))
                    {
                        continue;
                    }
                    // Only citizens free of work and of the door can be put in a slot.
                    if (m_ePanelState == PanelState.SlotEntry && (character.m_iFloorId != 0 || player.m_lExploreWaitList.Contains(character)))
                    {
                        continue;
                    }
                    citizens.Add(character);
                }
                break;
            case PanelState.Wait:
                // Only grade 2 characters of the waiting list are shown.
                for (int i = 0; i < player.m_lWaitCharacterList.Count; i++)
                {
                    if (player.m_lWaitCharacterList[i].m_pData.m_iGrade == 2)
                    {
                        citizens.Add(player.m_lWaitCharacterList[i]);
                    }
                }
                break;
            case PanelState.ExploreWait:
                // The explore-wait list is taken whole, with no grade filter.
                citizens.AddRange(player.m_lExploreWaitList);
                break;
        }
        return citizens;
    }

    // What choosing a citizen of the list does, by what the list is for.
    public void SelectCitizen(CharacterManager.CharacterOwn character)
    {
        // Set first, because the info panel, the explore-return panel and the requests read the
        // controller's selection.
        m_pLobbyScene.m_pSelectCharacter = character;
        switch (m_ePanelState)
        {
            case PanelState.Inside:
                gameObject.SetActive(false);
                m_pLobbyScene.OpenCitizenInfoPanel(LobbyScene_CitizenInfoPanel.PanelState.Normal);
                break;
            case PanelState.Wait:
                // Choosing a waiting citizen takes it in at once; the list stays open.
                m_pLobbyScene.m_pLobbyWebRequest.CitizenConvertInside(character.m_iId);
                break;
            case PanelState.ExploreWait:
                gameObject.SetActive(false);
                m_pLobbyScene.OpenExploreFindListPanel(true, LobbyScene_ExploreReturnPanel.Type.Normal, LobbyScene_ExploreReturnPanel.PanelState.CitizenList);
                break;
            case PanelState.SlotEntry:
                // The slot comes from the controller's selected room and slot, set earlier by
                // TapSlot.
                m_pLobbyScene.m_pLobbyWebRequest.RoomSlotEntry(true);
                break;
        }
    }

    // Banishing one citizen from the list; the list comes back after the banish point panel.
    public void BanishCitizen(CharacterManager.CharacterOwn character)
    {
        m_pLobbyScene.m_pSelectCharacter = character;
        // The waiting list banishes as WaitCitizenKick; the last argument marks the banish as
        // coming from a list.
        UI_BanishOkCancel.State state = (m_ePanelState == PanelState.Wait) ? UI_BanishOkCancel.State.WaitCitizenKick : UI_BanishOkCancel.State.CitizenKick;
        m_pLobbyScene.OpenBanishOkCancel(LanguageManager.GetInst().GetText("BANISH_CITIZEN"), character.m_pData.m_strName, state, true);
    }

    public void AllBanishBtn()
    {
        // Banishing all passes no citizen name.
        m_pLobbyScene.OpenBanishOkCancel(LanguageManager.GetInst().GetText("BANISH_ALL_CITIZEN"), string.Empty, UI_BanishOkCancel.State.CitizenAllRemove, true);
    }

    public void ClosePanel()
    {
        GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>().m_pBlackBG.SetActive(false);
        gameObject.SetActive(false);
    }
}
