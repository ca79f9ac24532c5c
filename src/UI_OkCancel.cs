using System.Collections.Generic;
using UnityEngine;
using ChemiJson;

/// <summary>
/// The two-button dialog. OK closes it and does what the state asks for; Cancel only closes it.
/// </summary>
public class UI_OkCancel : MonoBehaviour
{
    public enum State
    {
        GuestLoginWarning,      //게스트 로그인 경고
        InventoryUp,            //인벤토리 확장
        RareSell,               //레어 아이템 판매 경고
        RareFuel,               //레어 아이템 연료 경고
        DropOut,                //회원 탈퇴
        GoogleMapping,          //구글 계정 연동
        MappingLogin,           //ID/PW 계정 교체
        CitizenAllRemoveOk,     //대기 시민 전체 추방
        MutationAllRemoveOk,    //대기 변이체 전체 추방
        Exit,                   //게임 종료
    }

    private State m_eState;
    private JsonObjectCollection m_pJsonData;

    public void Show(string str, State state, bool isImg, JsonObjectCollection data)
    {
        m_eState = state;
        // The data is read only for MappingLogin, where it must hold "id" and "pw".
        m_pJsonData = data;

        gameObject.SetActive(true);
        transform.Find("Label").GetComponent<UILabel>().text = str;
        transform.Find("Img").gameObject.SetActive(isImg);
    }

    public void OkBtn()
    {
        // Closing first lets an action open another dialog with the backdrop kept on.
        ClosePanel();

        switch (m_eState)
        {
            case State.GuestLoginWarning:
                // Only the login scene's controller has this component.
                GameObject.Find("SceneController").GetComponent<LoginScene_Controller>().GuestLogin();
                break;
            case State.InventoryUp:
                GetLobbyScene().m_pLobbyWebRequest.InventoryLevelUp();
                break;
            case State.RareSell:
            case State.RareFuel:
                GetLobbyScene().m_pItemListPanel.GetComponent<LobbyScene_InventoryPanel>().BundleOk();
                break;
            case State.DropOut:
                GetLobbyScene().m_pLobbyWebRequest.DropOut();
                break;
            case State.GoogleMapping:
                // The account to link is the Google profile the social platform signed in.
                GetLobbyScene().m_pLobbyWebRequest.UpdateChannel(Resource_Server.ChannelSetId.GOOGLE,
                    ((UnityEngine.SocialPlatforms.IUserProfile)Social.localUser).id);
                break;
            case State.MappingLogin:
                // Both values are sent in their string form.
                GetLobbyScene().m_pLobbyWebRequest.MappingLogin(m_pJsonData["id"].GetValue().ToString(),
                    m_pJsonData["pw"].GetValue().ToString());
                break;
            case State.CitizenAllRemoveOk:
                // Confirmed past the rare warning: the waiting citizens (grade 2) leave, as UI_BanishOkCancel sends them.
                GetLobbyScene().m_pLobbyWebRequest.RemoveCharacter(GetWaitCharacterSrls(2), 2);
                break;
            case State.MutationAllRemoveOk:
                // Grade 1 waiting characters go with type 3, which WebServer routes to
                // RemoveWaitMutationListComplete. Type 2 above goes to
                // RemoveWaitCitizenListComplete.
                GetLobbyScene().m_pLobbyWebRequest.RemoveCharacter(GetWaitCharacterSrls(1), 3);
                break;
            case State.Exit:
                PhoneManager.Instance.OnGameQuit();
                break;
        }
    }

    public void CancelBtn()
    {
        ClosePanel();
    }

    private void ClosePanel()
    {
        transform.parent.GetComponent<UI_FeedbackPanel>().ClosePanel(gameObject);
    }

    /// <summary>
    /// Only the lobby scene's controller has this component. Elsewhere GetComponent returns null.
    /// </summary>
    private LobbyScene_Controller GetLobbyScene()
    {
        return GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
    }

    /// <summary>
    /// The ids of waiting characters with the grade. With none, the list is empty and the request
    /// still goes out.
    /// </summary>
    private List<int> GetWaitCharacterSrls(int grade)
    {
        List<int> srls = new List<int>();

        for (int i = 0; i < PlayerManager.GetInst().m_lWaitCharacterList.Count; i++)
        {
            if (PlayerManager.GetInst().m_lWaitCharacterList[i].m_pData.m_iGrade == grade)
            {
                srls.Add(PlayerManager.GetInst().m_lWaitCharacterList[i].m_iId);
            }
        }

        return srls;
    }
}
