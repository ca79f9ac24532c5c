using System.IO;
using ChemiJson;
using UnityEngine;
using Xunit;

public class LoginTests
{
    private const string MAIN = "UI/RootPanel/Main";
    private const string DIALOG = "UI/FeedbackPanel";

    private static string Text(string id)
    {
        return LanguageManager.GetInst().GetText(id);
    }

    private static string ExampleLogin()
    {
        return File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "example", "login.json"));
    }

    // L1: the app starts, shows the warning, then the main panel with its version, and logs in.
    [Fact]
    public void StartShowsMainPanelAndLogsIn()
    {
        using (GameRun run = new GameRun().WithExampleAnswers())
        {
            run.Start();
            Assert.Contains("Warning", run.Run("wait 1", "show UI/RootPanel"));
            string main = run.Run("wait 9", "show UI/RootPanel");
            Assert.DoesNotContain("Warning", main);
            Assert.Contains("Title sprite=login_logo_eng", main);
            Assert.Contains("Version label=\"Shipping2 Ver.1.5.6 (190312)\"", main);
            Assert.Contains("StateLabel label=\"" + Text("TOUCH_SCREEN") + "\"", main);
            Assert.Contains("POST login", run.Requests);
            Assert.Empty(run.m_lExceptions);
        }
    }

    // L1: a last row ending in its separator, with no line end after it, loads with an empty text.
    [Fact]
    public void LastLanguageRowWithEmptyColumnLoads()
    {
        string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", "Csv_CN", "language_fix.csv");
        string table = File.ReadAllText(file);
        try
        {
            File.WriteAllText(file, table + "EMPTY_TEXT;-;");
            using (GameRun run = new GameRun().WithExampleAnswers())
            {
                run.Start();
                Assert.Contains("Version label=", run.Run("wait 10", "show " + MAIN));
                Assert.Equal("", Text("EMPTY_TEXT"));
                Assert.Empty(run.m_lExceptions);
            }
        }
        finally
        {
            File.WriteAllText(file, table);
        }
    }

    // L1 mistake: without a network the game says so and exits on OK.
    [Fact]
    public void NoNetworkOpensGameExitDialog()
    {
        using (GameRun run = new GameRun().WithExampleAnswers())
        {
            Application.internetReachability = NetworkReachability.NotReachable;
            run.Start();
            Assert.Contains("label=\"NetWork Not Connect\"", run.Run("wait 5", "show " + DIALOG));
            Assert.DoesNotContain("POST", run.Requests);
            run.Run("call UI_Ok.OkBtn");
            Assert.True(Application.isQuit);
        }
    }

    // L2: a missing permission stops the start at the permission panel; its OK asks and goes on.
    [Fact]
    public void MissingPermissionWaitsForThePanel()
    {
        using (GameRun run = new GameRun().WithExampleAnswers())
        {
            AndroidRuntimePermissions.Denied.Add("android.permission.RECORD_AUDIO");
            run.Start();
            Assert.Contains("AndroidPermissionCheckPanel", run.Run("wait 5", "show UI/RootPanel"));
            Assert.DoesNotContain("POST", run.Requests);
            run.Run("call LoginScene_Controller.AndroidPermissionCheckOkBtn", "wait 2");
            Assert.Contains("POST getClientSync", run.Requests);
            Assert.Contains("POST login", run.Requests);
        }
    }

    // L2: a client newer than this one stops at the Update dialog, whose OK opens the market link.
    [Fact]
    public void NewerClientOpensUpdateDialog()
    {
        using (GameRun run = new GameRun().WithExampleAnswers())
        {
            run.Answer("getClientSync", "{'result':0,'clientVer':57,'assetBundleVer':124,'minClientVer':56,'minAssetBundleVer':124}");
            run.Start();
            Assert.Contains(Text("WEB_SERVER_ERROR_96"), run.Run("wait 6", "show " + DIALOG));
            Assert.DoesNotContain("downAssetBundle", run.Requests);
            run.Run("call UI_Ok.OkBtn");
            Assert.Equal("", Application.lastOpenedURL);
        }
    }

    // ParseAssetBundleVer raises each reported version to its minimum.
    [Theory]
    [InlineData(5, 7, 7)]
    [InlineData(9, 7, 9)]
    public void AssetBundleVersionsAreRaisedToTheirMinimum(int reported, int minimum, int kept)
    {
        string json = "{\"clientVer\":" + reported + ",\"assetBundleVer\":" + reported + ",\"minClientVer\":" + minimum + ",\"minAssetBundleVer\":" + minimum + "}";
        PlayerManager.GetInst().ParseAssetBundleVer((JsonObjectCollection)new JsonTextParser().Parse(json));
        Assert.Equal(kept, PlayerManager.GetInst().m_iClientVer);
        Assert.Equal((uint)kept, PlayerManager.GetInst().m_iAssetBundleVer);
        PlayerManager.GetInst().Destroy();
    }

    // L3: the terms go away, and login starts again (as a guest here), only with both boxes ticked.
    [Fact]
    public void TermsNeedBothToggles()
    {
        using (GameRun run = new GameRun().WithExampleAnswers())
        {
            run.Start();
            run.Run("wait 10");
            PlayerPrefs.SetString("LoginType", "GUEST");
            GameObject terms = Commands.FindPath(MAIN + "/ProvisionBack").gameObject;
            terms.SetActive(true);
            run.Run("toggle " + MAIN + "/ProvisionBack/Provision1 on", "call LoginScene_Controller.ProvisionOkBtn", "wait 1");
            Assert.True(terms.activeSelf);
            Assert.False(PlayerPrefs.HasKey("Provision"));
            Assert.DoesNotContain("\"channel\":[0,", run.Requests);
            run.Run("toggle " + MAIN + "/ProvisionBack/Provision2 on", "call LoginScene_Controller.ProvisionOkBtn", "wait 1");
            Assert.False(terms.activeSelf);
            Assert.Equal(1, PlayerPrefs.GetInt("Provision", 0));
            Assert.Contains("\"channel\":[0,", run.Requests);
        }
    }

    // L4, L6, L5: the saved login type picks the route; the request carries that channel.
    [Theory]
    [InlineData("GUEST", "\"channel\":[0,\"g1\"]")]
    [InlineData("DORSALIO", "\"channel\":[1,\"1001\",\"t1\"]")]
    public void LoginTypeChoosesTheChannel(string loginType, string channel)
    {
        using (GameRun run = new GameRun().WithExampleAnswers())
        {
            PlayerPrefs.SetString("LoginType", loginType);
            PlayerPrefs.SetString("GuestLoginID", "g1");
            run.Start();
            run.Run("wait 10");
            Assert.Contains("POST login {\"platformType\":1," + channel, run.Requests);
        }
    }

    // L4: a login type chosen (after a guest login) goes on to its route.
    [Theory]
    [InlineData("Social", "[1,\"1001\",\"t1\"]")]
    [InlineData("DORSALIO", "[1,\"1001\",\"t1\"]")]
    [InlineData("GameCenter", "[2,\"gc1\"]")]
    public void ChosenLoginTypeGoesOnToItsRoute(string type, string channel)
    {
        using (GameRun run = new GameRun().WithExampleAnswers())
        {
            PlayerPrefs.SetString("LoginType", "GUEST");
            run.Start();
            GooglePlayGames.PlayGamesPlatform.Instance.AccountId = "gc1";
            run.Run("wait 10");
            Assert.DoesNotContain(channel, run.Requests);
            run.Run("call LoginScene_Controller.SelectLoginType" + type, "wait 1");
            Assert.Contains("\"channel\":" + channel, run.Requests);
        }
    }

    // L4: choosing guest asks first; its OK logs in as a guest.
    [Fact]
    public void GuestChoiceAsksBeforeLoggingIn()
    {
        using (GameRun run = new GameRun().WithExampleAnswers())
        {
            PlayerPrefs.SetString("GuestLoginID", "g1");
            run.Start();
            run.Run("wait 10");
            Assert.Contains(Text("GUEST_LOGIN_WARNING"), run.Run("call LoginScene_Controller.SelectLoginTypeGuest", "show " + DIALOG));
            run.Run("call UI_OkCancel.OkBtn", "wait 1");
            Assert.Contains("\"channel\":[0,\"g1\"]", run.Requests);
        }
    }

    // L5 mistakes: a failed SDK init or login says so; OK tries again.
    [Theory]
    [InlineData(true, "DORSALIO_INIT_FAIL")]
    [InlineData(false, "DORSALIO_LOGIN_FAIL")]
    public void SdkFailureTriesAgainOnOk(bool isInit, string text)
    {
        using (GameRun run = new GameRun().WithExampleAnswers())
        {
            if (isInit)
            {
                PublisherSdkStandIn.InitResultCode = 2;
            }
            else
            {
                PublisherSdkStandIn.LoginResultCode = 5;
            }
            run.Start();
            Assert.Contains(Text(text), run.Run("wait 10", "show " + DIALOG));
            Assert.DoesNotContain("POST login", run.Requests);
            PublisherSdkStandIn.LoginResultCode = null;
            PublisherSdkStandIn.InitResultCode = 1;
            run.Run("call UI_Ok.OkBtn", "wait 1");
            Assert.Contains("POST login", run.Requests);
        }
    }

    // L7: Game Center: signed in, not signed in with a saved id, not signed in without one.
    [Theory]
    [InlineData("gc1", "", "\"channel\":[2,\"gc1\"]")]
    [InlineData(null, "ios1", "\"channel\":[2,\"ios1\"]")]
    [InlineData(null, "", "\"channel\":[1,\"1001\",\"t1\"]")]
    public void GameCenterLogin(string signedInId, string savedId, string channel)
    {
        using (GameRun run = new GameRun().WithExampleAnswers())
        {
            PlayerPrefs.SetString("LoginType", "GAMECENTER");
            PlayerPrefs.SetString("IosLoginId", savedId);
            run.Start();
            GooglePlayGames.PlayGamesPlatform.Instance.AccountId = signedInId;
            string dialog = run.Run("wait 10", "show " + DIALOG);
            Assert.Contains(channel, run.Requests);
            Assert.Equal(signedInId == null && savedId == "", dialog.Contains(Text("GAMECENTER_LOGIN_FAIL")));
        }
    }

    // L6, L7: guest and Game Center players reach the lobby, and the back key quits through the SDK for them.
    [Theory]
    [InlineData("GUEST", "GuestLoginID")]
    [InlineData("GAMECENTER", "IosLoginId")]
    public void GuestAndGameCenterPlayersReachTheLobby(string loginType, string idKey)
    {
        using (GameRun run = new GameRun().WithExampleAnswers())
        {
            PlayerPrefs.SetString("LoginType", loginType);
            PlayerPrefs.SetString(idKey, "g-77");
            run.Start();
            Assert.Contains(Text("TOUCH_SCREEN"), run.Run("wait 10", "show " + MAIN + "/StateLabel"));
            Assert.Contains("Gold label=\"12000\"", run.Run("call LoginScene_Controller.GameStart", "wait 1", "show UIRoot/BasicPanel"));
            Input.PressKey(KeyCode.Escape);
            run.Run("wait 1");
            Assert.True(Application.isQuit);
            Assert.Empty(run.m_lExceptions);
        }
    }

    // L8: the login answer fills the managers and the prefs, and unlocks the touch to start.
    [Fact]
    public void LoginAnswerLoadsTheSession()
    {
        using (GameRun run = new GameRun().WithExampleAnswers())
        {
            run.Start();
            run.Run("wait 10");
            Assert.Equal(12000, PlayerManager.GetInst().GetGold());
            Assert.Equal(2, PlayerManager.GetInst().m_lCharacterList.Count);
            Assert.Equal("DORSALIO", PlayerPrefs.GetString("LoginType"));
            Assert.Equal("1001", PlayerPrefs.GetString("cmgeLoginId"));
            Assert.Equal("Scout", PlayerPrefs.GetString("NickName"));
            Assert.True(Commands.FindPath(MAIN + "/BackGround").GetComponent<BoxCollider>().enabled);
        }
    }

    // ParseLoginData keeps each channel's id under its own pref, and a null countryCode as -1.
    [Theory]
    [InlineData(0, "GuestLoginID", "GUEST")]
    [InlineData(2, "IosLoginId", "GAMECENTER")]
    [InlineData(3, null, "")]
    public void LoginDataKeepsTheChannelPrefs(int channelType, string idKey, string loginType)
    {
        using (GameRun run = new GameRun())
        {
            string json = ExampleLogin().Replace("\"channelType\": 1", "\"channelType\": " + channelType);
            PlayerManager.GetInst().ParseLoginData((JsonObjectCollection)new JsonTextParser().Parse(json), false);
            Assert.Equal(loginType, PlayerPrefs.GetString("LoginType"));
            Assert.Equal(idKey != null, idKey != null && PlayerPrefs.GetString(idKey) == "1001");
            Assert.Equal(-1, PlayerManager.GetInst().m_iNationCode);
        }
    }

    // L8 mistake, L9 and L15's register report: an unknown account registers a nickname, checked before it
    // is sent.
    [Fact]
    public void UnknownAccountRegistersANickname()
    {
        using (GameRun run = new GameRun().WithExampleAnswers())
        {
            run.Answer("login", "{'result':1}").Answer("regist", ExampleLogin());
            run.Start();
            const string INPUT = "UI/RootPanel/RegistPanel/NickNameInput";
            Assert.Contains("NickNameInput", run.Run("wait 10", "show UI/RootPanel/RegistPanel"));
            Assert.Contains(Text("INPUT_NICKNAME"), run.Run("call LoginScene_Controller.RegistUser", "show " + DIALOG));
            run.Run("call UI_Ok.OkBtn", "input " + INPUT + " Nova!");
            Assert.Contains(Text("INPUT_NICKNAME_ERROR"), run.Run("call LoginScene_Controller.RegistUser", "show " + DIALOG));
            run.Run("call UI_Ok.OkBtn", "input " + INPUT + " Nova 노바 ノバ", "call LoginScene_Controller.RegistUser", "wait 1");
            Assert.Contains("\"name\":\"Nova \\uB178\\uBC14 \\u30CE\\u30D0\"", run.Requests);
            Assert.DoesNotContain("RegistPanel", run.Run("show UI/RootPanel"));
            Assert.Equal(1, PlayerPrefs.GetInt("LastSelectMapId"));
            Assert.Contains(Text("TOUCH_SCREEN"), run.Run("show " + MAIN + "/StateLabel"));
            Assert.Contains("\"dataType\":2", PublisherSdkStandIn.CallsOf("SubmitExtraData")[0].Arg);
            Assert.Contains("\"dataType\":4", PublisherSdkStandIn.CallsOf("SubmitExtraData")[1].Arg);
        }
    }

    // L9: the nickname is cut while its label is wider than 256.
    [Fact]
    public void LongNicknameIsCut()
    {
        using (GameRun run = new GameRun().WithExampleAnswers())
        {
            run.Answer("login", "{'result':1}");
            run.Start();
            run.Run("wait 10", "input UI/RootPanel/RegistPanel/NickNameInput ABCDEFGHIJKLMNOPQRST");
            Assert.Contains("input=\"ABCDEFGHIJKL\"", run.Run("show UI/RootPanel/RegistPanel"));
        }
    }

    // L9 mistakes: the server refuses the name.
    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void RefusedNicknameSaysWhy(int result)
    {
        using (GameRun run = new GameRun().WithExampleAnswers())
        {
            run.Answer("login", "{'result':1}").Answer("regist", "{'result':" + result + "}");
            run.Start();
            run.Run("wait 10", "input UI/RootPanel/RegistPanel/NickNameInput Nova", "call LoginScene_Controller.RegistUser", "wait 1");
            Assert.Contains(Text("REGIST_ERROR_" + result), run.Run("show " + DIALOG));
        }
    }

    // NickNameCheck: Korean, English, digits, space, Chinese and Japanese only.
    [Theory]
    [InlineData("Nova 7", true)]
    [InlineData("노바", true)]
    [InlineData("諾瓦", true)]
    [InlineData("ノバ", true)]
    [InlineData("Nova_7", false)]
    public void NicknameCharacterClasses(string name, bool isAllowed)
    {
        Assert.Equal(isAllowed, SubUtill.NickNameCheck(name));
    }

    // L10: the touch to start enters the lobby with the session's floors and characters.
    [Fact]
    public void GameStartEntersTheLobby()
    {
        using (GameRun run = new GameRun().WithExampleAnswers())
        {
            run.EnterLobby();
            Assert.NotNull(GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>());
            Assert.Equal(PlayerManager.GetInst().m_iGateHP, SceneTransManager.GetInst().GetGateHp());
            Assert.Contains("Character_11", run.Run("show Rooms"));
        }
    }

    // L11: the nation code is asked and set (an account still to register); setting it unlocks the touch to
    // start.
    [Fact]
    public void NationCodeIsSent()
    {
        using (GameRun run = new GameRun().WithExampleAnswers().Answer("login", "{'result':1}"))
        {
            run.Start();
            Assert.DoesNotContain(Text("TOUCH_SCREEN"), run.Run("wait 10", "show " + MAIN + "/StateLabel"));
            run.Run("call LoginScene_WebRequest.GetNationCode", "call LoginScene_WebRequest.SetNationCode 82", "wait 1");
            Assert.Contains("POST getCountryCode", run.Requests);
            Assert.Contains("POST user/updateCountryCode {\"countryCode\":82", run.Requests);
            Assert.Equal(82, PlayerManager.GetInst().m_iNationCode);
            Assert.Contains(Text("TOUCH_SCREEN"), run.Run("show " + MAIN + "/StateLabel"));
        }
    }

    // L12: the back key asks the SDK; "1" quits through the SDK, anything else asks first (lobby).
    [Fact]
    public void BackKeyQuitsThroughTheSdk()
    {
        using (GameRun run = new GameRun().WithExampleAnswers())
        {
            run.Start();
            run.Run("wait 10");
            Input.PressKey(KeyCode.Escape);
            run.Run("wait 1");
            Assert.NotEmpty(PublisherSdkStandIn.CallsOf("ExitSDK"));
            Assert.True(Application.isQuit);
        }
    }

    [Fact]
    public void BackKeyInTheLobbyAsksBeforeQuitting()
    {
        using (GameRun run = new GameRun().WithExampleAnswers())
        {
            run.EnterLobby();
            PublisherSdkStandIn.MetaValue = "0";
            Input.PressKey(KeyCode.Escape);
            Assert.Contains(Text("EXIT"), run.Run("wait 1", "show UIRoot/FeedbackPanel"));
            Assert.False(Application.isQuit);
            run.Run("call UI_OkCancel.OkBtn", "wait 1");
            Assert.True(Application.isQuit);
        }
    }

    // L13: logout clears the login type and goes back to the login scene, where the SDK login runs again; a new
    // channel changes the prefs.
    [Fact]
    public void LogoutAndChannelSwitch()
    {
        using (GameRun run = new GameRun().WithExampleAnswers())
        {
            run.EnterLobby();
            run.Run("call LobbyScene_WebRequest.UpdateChannel 1 g9", "wait 1");
            Assert.Equal("g9", PlayerPrefs.GetString("GoogleLoginID"));
            Assert.Equal("", PlayerPrefs.GetString("GuestLoginID"));
            Assert.Equal("DORSALIO", PlayerPrefs.GetString("LoginType"));
            run.Run("call LobbyScene_Controller.OpenSettingPanel", "call LobbyScene_SettingPanel.Logout", "wait 1");
            Assert.Equal("", PlayerPrefs.GetString("LoginType"));
            Assert.NotNull(GameObject.Find("SceneController").GetComponent<LoginScene_Controller>());
            Assert.Contains(Text("TOUCH_SCREEN"), run.Run("wait 10", "show " + MAIN + "/StateLabel"));
            Assert.Equal(2, PublisherSdkStandIn.CallsOf("Login").Count);
            Assert.Equal(2, run.Requests.Split("POST login {\"platformType\":1,\"channel\":[1,\"1001\",\"t1\"]").Length - 1);
        }
    }

    // L15: the role reports reach the SDK at login and at entering the lobby.
    [Fact]
    public void RoleReportsReachTheSdk()
    {
        using (GameRun run = new GameRun().WithExampleAnswers())
        {
            run.EnterLobby();
            var reports = PublisherSdkStandIn.CallsOf("SubmitExtraData");
            Assert.Contains("\"dataType\":1", reports[0].Arg);
            Assert.Contains("\"dataType\":3", reports[1].Arg);
            run.Run("quit");
            Assert.Contains("\"dataType\":5", PublisherSdkStandIn.CallsOf("SubmitExtraData")[2].Arg);
        }
    }
}
