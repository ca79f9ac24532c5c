using UnityEngine;

/// <summary>
/// The citizens that go on an occupation raid: the group's total attack and defence, the fuel,
/// and each citizen's RP, which can all be cured at once.
/// </summary>
public class LobbyScene_OccuaptionCitizenPanel : MonoBehaviour
{
    public enum PanelState
    {
        Normal,     // opened from the occupation panel
        Raid,       // opened to choose the group before a raid starts
    }

    LobbyScene_Controller m_pLobbyScene;
    PanelState m_ePanelState = PanelState.Normal;

    public void OpenPanel(PanelState state)
    {
        m_pLobbyScene = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
        m_ePanelState = state;
        gameObject.SetActive(true);
        UpdateMyGroupInfo();
        UpdateCitizenList();
    }

    public PanelState GetPanelState()
    {
        return m_ePanelState;
    }

    public void UpdateMyGroupInfo()
    {
        transform.Find("Ap").GetComponent<UILabel>().text = PlayerManager.GetInst().GetTotalAp().ToString();
        transform.Find("Dp").GetComponent<UILabel>().text = PlayerManager.GetInst().GetTotalDp().ToString();
        transform.Find("Fuel").GetComponent<UILabel>().text = PlayerManager.GetInst().GetFuel().ToString();
    }

    // One line per citizen inside: name and RP.
    public void UpdateCitizenList()
    {
        System.Text.StringBuilder list = new System.Text.StringBuilder();
        int count = 0;
        for (int i = 0; i < PlayerManager.GetInst().m_lCharacterList.Count; i++)
        {
            CharacterManager.CharacterOwn character = PlayerManager.GetInst().m_lCharacterList[i];
            if (character.m_pData.m_iGrade != 2)
            {
                continue;
            }
            if (count != 0)
            {
                list.AppendLine();
            }
            list.Append(character.m_pData.m_strName + " RP " + character.m_iRp);
            count++;
        }
        transform.Find("List").GetComponent<UILabel>().text = list.ToString();
    }

    public void AllRpCureBtn()
    {
        m_pLobbyScene.m_pLobbyWebRequest.AllCitizenRpCure(2);
    }

    public void InventoryBtn()
    {
        gameObject.SetActive(false);
        m_pLobbyScene.OpenItemListPanel(true, LobbyScene_InventoryPanel.Type.Normal, LobbyScene_InventoryPanel.PanelState.OccupationCitizenList);
    }

    public void ClosePanel()
    {
        GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>().m_pBlackBG.SetActive(false);
        gameObject.SetActive(false);
        if (m_ePanelState == PanelState.Raid)
        {
            m_pLobbyScene.OpenOccupationPanel();
        }
    }
}
