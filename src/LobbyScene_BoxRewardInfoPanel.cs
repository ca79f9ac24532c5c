using UnityEngine;

/// <summary>
/// Offers a box's reward for watching an ad: the lobby's random ad box (type 1) or the boxes
/// brought back from exploring (types 2 and 3).
/// </summary>
public class LobbyScene_BoxRewardInfoPanel : MonoBehaviour
{
    LobbyScene_Controller m_pLobbyScene;
    int m_iAdType = 1;

    public void OpenPanel(int adType)
    {
        m_pLobbyScene = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
        m_iAdType = adType;
        m_pLobbyScene.m_pBlackBG.SetActive(true);
        gameObject.SetActive(true);
        transform.Find("Label").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("BOX_REWARD_INFO_" + adType);
    }

    // The lobby box pays through the ad manager; the explore boxes ask for their reward directly.
    public void AdBtn()
    {
        if (m_iAdType == 1)
        {
            AdManager.Instance.PlayAd(AdManager.State.VideoRandom);
        }
        else
        {
            m_pLobbyScene.m_pLobbyWebRequest.RewardAd(m_iAdType);
        }
    }

    public void CloseOnlyPanel()
    {
        GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>().m_pBlackBG.SetActive(false);
        gameObject.SetActive(false);
    }
}
