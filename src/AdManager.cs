/*
 * Runs the rewarded-ad flow and grants each kind of reward through whichever scene controller is
 * loaded. PlayAd stores the ad kind and an optional JSON payload, shows a loading panel, and then
 * calls EndAd straight away when the player's skip flag is set or IsReady passes. EndAd closes the
 * loading panel and grants the reward that matches the stored kind, reading keys from the payload
 * for some kinds. The SDK callbacks only log, except the close callback, which also calls EndAd.
 * The panel helpers all look up the object named "SceneController" and try the lobby controller
 * before the play controller.
 */
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;

public class AdManager : MonoBehaviour
{
    /// <summary>
    /// Backing field for the lazy singleton. Awake also writes it, so an instance placed in a scene
    /// takes over this slot.
    /// </summary>
    private static AdManager m_Instance = null;
    /// <summary>
    /// On first access it creates a GameObject and adds this component. AddComponent runs Awake,
    /// which sets m_Instance again and keeps the object alive across scene loads.
    /// </summary>
    public static AdManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                GameObject pObj = new GameObject("AdvertisementHandler");
                m_Instance = pObj.AddComponent<AdManager>();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// EndAd switches on these values. VideoRandom also picks a different failure message in
    /// PlayAd, and Test has no case in EndAd, so for Test it only closes the loading panel.
    /// </summary>
    public enum State
    {
        VideoRandom = 1,    //럭키박스 랜덤 광고
        AdRevival = 2,      //부활 광고
        VideoPrepare = 3,   //준비시간 파우치 광고
        AdBox = 4,          //박스 광고
        AdAutoExploreRevival = 5,   //삥뜯기 광고
        Test = 6,           //테스트
    }
    /// <summary>
    /// PlayAd writes this and EndAd reads it. Whichever EndAd call comes next, directly or from the
    /// close callback, acts on the last stored kind.
    /// </summary>
    private State m_eAdState;   //현재광고 상태

    private Dictionary<State, string> m_dUPJzoneIds;//광고 종류에 따른 Zone Id 보관용
    /// <summary>
    /// Payload for EndAd. VideoPrepare needs an "id" key, and AdAutoExploreRevival needs
    /// "characterSrl" and "themaId". Every PlayAd call replaces it, including with null.
    /// </summary>
    public JsonObjectCollection m_pJsonData = null;
    private bool m_isGetReward;

    private int m_iUPZoneId;

#region Callback Functions
    /// <summary>
    /// Logs the SDK init result and does nothing else.
    /// </summary>
    private void actionForSdkInitFinish(bool result, string msg)
    {
        SubUtill.ShowLog("===> actionForSdkInitFinish Callback r: " + result + ", msg: " + msg);
        
        return;
    }

    private void actionForSdkRewardDidOpen(string placeId, string msg)
    {
        SubUtill.ShowLog("===> actionForSdkRewardDidOpen Callback at: " + placeId);
        return;
    }
    
    private void actionForSdkRewardDidClick(string placeId, string msg)
    {
        SubUtill.ShowLog("===> actionForSdkRewardDidClick Callback at: " + placeId);
        return;
    }
    
    /// <summary>
    /// Of the SDK callbacks, only this close callback grants the reward, through EndAd. It uses the
    /// state and payload from the most recent PlayAd.
    /// </summary>
    private void actionForSdkRewardDidClose(string placeId, string msg)
    {
        SubUtill.ShowLog("===> actionForSdkRewardDidClose Callback at: " + placeId);
        EndAd();
        return;
    }
    
    /// <summary>
    /// Logs only. No reward is granted here.
    /// </summary>
    private void actionForSdkRewardDidGiven(string placeId, string msg)
    {
        SubUtill.ShowLog("===> actionForSdkRewardDidGiven Callback at: " + placeId);
        return;
    }
    
    private void actionForSdkRewardDidAbandon(string placeId, string msg)
    {
        SubUtill.ShowLog("===> actionForSdkRewardDidAbandon Callback at: " + placeId);
        return;
    }

    private void actionForRewardLoadFail(string placeId, string msg)
    {
        SubUtill.ShowLog("===> actionForRewardLoadFail Callback at: " + placeId + ", fail reason: " + msg);
        return;
    }
    
    private void actionForRewardLoadSuccess(string placeId, string msg)
    {
        SubUtill.ShowLog("===> actionForRewardLoadSuccess Callback at: " + placeId);
        return;
    }
#endregion
    
#region Init : 초기화

    //초기화
    private void Awake()
    {
        // Make Object Unlimited
        DontDestroyOnLoad(this);
        
        // 현재 클래스 인스턴스에 할당
        m_Instance = this;
    }

    public void Init()
    {
    }

#endregion

#region UI Open Function
    /// <summary>
    /// Prefers LobbyScene_Controller on the "SceneController" object and falls back to
    /// PlayScene_Controller. If neither component is present, nothing is shown. The two helpers
    /// below follow the same lookup.
    /// </summary>
    private void OpenOkPanel(string str, UI_Ok.State state)
    {
        LobbyScene_Controller pObj;
        PlayScene_Controller pObj2;

        pObj = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();

        if(pObj != null)
            pObj.OpenOkPanel(str, state);
        else
        {
            pObj2 = GameObject.Find("SceneController").GetComponent<PlayScene_Controller>();
            if(pObj2 != null)
                pObj2.OpenOkPanel(str, state);
        }
    }

