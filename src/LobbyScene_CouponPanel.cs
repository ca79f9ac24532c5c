using UnityEngine;

/// <summary>
/// Coupon code entry; the code goes to the server as typed, without surrounding spaces.
/// </summary>
public class LobbyScene_CouponPanel : MonoBehaviour
{
    public void OpenPanel()
    {
        transform.Find("Input").GetComponent<UIInput>().value = string.Empty;
    }

    public void OkBtn()
    {
        string code = transform.Find("Input").GetComponent<UIInput>().value.Trim();
        LobbyScene_Controller lobbyScene = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
        ClosePanel();
        lobbyScene.m_pLobbyWebRequest.CouponInput(code);
    }

    public void ClosePanel()
    {
        GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>().m_pBlackBG.SetActive(false);
        gameObject.SetActive(false);
    }
}
