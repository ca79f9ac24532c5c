using UnityEngine;

/// <summary>
/// The one-button dialog. The OK button closes it and then does what the state the caller opened
/// it with asks for.
/// </summary>
public class UI_Ok : MonoBehaviour
{
    public enum State
    {
        Normal,
        GameExit,               //앱 종료
        ReLogin,                //SDK 로그인 재시도
        ReStart,                //SDK 초기화 실패 후 재시도
        Update,                 //마켓으로 이동
        AdContinue,             //광고 실패 후 계속 진행
        IngameBuffCube,         //버프 큐브 루비 부족
        UnlockOccupation,       //점령전 오픈
        PaySuccess_OpenMail,    //결제 성공 후 우편함
    }

    private State m_eState = State.Normal;

    public void Show(string str, State state)
    {
        m_eState = state;
        gameObject.SetActive(true);
        transform.Find("Label").GetComponent<UILabel>().text = str;
    }

    public void OkBtn()
    {
        // The client is too old to go on: the dialog stays so the market can be opened again.
        if (m_eState == State.Update)
        {
            Application.OpenURL(SubUtill.GetGameMarketLink());
            return;
        }

        transform.parent.GetComponent<UI_FeedbackPanel>().ClosePanel(gameObject);

        switch (m_eState)
        {
            case State.GameExit:
                Application.Quit();
                break;
            case State.ReLogin:
                PhoneManager.Instance.LaunchLoginActivity();
                break;
            case State.ReStart:
                PhoneManager.Instance.InitAndroidYongHeSDK();
                break;
            case State.AdContinue:
                {
                    // The ad could not be shown; an ad box waiting for it is given up and the run goes on.
                    PlayScene_Controller pPlayScene = GameObject.Find("SceneController").GetComponent<PlayScene_Controller>();
                    if (pPlayScene != null && pPlayScene.m_pChar.GetNowAdBox() != null)
                    {
                        pPlayScene.CloseAdBox();
                    }
                }
                break;
            case State.IngameBuffCube:
                {
                    // Not enough ruby for the buff cube: the shop opens while the box waits.
                    PlayScene_Controller pPlayScene = GameObject.Find("SceneController").GetComponent<PlayScene_Controller>();
                    pPlayScene.OpenMarketPanel();
                }
                break;
            case State.UnlockOccupation:
                {
                    LobbyScene_Controller pLobbyScene = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
                    pLobbyScene.OpenOccupationPanel();
                }
                break;
            case State.PaySuccess_OpenMail:
                {
                    LobbyScene_Controller pLobbyScene = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
                    pLobbyScene.m_pLobbyWebRequest.StorageGet();
                }
                break;
        }
    }
}