    private void OpenLoadingPanel(string str)
    {
        LobbyScene_Controller pObj;
        PlayScene_Controller pObj2;
        
        pObj = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
        
        if(pObj != null)
            pObj.OpenLoadingPanel(str);
        else
        {
            pObj2 = GameObject.Find("SceneController").GetComponent<PlayScene_Controller>();
            if(pObj2 != null)
                pObj2.OpenLoadingPanel(str);
        }
    }

    private void CloseLoadingPanel()
    {
        LobbyScene_Controller pObj;
        PlayScene_Controller pObj2;
        
        pObj = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
        
        if(pObj != null)
            pObj.CloseLoadingPanel();
        else
        {
            pObj2 = GameObject.Find("SceneController").GetComponent<PlayScene_Controller>();
            if(pObj2 != null)
                pObj2.CloseLoadingPanel();
        }
    }
#endregion

#region RewardAd
    //광고 끝났을시
    public void EndAd()
    {
        //로딩 창 클로즈
        CloseLoadingPanel();

        // Each case fetches the controller for the scene where that ad kind is shown. If the
        // component is missing, the reward is skipped silently.
        switch(m_eAdState)
        {
            //기본 럭키박스 광고
            case State.VideoRandom:
                {
                    LobbyScene_Controller pObj;
                    pObj = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
        
                    // Lucky-box reward goes through the lobby web request with argument 1.
                    if(pObj != null)
                        pObj.m_pLobbyWebRequest.RewardAd(1);
                }
                break;
            //부활 광고
            case State.AdRevival:
                {
                    PlayScene_Controller pScene = GameObject.Find("SceneController").GetComponent<PlayScene_Controller>();
                    if(pScene != null)
                    {
                        // Clears the revival flag and hides the result panel, then revives the
                        // character at its full maximum HP and RP.
                        pScene.m_isAdRevival = false;
                        pScene.m_pResultPanel.SetActive(false);
                        pScene.m_pChar.StartRevival(pScene.m_pChar.GetMaxHp(), pScene.m_pChar.GetMaxRp());
                    }
                }
                break;
            //준비시간 파우치 지급
            case State.VideoPrepare:
                {
                    LobbyScene_Controller pScene = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
                    if(pScene != null)
                        pScene.m_pLobbyWebRequest.AdRewardPrepareBuff(int.Parse(m_pJsonData["id"].GetValue().ToString()));
                }
                break;
            //탐사 중 상자 광고
            case State.AdBox:
                {
                    PlayScene_Controller cControllerScript = GameObject.Find("SceneController").GetComponent<PlayScene_Controller>();
                
                    if(cControllerScript != null)
                    {
                        // Restores normal time scale and move speed, then applies the current
                        // box's buff pack and closes it. GetNowAdBox must still be set for both
                        // calls, so SetNowAdBox(null) has to stay last.
                        Time.timeScale = 1.0f;
                        cControllerScript.m_pChar.SetNowSpeed(cControllerScript.m_pChar.GetMoveSpeed());
                        cControllerScript.m_pChar.GetBuffPack(cControllerScript.m_pChar.GetNowAdBox().m_iAdBuffPackId);
                        cControllerScript.m_pChar.GetNowAdBox().CloseBox();
                        cControllerScript.m_pChar.SetNowAdBox(null);
                    }
                }
                break;
            //삥뜯기 광고
            case State.AdAutoExploreRevival:
                {
                    LobbyScene_Controller cControllerScript = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();

                    if(cControllerScript != null)
                    {
                        // Both keys are parsed with int.Parse, so each must hold an integer value.
                        int _iCharacterSrl = int.Parse(m_pJsonData["characterSrl"].GetValue().ToString());
                        int _iThemeId = int.Parse(m_pJsonData["themaId"].GetValue().ToString());

                        cControllerScript.m_pLobbyWebRequest.AutoExploreRevival(_iCharacterSrl, _iThemeId);
                    }
                }
                break;
        }
    }
#endregion

#region Public Functions
    //광고 시작 Public 함수
    public void PlayAd(State state, JsonObjectCollection data = null)
    {
        // Stored first because EndAd may run synchronously further down and reads both fields.
        this.m_eAdState = state;
        m_pJsonData = data;

        OpenLoadingPanel(LanguageManager.GetInst().GetText("AD_REQUEST"));

        // With the skip flag set, the readiness check is bypassed and the reward is granted
        // immediately.
        if(PlayerManager.GetInst().m_isSkipAdVideo == false)
        {
            if (IsReady(state))
            {
                // EndAd closes the loading panel itself, so no close call is needed on this path.
                EndAd();
            }
            else
            {
                // The loading panel is closed before the message appears. VideoRandom shows the
                // AD_LACK text and every other kind shows AD_ERROR, both with the AdContinue panel
                // state.
                CloseLoadingPanel();
                if(m_eAdState == State.VideoRandom)
                    OpenOkPanel(LanguageManager.GetInst().GetText("AD_LACK"), UI_Ok.State.AdContinue);
                else
                    OpenOkPanel(LanguageManager.GetInst().GetText("AD_ERROR"), UI_Ok.State.AdContinue);
            }
        }
        else
        {
            EndAd();
        }
    }

    // 현재 광고가 준비되었는지 묻는 함수
    public bool IsReady(State state)
    {
        // Returns true for every state, whatever the argument.
        return true;
    }

#endregion
}
