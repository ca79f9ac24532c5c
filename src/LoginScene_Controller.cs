/*
 * Drives the login scene from app start to the touch-to-start screen. Start resets the game's
 * manager singletons, loads the fixed and web-error strings, picks the title logo and runs
 * StartPanel. StartPanel shows a warning for three seconds, fades it out, then calls MainPanelOn,
 * which checks the network and the Android permissions. Login routes by the LoginType saved in
 * PlayerPrefs: guest and Game Center login fill PlayerManager's channel fields and hand off to
 * LoginScene_WebRequest, while DORSALIO login calls PhoneManager.InitAndroidYongHeSDK.
 * LoginScene_WebRequest reports back through OpenRegistPanel and GameStartTouchUnlock, and until
 * the latter runs, Update animates a row of dots in the state label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using DG.Tweening;
using UnityEngine.Analytics;

public class LoginScene_Controller : MonoBehaviour
{
    public GameObject m_pRootPanel;
    public GameObject m_pMain;
    public GameObject m_pRegistPanel;
    public GameObject m_pSelectLoginTypePanel;
    public GameObject m_pWarning;

    public UILabel m_pStateLabel;
    public UIInput m_pNickNameInput;

    public UI_FeedbackPanel m_pFeedBackPanel;
    public LoginScene_WebRequest m_pLoginWebRequest;

    public GameObject m_pAndroidPermissionCheckPanel;

    /// <summary>
    /// True from Start until GameStartTouchUnlock; while it is set, Update keeps redrawing the dot
    /// animation in m_pStateLabel.
    /// </summary>
    private bool m_isLoginSceneLoading;
    /// <summary>
    /// Seconds since the dot label was last redrawn; it is reset to zero at each redraw.
    /// </summary>
    private float m_fLoginSceneTimer;
    /// <summary>
    /// Number of dot redraws so far; only its value modulo 10 is used.
    /// </summary>
    private int m_iLoginSceneCount;

    /// <summary>
    /// Permissions from AndroidPermissionCheck's list that were not granted at the last check;
    /// AndroidPermissionCheckOkBtn requests exactly these.
    /// </summary>
    private List<string> m_lRequirePermission;

    private void Start()
    {
        SubUtill.ShowLog("Underworld App Start");
        Application.targetFrameRate = 60;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // 구글 플레이 초기화
        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
        GooglePlayGames.PlayGamesPlatform.Activate();

		AdManager.Instance.Init ();
		AdbrixManager.Instance.Init ();
        ErrorExceptionManager.Instance.InitHandler(); // 에러 핸들러 매니저

        // Both panels stay hidden until StartPanel has set the screen resolution and turns them
        // on.
        m_pRootPanel.SetActive(false);
        m_pMain.SetActive(false);

        AbilityTableManager.GetInst().Destroy();
        BuffManager.GetInst().Destroy();
        CharacterManager.GetInst().Destroy();
        CsvManager.GetInst().Destroy();
        GlobalManager.GetInst().Destroy();
        InventoryManager.GetInst().Destroy();
        ItemManager.GetInst().Destroy();
        LanguageManager.GetInst().Destroy();
        MapManager.GetInst().Destroy();
        MarketManager.GetInst().Destroy();
        MissileManager.GetInst().Destroy();
        MissionManager.GetInst().Destroy();
        MonsterManager.GetInst().Destroy();
        ObjPoolManager.GetInst().Destroy();
        PlayerManager.GetInst().Destroy();
        PvPManager.GetInst().Destroy();
        ResourcesManager.GetInst().Destroy();
        RewardManager.GetInst().Destroy();
        RoomManager.GetInst().Destroy();
        SceneTransManager.GetInst().Destroy();
        StageManager.GetInst().Destroy();
        StorageManager.GetInst().Destroy();

        BonusEventManager.Instance.Init();
		CollectionEventManager.Instance.Init ();
        CollectionRewardManager.Instance.Init();
        m_pStateLabel.text = string.Empty;

        m_isLoginSceneLoading = true;
        m_fLoginSceneTimer = 0.0f;
        m_iLoginSceneCount = 0;

        // FixLanguageInit must run first, because it clears the Korean and Chinese dictionaries
        // that WebErrorLanguageInit then only adds to.
        FixLanguageInit();
        WebErrorLanguageInit();

        // The Japanese base language gets the Japanese logo, and every other language gets the
        // English one; MakePixelPerfect then resizes the sprite to the chosen image.
        if (LanguageManager.GetInst().GetBaseLanguage().Equals("Japanese"))
        {
            m_pMain.transform.Find("Title").GetComponent<UISprite>().spriteName = "login_logo_jap";
        }
        else
        {
            m_pMain.transform.Find("Title").GetComponent<UISprite>().spriteName = "login_logo_eng";
        }
        m_pMain.transform.Find("Title").GetComponent<UISprite>().MakePixelPerfect();

        StartCoroutine(StartPanel());
    }

    /// <summary>
    /// Builds m_lRequirePermission from the four listed permissions that are not granted. With none
    /// missing it calls AdbrixManager.IgaworksSetting; otherwise it shows the permission panel,
    /// whose OK button leads to AndroidPermissionCheckOkBtn.
    /// </summary>
    private void AndroidPermissionCheck()
    {
        string[] permissions = new string[] { "android.permission.WRITE_EXTERNAL_STORAGE", "android.permission.READ_PHONE_STATE", "android.permission.ACCESS_COARSE_LOCATION", "android.permission.RECORD_AUDIO" };

        m_lRequirePermission = new List<string>();
        for (int i = 0; i < permissions.Length; ++i)
        {
            if (AndroidRuntimePermissions.CheckPermission(permissions[i]) != AndroidRuntimePermissions.Permission.Granted)
            {
                m_lRequirePermission.Add(permissions[i]);
            }
        }

        if (m_lRequirePermission.Count == 0)
        {
            AdbrixManager.Instance.IgaworksSetting();
        }
        else
        {
            m_pAndroidPermissionCheckPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Hides the panel, requests the missing permissions, then re-runs the check, so the panel
    /// opens again while any permission is still missing and IgaworksSetting runs once all are
    /// granted.
    /// </summary>
    public void AndroidPermissionCheckOkBtn()
    {
        m_pAndroidPermissionCheckPanel.SetActive(false);
        AndroidRuntimePermissions.RequestPermissions(m_lRequirePermission.ToArray());

        AndroidPermissionCheck();
    }

    /// <summary>
    /// Reads Resources/Csv_CN/language_fix. SplitField turns the first line, a header, into a
    /// column-name-to-index map, and every later line is a ';'-separated row keyed by its id
    /// column.
    /// </summary>
    private void FixLanguageInit()
    {
        TextAsset csv = (TextAsset)Resources.Load("Csv_CN/language_fix");
        string[] csvLine = csv.text.Split('\n');
        Dictionary<string, int> index = SubUtill.SplitField(csvLine[0]);

        LanguageManager.GetInst().m_dKorean.Clear();
        LanguageManager.GetInst().m_dChinese.Clear();

        for (int i = 1; i < csvLine.Length; i++)
        {

            string[] field = csvLine[i].Split(';');
            // Rows whose first field is empty are skipped, such as the empty string left after a
            // trailing newline at the end of the file.
            if (field.Length == 0 || field[0].CompareTo(string.Empty) == 0)
            {
                continue;
            }

            if (field[field.Length - 1].EndsWith("\n"))
            {
                field[field.Length - 1] = field[field.Length - 1].Substring(0, field[field.Length - 1].Length - 1);
            }

            string strId = field[index["id"]];

            // Dictionary.Add throws ArgumentException on a duplicate key, so each id must appear
            // only once across this file and language_web_error.
            LanguageManager.GetInst().m_dKorean.Add(strId, field[index["korean"]]);
            LanguageManager.GetInst().m_dChinese.Add(strId, field[index["chinese"]]);
        }
    }

    /// <summary>
    /// Reads Resources/Csv_CN/language_web_error in the same format as FixLanguageInit. It does not
    /// clear the dictionaries, so its rows are added to the ones already loaded.
    /// </summary>
    private void WebErrorLanguageInit()
    {
        TextAsset csv = (TextAsset)Resources.Load("Csv_CN/language_web_error");
        string[] csvLine = csv.text.Split('\n');
        Dictionary<string, int> index = SubUtill.SplitField(csvLine[0]);

        for (int i = 1; i < csvLine.Length; i++)
        {
            string[] field = csvLine[i].Split(';');
            if (field.Length == 0 || field[0].CompareTo(string.Empty) == 0)
            {
                continue;
            }

            if (field[field.Length - 1].EndsWith("\n"))
            {
                field[field.Length - 1] = field[field.Length - 1].Substring(0, field[field.Length - 1].Length - 1);
            }

            string strId = field[index["id"]];

            LanguageManager.GetInst().m_dKorean.Add(strId, field[index["korean"]]);
            LanguageManager.GetInst().m_dChinese.Add(strId, field[index["chinese"]]);
        }
    }

    private void Update()
    {
        // The back key is ignored while a web request is pending or while either feedback popup is
        // open; otherwise it calls PhoneManager.GetMetaBooleanValue.
        if (Input.GetKeyDown(KeyCode.Escape) && !WebServer.Instance.GetIsRequesting())
        {
			if(!m_pFeedBackPanel.m_pOkCancelPanel.gameObject.activeSelf 
				&& !m_pFeedBackPanel.m_pOkPanel.gameObject.activeSelf)
			{
				PhoneManager.Instance.GetMetaBooleanValue ();
			}
        }

        if (m_isLoginSceneLoading == true)
        {
            m_fLoginSceneTimer += Time.deltaTime;

            // Every 0.05 s the counter grows and the label shows count % 10 dots, cycling from 0
            // to 9; for example, a count of 23 gives 3 dots.
            if (m_fLoginSceneTimer >= 0.05f)
            {
                m_iLoginSceneCount++;

                string strMessage = string.Empty;

                for (int i = 0; i < m_iLoginSceneCount % 10; i++)
                {
                    strMessage += ".";
                }

                // The timer is set back to zero rather than reduced by 0.05, so the time left over
                // from the frame is dropped.
                m_fLoginSceneTimer = 0.0f;

                m_pStateLabel.GetComponent<UILabel>().text = strMessage;
            }
        }
    }

    private IEnumerator StartPanel()
    {
        // The end-of-frame waits place the resolution change between two rendered frames, and the
        // root panel is only shown after the second wait.
        yield return new WaitForEndOfFrame();

        Screen.SetResolution(1080, 1920, true);

        yield return new WaitForEndOfFrame();

        m_pRootPanel.SetActive(true);

        float logoAlpha = 1.0f;

        Sequence logoSequence = DOTween.Sequence();
        m_pMain.SetActive(true);
        m_pWarning.SetActive(true);

        // The sequence holds for 3 s, then tweens logoAlpha linearly from 1 to 0 over 1 s, copying
        // each step to the warning sprite's alpha. On completion it hides the warning and starts
        // MainPanelOn.
        logoSequence.AppendInterval(3).Append(DOTween.To(() => logoAlpha, x => { logoAlpha = x; m_pWarning.GetComponent<UISprite>().alpha = logoAlpha; }, 0.0f, 1.0f).SetEase(Ease.Linear).OnComplete(() => { logoAlpha = 0f; m_pWarning.SetActive(false); StartCoroutine(MainPanelOn()); }));
    }

    private IEnumerator MainPanelOn()
    {
        AnalyticsManager.GetInst().FirstAppRunSuccess();
        yield return new WaitForEndOfFrame();

        m_pMain.SetActive(true);
        string publisherVer = string.Empty;
        publisherVer = "Shipping" + 2;
        // The version label combines the publisher tag "Shipping2", " Ver." and
        // SubUtill.GetClientVer(), followed by a fixed build suffix.
        m_pMain.transform.Find("Version").GetComponent<UILabel>().text = publisherVer + " Ver." + SubUtill.GetClientVer() + " (190312)";
        m_pMain.transform.Find("Copyright/Global").gameObject.SetActive(false);
        m_pMain.transform.Find("Copyright/Global").gameObject.SetActive(true);

        SoundManager.Instance.Play("uw_main", 0, true);
        // With a network it sets the server domain for index 2 and moves on to the permission
        // check. Without one it opens an OK popup in the GameExit state, and the login flow goes
        // no further here.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            WebServer.Instance.SetServerDomain(string.Format("http://gameserver{0}.example:12000", 2));
            AndroidPermissionCheck();
        }
        else
        {
            OpenOkPanel("NetWork Not Connect", UI_Ok.State.GameExit);
        }
    }

    /// <summary>
    /// Proceeds only when both provision toggles are on, storing Provision = 1 in PlayerPrefs
    /// before starting login; if either toggle is off, the tap does nothing.
    /// </summary>
    public void ProvisionOkBtn()
    {
        if (m_pMain.transform.Find("ProvisionBack/Provision1").GetComponent<UIToggle>().value && m_pMain.transform.Find("ProvisionBack/Provision2").GetComponent<UIToggle>().value)
        {
            m_pMain.transform.Find("ProvisionBack").gameObject.SetActive(false);

            PlayerPrefs.SetInt("Provision", 1);

            Login();

        }
    }

    public void Login()
    {
        LoginCheck();
    }

    /// <summary>
    /// An empty saved LoginType leads to OpenSelectLoginType; GUEST, DORSALIO and GAMECENTER each
    /// go to their own login, and any other value does nothing.
    /// </summary>
    public void LoginCheck()
    {
        string loginType = PlayerPrefs.GetString("LoginType", string.Empty);

        if (loginType.Equals(string.Empty))
        {
            OpenSelectLoginType();
        }
        else if (loginType.Equals("GUEST"))
        {
            GuestLogin();
        }
        else if (loginType.Equals("DORSALIO"))
        {
            DORSALIOLogin();
        }
        else if (loginType.Equals("GAMECENTER"))
        {
            GameCenterLogin();
        }
    }

    /// <summary>
    /// Goes straight to DORSALIO login, and the selection panel ends up hidden.
    /// </summary>
    public void OpenSelectLoginType()
    {
        Debug.Log("open select login type");
        m_pSelectLoginTypePanel.SetActive(true);
        m_pSelectLoginTypePanel.SetActive(false);
        DORSALIOLogin();
    }

    public void SelectLoginTypeGuest()
    {
        // Instead of logging in directly, it shows the guest warning as an OK/Cancel popup with an
        // image, in the GuestLoginWarning state.
        OpenOkCancelPanel(LanguageManager.GetInst().GetText("GUEST_LOGIN_WARNING"), UI_OkCancel.State.GuestLoginWarning, true);
    }

    public void SelectLoginTypeSocial()
    {
        SelectLoginTypeDORSALIO();
    }

    public void SelectLoginTypeDORSALIO()
    {
        m_pSelectLoginTypePanel.SetActive(false);
        DORSALIOLogin();
    }

    public void SelectLoginTypeGameCenter()
    {
        m_pSelectLoginTypePanel.SetActive(false);
        GameCenterLogin();
    }

    private void DORSALIOLogin()
    {
        PhoneManager.Instance.InitAndroidYongHeSDK();
    }

    /// <summary>
    /// Game Center login uses channel type 2 and the local user's id. If authentication fails, it
    /// falls back to the id saved under IosLoginId. With no saved id, it shows the failure message,
    /// clears LoginType and calls Login again, which then takes the empty-type path.
    /// </summary>
    private void GameCenterLogin()
    {
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate((bool success, string reasen) =>
            {
                if (success)
                {
                    PlayerManager.GetInst().ChannelType = 2;
                    PlayerManager.GetInst().ChannelId = ((UnityEngine.SocialPlatforms.IUserProfile)Social.localUser).id;
                    m_pLoginWebRequest.Login();
                }
                else
                {
                    string id = PlayerPrefs.GetString("IosLoginId", string.Empty);
                    if (id.Equals(string.Empty))
                    {
                        OpenOkPanel(LanguageManager.GetInst().GetText("GAMECENTER_LOGIN_FAIL"), UI_Ok.State.Normal);
                        PlayerPrefs.SetString("LoginType", string.Empty);
                        Login();
                    }
                    else
                    {
                        PlayerManager.GetInst().ChannelType = 2;
                        PlayerManager.GetInst().ChannelId = id;
                        m_pLoginWebRequest.Login();
                    }
                }
            });
        }
        else
        {
            PlayerManager.GetInst().ChannelType = 2;
            PlayerManager.GetInst().ChannelId = ((UnityEngine.SocialPlatforms.IUserProfile)Social.localUser).id;
            m_pLoginWebRequest.Login();
        }
    }

    /// <summary>
    /// Guest login uses channel type 0 and the id saved under GuestLoginID; that id may be empty,
    /// which Regist sends as null.
    /// </summary>
    public void GuestLogin()
    {
        PlayerManager.GetInst().ChannelType = 0;
        PlayerManager.GetInst().ChannelId = PlayerPrefs.GetString("GuestLoginID", string.Empty);
        m_pLoginWebRequest.Login();
    }

    public void OpenRegistPanel()
    {
        m_pRegistPanel.SetActive(true);
        m_pNickNameInput.defaultText = LanguageManager.GetInst().GetText("INPUT_NICKNAME");
    }

    /// <summary>
    /// Rejects a nickname that is empty or equal to the placeholder text, then any name
    /// SubUtill.NickNameCheck refuses, and shows a popup in either case. Only a nickname that
    /// passes both checks is sent to Regist.
    /// </summary>
    public void RegistUser()
    {
        if (LanguageManager.GetInst().GetText("INPUT_NICKNAME").Equals(m_pNickNameInput.value) || m_pNickNameInput.value.Equals(string.Empty))
        {
            OpenOkPanel(LanguageManager.GetInst().GetText("INPUT_NICKNAME"), UI_Ok.State.Normal);
            return;
        }
        else if (!SubUtill.NickNameCheck(m_pNickNameInput.value))
        {
            OpenOkPanel(LanguageManager.GetInst().GetText("INPUT_NICKNAME_ERROR"), UI_Ok.State.Normal);
            return;
        }

        m_pLoginWebRequest.Regist(m_pNickNameInput.value);
    }

    public void OnNickInputed()
    {
        // Drops the last character until the rendered label is at most 256 wide; for example, a
        // name rendered 260 wide loses one character per pass until it fits.
        while (m_pNickNameInput.label.width > 256)
        {
            m_pNickNameInput.value = m_pNickNameInput.value.Substring(0, m_pNickNameInput.value.Length - 1);
        }
    }

    public void GameStart()
    {
        PhoneManager.Instance.RecordUserRole(3);
        // Records user role 3, then goes to the lobby in player view, passing the room floors,
        // character list and gate HP held by the managers.
        SceneTransManager.GetInst().GoToLobbyScene(SceneTransManager.ViewPoint.ePlayerView, RoomManager.GetInst().m_lRoomFloorData, PlayerManager.GetInst().m_lCharacterList, null, PlayerManager.GetInst().m_iGateHP);
    }

    public void InAppInit()
    {
        // Any existing InAppHandler object is torn down and destroyed immediately, so that Init
        // runs with no earlier handler in the scene.
        if (GameObject.Find("InAppHandler") != null)
        {
            InAppManager.Instance.Destroy();
            DestroyImmediate(GameObject.Find("InAppHandler"));
        }
        InAppManager.Instance.Init();
    }

    /// <summary>
    /// This is the last step of both login and registration. It enables the background collider so
    /// a touch can start the game, stops the dot animation and shows the touch prompt.
    /// </summary>
    public void GameStartTouchUnlock()
    {
        m_pMain.transform.Find("BackGround").GetComponent<BoxCollider>().enabled = true;
        m_isLoginSceneLoading = false;
        m_pStateLabel.text = LanguageManager.GetInst().GetText("TOUCH_SCREEN");
    }

    public void OpenOkPanel(string str, UI_Ok.State state)
    {
        // Each popup helper activates the feedback panel object first, because its child popups
        // cannot show while their parent is inactive.
        m_pFeedBackPanel.gameObject.SetActive(true);
        m_pFeedBackPanel.OpenOkPanel(str, state);
    }

    public void OpenOkCancelPanel(string str, UI_OkCancel.State state, bool isImg)
    {
        m_pFeedBackPanel.gameObject.SetActive(true);
        m_pFeedBackPanel.OpenOkCancelPanel(str, state, isImg, null);
    }

    public void OpenLoadingPanel(string str)
    {
        m_pFeedBackPanel.gameObject.SetActive(true);
        m_pFeedBackPanel.OpenLoadingPanel(str);
    }

    public void CloseLoadingPanel()
    {
        // Only the loading popup is closed; the feedback panel object itself stays active.
        m_pFeedBackPanel.CloseLoadingPanel();
    }
}
