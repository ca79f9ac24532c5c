using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// The selected citizen: name, level, HP and RP, job; renaming, level-up by gold, RP cure, desire
/// reset, banishing, and the exploration preparation with its prepare buffs.
/// </summary>
public class LobbyScene_CitizenInfoPanel : MonoBehaviour
{
    public enum PanelState
    {
        AutoExpore,     // choosing a citizen to send on auto-exploration
        ChangeCitizen,  // a citizen just cured from a mutation, waiting outside
        Normal,         // opened from the list of citizens inside
        DirectSelect,   // opened by tapping the citizen or its slot
    }

    public GameObject m_pExploreBack;
    public GameObject m_pPrepareBuffContent;

    LobbyScene_Controller m_pLobbyScene;
    PanelState m_ePanelState = PanelState.Normal;
    Sequence m_pLevelUpSeq = null;

    public void OpenPanel(PanelState state)
    {
        m_pLobbyScene = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
        m_ePanelState = state;
        gameObject.SetActive(true);

        CharacterManager.CharacterOwn character = m_pLobbyScene.m_pSelectCharacter;
        transform.Find("Name").GetComponent<UILabel>().text = character.m_pData.m_strName;
        transform.Find("Level").GetComponent<UILabel>().text = "Lv." + CharacterManager.GetInst().GetCitizenLevelByExp(character.GetExp());
        transform.Find("Hp").GetComponent<UILabel>().text = character.m_iHp.ToString();
        transform.Find("Rp").GetComponent<UILabel>().text = character.m_iRp.ToString();
        transform.Find("Job").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("JOB_" + character.m_pData.m_iJobId);
        transform.Find("ChangeNameBack").gameObject.SetActive(false);
        transform.Find("ChangeCitizenBack").gameObject.SetActive(state == PanelState.ChangeCitizen);
        transform.Find("LevelUpBack/Success").gameObject.SetActive(false);
        transform.Find("LevelUpBack/FailCount").GetComponent<UILabel>().text = PlayerManager.GetInst().m_iLevelUpFailCount.ToString();

        // The exploration preparation is for citizens inside and free of work.
        bool isExploreAble = state != PanelState.ChangeCitizen && character.m_iFloorId == 0 && !PlayerManager.GetInst().m_lExploreWaitList.Contains(character);
        m_pExploreBack.SetActive(isExploreAble);
        if (isExploreAble)
        {
            SetPrepareBuffList();
            PrepareGachaGoldUpdate();
        }
    }

    // One row per prepare buff; the rows are made once and then only counted again.
    void SetPrepareBuffList()
    {
        Transform grid = m_pExploreBack.transform.Find("Grid");
        List<BuffManager.PrepareBuff> prepareBuffList = BuffManager.GetInst().m_lPrepareBuffDataList;
        if (grid.childCount != prepareBuffList.Count)
        {
            for (int i = grid.childCount - 1; i >= 0; i--)
            {
                DestroyImmediate(grid.GetChild(i).gameObject);
            }
            for (int i = 0; i < prepareBuffList.Count; i++)
            {
                GameObject row = NGUITools.AddChild(grid.gameObject, m_pPrepareBuffContent);
                row.GetComponent<LobbyScene_PrepareBuffContent>().Init(prepareBuffList[i]);
            }
            grid.GetComponent<UIGrid>().Reposition();
        }
        for (int i = 0; i < grid.childCount; i++)
        {
            grid.GetChild(i).GetComponent<LobbyScene_PrepareBuffContent>().CountUpdate();
        }
    }

    public PanelState GetPanelState()
    {
        return m_ePanelState;
    }

    // The selected prepare buffs went with the citizen: one of each is spent.
    public void MinusPrepareBuff()
    {
        List<int> selectIds = BuffManager.GetInst().m_lSelectPrepareBuffIds;
        for (int i = 0; i < selectIds.Count; i++)
        {
            BuffManager.GetInst().MinusPrepareBuff(selectIds[i], 1);
        }
        selectIds.Clear();
        Transform grid = m_pExploreBack.transform.Find("Grid");
        for (int i = 0; i < grid.childCount; i++)
        {
            grid.GetChild(i).GetComponent<LobbyScene_PrepareBuffContent>().CountUpdate();
        }
    }

    // The gold price of one coin pick of prepare buffs.
    public void PrepareGachaGoldUpdate()
    {
        m_pExploreBack.transform.Find("GachaGold").GetComponent<UILabel>().text = GlobalManager.GetInst().GetConstValue("PREPARE_BUFF_GACHA_GOLD");
        m_pExploreBack.transform.Find("Gold").GetComponent<UILabel>().text = PlayerManager.GetInst().GetGold().ToString();
    }

