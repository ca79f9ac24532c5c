/*
 * Lets the player choose the game language. Each button stores a language name through
 * LanguageManager.SetBaseLanguage and then reloads LobbyScene through AutoFade, and closing
 * without a choice returns to the settings panel.
 */
using UnityEngine;

public class LobbyScene_LanguagePanel : MonoBehaviour
{
    private LobbyScene_Controller m_pLobbyScene = null;

    public void OpenPanel()
    {
        m_pLobbyScene = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();

        gameObject.SetActive(true);

        // The global build's language grid shows every time the panel opens; the Korean one stays hidden.
        transform.Find("KoreaLanguageGrid").gameObject.SetActive(false);
        transform.Find("GlobalLanguageGrid").gameObject.SetActive(true);
    }

    public void ClosePanel()
    {
        m_pLobbyScene.m_pBlackBG.SetActive(false);        
        gameObject.SetActive(false);

        // Reopens settings after closing, since this panel is entered from there.
        m_pLobbyScene.OpenSettingPanel();
    }

    private void GoToLobbyScene()
    {
        // Clears the lobby random-event check flag before the scene reload.
        PlayerManager.GetInst().m_isLobbySceneRandomEventCheck = false;
        AutoFade.LoadLevel("LobbyScene");
    }

    /// <summary>
    /// Every language button follows the same pattern: store the name string, then reload the
    /// lobby.
    /// </summary>
    public void KoreanBtn()
    {
        LanguageManager.GetInst().SetBaseLanguage("Korean");
        GoToLobbyScene();
    }

    public void ChineseBtn()
    {
        LanguageManager.GetInst().SetBaseLanguage("ChineseTraditional");
        GoToLobbyScene();
    }

    public void EnglishBtn()
    {
        LanguageManager.GetInst().SetBaseLanguage("English");
        GoToLobbyScene();
    }

    public void GermanBtn()
    {
        LanguageManager.GetInst().SetBaseLanguage("German");
        GoToLobbyScene();
    }

    public void TurkishBtn()
    {
        LanguageManager.GetInst().SetBaseLanguage("Turkish");
        GoToLobbyScene();
    }

    public void PortugueseBtn()
    {
        LanguageManager.GetInst().SetBaseLanguage("Portuguese");
        GoToLobbyScene();
    }

    public void SpanishBtn()
    {
        LanguageManager.GetInst().SetBaseLanguage("Spanish");
        GoToLobbyScene();
    }

    public void RussianBtn()
    {
        LanguageManager.GetInst().SetBaseLanguage("Russian");
        GoToLobbyScene();
    }

    public void FrenchBtn()
    {
        LanguageManager.GetInst().SetBaseLanguage("French");
        GoToLobbyScene();
    }
}
