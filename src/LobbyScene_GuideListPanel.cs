using UnityEngine;

/// <summary>
/// The guide missions: the step the player is on and, once it is cleared, its reward to take.
/// </summary>
public class LobbyScene_GuideListPanel : MonoBehaviour
{
    public enum PanelState
    {
        Option,     // opened from the settings
        Lobby,      // opened from the lobby
    }

    LobbyScene_Controller m_pLobbyScene;
    PanelState m_ePanelState = PanelState.Lobby;

    public void OpenPanel(PanelState state)
    {
        m_pLobbyScene = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
        m_ePanelState = state;
        gameObject.SetActive(true);
        int guideStep = PlayerManager.GetInst().m_iGuideStep;
        transform.Find("Step").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("GUIDE_STEP_" + guideStep);
        transform.Find("RewardBtn").gameObject.SetActive(PlayerManager.GetInst().m_isGuideClear);
    }

    public void RewardBtn()
    {
        if (PlayerManager.GetInst().m_isGuideClear)
        {
            m_pLobbyScene.m_pLobbyWebRequest.GetGuideMissionReward(PlayerManager.GetInst().m_iGuideStep);
        }
    }

    public void ClosePanel()
    {
        LobbyScene_Controller lobbyScene = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
        lobbyScene.m_pBlackBG.SetActive(false);
        gameObject.SetActive(false);
        if (m_ePanelState == PanelState.Option)
        {
            lobbyScene.OpenSettingPanel();
        }
    }
}