    /// <summary>
    /// After a level-up by gold: the failures counted so far, and a short flash of the success mark
    /// when it worked.
    /// </summary>
    public void UpdateLevelUpInfoCount(bool isSuccess)
    {
        transform.Find("LevelUpBack/FailCount").GetComponent<UILabel>().text = PlayerManager.GetInst().m_iLevelUpFailCount.ToString();
        GameObject success = transform.Find("LevelUpBack/Success").gameObject;
        if (m_pLevelUpSeq != null)
        {
            m_pLevelUpSeq.Kill();
            m_pLevelUpSeq = null;
        }
        success.SetActive(isSuccess);
        if (isSuccess)
        {
            success.transform.localPosition = new Vector3(0f, 0f, 0f);
            m_pLevelUpSeq = DOTween.Sequence();
            m_pLevelUpSeq.Append(success.transform.DOLocalMoveY(40f, 0.8f));
            m_pLevelUpSeq.AppendCallback(delegate ()
            {
                success.SetActive(false);
                m_pLevelUpSeq = null;
            });
            m_pLevelUpSeq.Play();
        }
    }

    public void ChangeNameBtn()
    {
        transform.Find("ChangeNameBack").gameObject.SetActive(true);
        transform.Find("ChangeNameBack/Input").GetComponent<UIInput>().value = m_pLobbyScene.m_pSelectCharacter.m_pData.m_strName;
    }

    public void ChangeNameOkBtn()
    {
        string name = transform.Find("ChangeNameBack/Input").GetComponent<UIInput>().value;
        if (!SubUtill.NickNameCheck(name))
        {
            m_pLobbyScene.OpenOkPanel(LanguageManager.GetInst().GetText("INPUT_NICKNAME_ERROR"), UI_Ok.State.Normal);
            return;
        }
        m_pLobbyScene.m_pLobbyWebRequest.ChangeCharacterName(m_pLobbyScene.m_pSelectCharacter.m_iId, name);
    }

    public void CloseChangeName()
    {
        transform.Find("ChangeNameBack").gameObject.SetActive(false);
    }

    // Takes the citizen out of its work slot; its floor and slot become the selected ones.
    public void SlotExitBtn()
    {
        CharacterManager.CharacterOwn character = m_pLobbyScene.m_pSelectCharacter;
        LobbyScene_Room room = m_pLobbyScene.GetRoomById(character.m_iFloorId);
        if (room == null)
        {
            return;
        }
        m_pLobbyScene.m_pSelectRoom = room;
        m_pLobbyScene.m_pSelectSlot = room.GetSlot(character.m_iSlot);
        OnlyClosePanel();
        m_pLobbyScene.m_pLobbyWebRequest.RoomSlotExit(true, false);
    }

    public void LevelUpBtn()
    {
        m_pLobbyScene.m_pLobbyWebRequest.GoldLevelUp(m_pLobbyScene.m_pSelectCharacter.m_iId, PlayerManager.GetInst().m_iLevelUpFailCount);
    }

    public void RpCureBtn()
    {
        m_pLobbyScene.m_pLobbyWebRequest.RpCure(m_pLobbyScene.m_pSelectCharacter.m_iId, 1);
    }

    public void DesireResetBtn()
    {
        m_pLobbyScene.m_pLobbyWebRequest.DesireClear(m_pLobbyScene.m_pSelectCharacter.m_iId);
    }

    // A citizen just cured is taken in.
    public void AcceptBtn()
    {
        m_pLobbyScene.m_pLobbyWebRequest.CitizenConvertInside(m_pLobbyScene.m_pSelectCharacter.m_iId);
        OnlyClosePanel();
    }

    public void BanishBtn()
    {
        CharacterManager.CharacterOwn character = m_pLobbyScene.m_pSelectCharacter;
        UI_BanishOkCancel.State state = (m_ePanelState == PanelState.ChangeCitizen) ? UI_BanishOkCancel.State.WaitCitizenKick : UI_BanishOkCancel.State.CitizenKick;
        m_pLobbyScene.OpenBanishOkCancel(LanguageManager.GetInst().GetText("BANISH_CITIZEN"), character.m_pData.m_strName, state, false);
    }

    public void ExploreStartBtn()
    {
        m_pLobbyScene.OpenLoadingPanel(LanguageManager.GetInst().GetText("LOAD_LOBBY_TEXT"));
        m_pLobbyScene.m_pLobbyWebRequest.ExploreStart(1);
    }

    // Type 2: picked from the list of auto-explorations, whose theme panel then opens as part of that list.
    public void AutoExploreStartBtn(int themaId)
    {
        m_pLobbyScene.m_pLobbyWebRequest.AutoExploreStart(m_pLobbyScene.m_pSelectCharacter.m_iId, themaId, m_ePanelState == PanelState.AutoExpore ? 2 : 1);
    }

    public void CoinPickBtn()
    {
        m_pLobbyScene.m_pLobbyWebRequest.RewardCoinPick();
    }

    public void EquipBtn(LobbyScene_EquipItemPanel.PanelState itemType)
    {
        gameObject.SetActive(false);
        m_pLobbyScene.OpenEquipItemListPanel(itemType);
    }

    public void OnlyClosePanel()
    {
        GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>().m_pBlackBG.SetActive(false);
        gameObject.SetActive(false);
    }

    public void ClosePanel()
    {
        OnlyClosePanel();
        // The auto-exploration choice goes back to the list of explorers.
        if (m_ePanelState == PanelState.AutoExpore)
        {
            m_pLobbyScene.OpenAutoExploreListPanel();
        }
    }
}
