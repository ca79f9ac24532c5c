/*
 * A reuse-grid cell shows one citizen from the cell data the grid sends it. Its buttons act on
 * that stored data, so they always use the citizen the cell currently shows, even after the grid
 * reuses the cell. Select and banish go to the citizen list panel; the cure goes straight to the
 * web request.
 */
using UnityEngine;
using UnityEngine.UI.ReuseGridExtensions;

/// <summary>
/// A cell of the citizen list: name, level, HP and RP, job, and whether the citizen works.
/// </summary>
public class LobbyScene_CitizenListContent : MonoBehaviour
{
    public class CitizenListItemCellData : UIReuseScrollViewCellItem
    {
        public CharacterManager.CharacterOwn m_pCharacterOwn;
    }

    CitizenListItemCellData m_pCellData = null;

    // Sent by the reuse grid with the cell's item.
    public void UpdateData(CitizenListItemCellData cellData)
    {
        // Stored before the null check, so an empty cell drops its old citizen, although its
        // labels keep the old text.
        m_pCellData = cellData;
        if (cellData == null || cellData.m_pCharacterOwn == null)
        {
            return;
        }
        CharacterManager.CharacterOwn character = cellData.m_pCharacterOwn;
        transform.Find("Name").GetComponent<UILabel>().text = character.m_pData.m_strName;
        transform.Find("Level").GetComponent<UILabel>().text = "Lv." + CharacterManager.GetInst().GetCitizenLevelByExp(character.GetExp());
        transform.Find("Hp").GetComponent<UILabel>().text = character.m_iHp.ToString();
        transform.Find("Rp").GetComponent<UILabel>().text = character.m_iRp.ToString();
        transform.Find("Job").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("JOB_" + character.m_pData.m_iJobId);
        // Floor id 0 means free; any other value means the citizen is assigned to a floor.
        transform.Find("Working").gameObject.SetActive(character.m_iFloorId != 0);
    }

    public CitizenListItemCellData GetCellData()
    {
        return m_pCellData;
    }

    public CharacterManager.CharacterOwn GetCharacterOwn()
    {
        return m_pCellData != null ? m_pCellData.m_pCharacterOwn : null;
    }

    LobbyScene_CitizenListPanel GetPanel()
    {
        // The panel is looked up through the scene controller on each press.
        return GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>().m_pCitizenListPanel.GetComponent<LobbyScene_CitizenListPanel>();
    }

    public void SelectBtn()
    {
        GetPanel().SelectCitizen(m_pCellData.m_pCharacterOwn);
    }

    public void BanishBtn()
    {
        GetPanel().BanishCitizen(m_pCellData.m_pCharacterOwn);
    }

    public void RpCureBtn()
    {
        LobbyScene_Controller lobbyScene = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
        // The controller's selection becomes this cell's citizen before the cure request; this
        // button passes 2 where the info panel passes 1.
        lobbyScene.m_pSelectCharacter = m_pCellData.m_pCharacterOwn;
        lobbyScene.m_pLobbyWebRequest.RpCure(m_pCellData.m_pCharacterOwn.m_iId, 2);
    }
}
