/*
 * Draws one mutation cell of the reuse grid from the data UpdateData receives, and turns each
 * button press into a request through the scene's LobbyScene_Controller. A mutation counts as in a
 * cure slot when its floor id is not 0, and a process end timestamp of 0 means its cure has not
 * started. The button handlers check the same states again, since the cell is only redrawn when
 * UpdateData runs and the cure time may have run out in the meantime.
 */
using UnityEngine;
using UnityEngine.UI.ReuseGridExtensions;

/// <summary>
/// A cell showing a mutation: waiting outside (entry, banish) or in a cure slot (cure, then change
/// into a citizen once the cure time is over).
/// </summary>
public class LobbyScene_MutationListContent : MonoBehaviour
{
    public class MutationListItemCellData : UIReuseScrollViewCellItem
    {
        public CharacterManager.CharacterOwn m_pCharacterOwn;
    }

    MutationListItemCellData m_pCellData = null;

    // Sent by the reuse grid with the cell's item.
    public void UpdateData(MutationListItemCellData cellData)
    {
        // Stored before the null check, so GetCellData returns what the grid sent, null included.
        m_pCellData = cellData;
        if (cellData == null || cellData.m_pCharacterOwn == null)
        {
            return;
        }
        CharacterManager.CharacterOwn mutation = cellData.m_pCharacterOwn;
        transform.Find("Name").GetComponent<UILabel>().text = mutation.m_pData.m_strName;
        transform.Find("Pollution").GetComponent<UILabel>().text = mutation.m_pData.m_iStartPollutionLevel.ToString();
        transform.Find("CitizenImg").GetComponent<UISprite>().spriteName = PublicFunction.GetCharacterSkinName(mutation.m_pData.m_iSkinColorId, mutation.m_pData.m_iSexType, 1);

        bool isInCure = mutation.m_iFloorId != 0;
        // Seconds left against server time: an end of 1000 at server time 940 gives 60, shown as
        // the cure time; at 1000 or later it is 0 or less and the change button shows instead.
        int remainTime = mutation.m_iProcEndTs - SubUtill.GetServerTime();
        transform.Find("EntryBtn").gameObject.SetActive(!isInCure);
        transform.Find("BanishBtn").gameObject.SetActive(!isInCure);
        // Inside a slot exactly one of Cure, Change or the time label applies, chosen by the end
        // timestamp and the time left.
        transform.Find("CureBtn").gameObject.SetActive(isInCure && mutation.m_iProcEndTs == 0);
        transform.Find("ChangeBtn").gameObject.SetActive(isInCure && mutation.m_iProcEndTs != 0 && remainTime <= 0);
        transform.Find("CureTime").GetComponent<UILabel>().text = (isInCure && mutation.m_iProcEndTs != 0 && remainTime > 0) ? SubUtill.GetStringTimeBySecond(remainTime) : string.Empty;
    }

    public MutationListItemCellData GetCellData()
    {
        return m_pCellData;
    }

    LobbyScene_Controller GetLobbyScene()
    {
        return GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
    }

    bool IsInCure()
    {
        // Needs cell data with a character, as set by UpdateData.
        return m_pCellData.m_pCharacterOwn.m_iFloorId != 0;
    }

    public void EntryBtn()
    {
        if (IsInCure())
        {
            return;
        }
        GetLobbyScene().m_pMutationListPanel.GetComponent<LobbyScene_MutationListPanel>().EntryMutation(m_pCellData.m_pCharacterOwn);
    }

    public void BanishBtn()
    {
        if (IsInCure())
        {
            return;
        }
        GetLobbyScene().m_pMutationListPanel.GetComponent<LobbyScene_MutationListPanel>().BanishMutation(m_pCellData.m_pCharacterOwn);
    }

    public void CureBtn()
    {
        if (!IsInCure() || m_pCellData.m_pCharacterOwn.m_iProcEndTs != 0)
        {
            return;
        }
        // CureMutation takes no character, so the mutation is passed by way of the controller's
        // m_pSelectCharacter, set first.
        LobbyScene_Controller lobbyScene = GetLobbyScene();
        lobbyScene.m_pSelectCharacter = m_pCellData.m_pCharacterOwn;
        lobbyScene.m_pLobbyWebRequest.CureMutation(false, false);
    }

    public void ChangeBtn()
    {
        if (!IsInCure() || m_pCellData.m_pCharacterOwn.m_iProcEndTs == 0 || m_pCellData.m_pCharacterOwn.m_iProcEndTs > SubUtill.GetServerTime())
        {
            return;
        }
        LobbyScene_Controller lobbyScene = GetLobbyScene();
        lobbyScene.m_pSelectCharacter = m_pCellData.m_pCharacterOwn;
        lobbyScene.m_pLobbyWebRequest.ChangeMutation(false);
    }
}
