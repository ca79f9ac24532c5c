using UnityEngine;

/// <summary>
/// The nation flags: the player's flag is shown, and choosing another sends the new country code.
/// </summary>
public class LobbyScene_FlagSelectPanel : MonoBehaviour
{
    LobbyScene_Controller m_pLobbyScene;

    public void OpenPanel()
    {
        m_pLobbyScene = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
        gameObject.SetActive(true);
        NowFlagSet();
    }

    // Shows the flag of the nation code the player has now (a blank flag for none).
    public void NowFlagSet()
    {
        int nationCode = PlayerManager.GetInst().m_iNationCode;
        transform.Find("NowFlag").GetComponent<UISprite>().spriteName = nationCode >= 0 ? nationCode.ToString() : string.Empty;
        transform.Find("NowNation").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("NATION_" + nationCode);
    }

    public void SelectFlag(int nationCode)
    {
        if (nationCode != PlayerManager.GetInst().m_iNationCode)
        {
            m_pLobbyScene.m_pLobbyWebRequest.SetNationCode(nationCode);
        }
    }

    // Back to the settings it was opened from.
    public void ClosePanel()
    {
        LobbyScene_Controller lobbyScene = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
        lobbyScene.m_pBlackBG.SetActive(false);
        gameObject.SetActive(false);
        lobbyScene.OpenSettingPanel();
    }
}
