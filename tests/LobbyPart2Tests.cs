using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// Jobs B18-B36: the lobby's requests from the start, on answers written here (JSON with ' for ").
public class LobbyPart2Tests
{
    private const string DIALOG = "UIRoot/FeedbackPanel";
    private const string MIRA = "{'id':11,'hp':100,'rp':100,'exp':0,'name':'Mira','grade':2,'isInside':true,'isExploreWait':true}";
    private const string JUN = "{'id':12,'hp':80,'rp':90,'exp':120,'name':'Jun','grade':2,'isInside':true,'floorId':2,'slot':0}";
    // A citizen inside, free of work: a tap opens its info panel.
    private const string RIA = "{'id':13,'hp':100,'rp':60,'exp':0,'name':'Ria','grade':2,'isInside':true}";

    private static string J(string json)
    {
        return json.Replace('\'', '"');
    }

    private static string Text(string id)
    {
        return LanguageManager.GetInst().GetText(id);
    }

    private static string Chars(string ria)
    {
        return "'characters':[" + MIRA + "," + JUN + "," + ria + "]";
    }

    private static void Answer(GameRun run, string url, string json)
    {
        run.Answer(url, J(json));
    }

    // The example's login with Ria and the edits (pairs of old and new text) made to it.
    private static GameRun Lobby(params string[] edits)
    {
        GameRun run = new GameRun().WithExampleAnswers();
        string login = File.ReadAllText(Path.Combine(run.m_strAnswers, "login.json")).Replace("\"characters\": [", "\"characters\": [" + J(RIA) + ",");
        for (int i = 0; i < edits.Length; i += 2)
        {
            login = login.Replace(J(edits[i]), J(edits[i + 1]));
        }
        run.Answer("login", login);
        return run.EnterLobby();
    }

    private static LobbyScene_WebRequest Web()
    {
        return GameObject.Find("SceneController").GetComponent<LobbyScene_WebRequest>();
    }

    // B18: a finished mission is claimed (its gold flies to the counter) and the next shown; a mission is changed.
    [Fact]
    public void MissionsCompleteAndChange()
    {
        using (GameRun run = Lobby("'missions': [{'id': 1, 'nowCount': 0}]", "'missions': [{'id': 1, 'nowCount': 100}]"))
        {
            Answer(run, "mission/updates", "{'result':0,'gold':12050,'missions':[{'id':2,'nowCount':0}],'missionClearCnt':1}");
            run.Run("call LobbyScene_Controller.TapAlarm Mission", "call LobbyScene_WebRequest.MissionComplete 1 2", "wait 2");
            Assert.Contains("POST mission/updates {\"completeIds\":[1],\"openIds\":[2]", run.Requests);
            string panel = run.Run("show UIRoot/MissionPanel", "show UIRoot/BasicPanel/Goods/Gold");
            Assert.Contains("Title label=\"" + Text("MISSION_2") + "\"", panel);
            Assert.Contains("ClearCount label=\"1\"", panel);
            Assert.Contains("Gold label=\"12050\"", panel);
            Answer(run, "mission/change", "{'result':0,'ruby':20,'missions':[{'id':1,'nowCount':0}]}");
            panel = run.Run("call LobbyScene_WebRequest.MissionChange 2 1 false", "wait 0.1", "show UIRoot/MissionPanel", "show UIRoot/BasicPanel/Goods/Ruby");
            Assert.Contains("POST mission/change {\"closeId\":2,\"openId\":1,\"isFree\":false", run.Requests);
            Assert.Contains("Title label=\"" + Text("MISSION_1") + "\"", panel);
            Assert.Contains("Ruby label=\"20\"", panel);
        }
    }

    // B19: the inventory grows by a level for ruby.
    [Fact]
    public void InventoryCapacityUpgrade()
    {
        using (GameRun run = Lobby("'ruby': 30", "'ruby': 500"))
        {
            Answer(run, "lobby/upgradeInventory", "{'result':0,'ruby':400,'inventoryLevel':1}");
            run.Run("call LobbyScene_Controller.OpenItemListPanel true Normal Normal", "call LobbyScene_InventoryPanel.UpgradeInventory", "call UI_OkCancel.OkBtn", "wait 0.1");
            Assert.Contains("POST lobby/upgradeInventory", run.Requests);
            Assert.Contains("Count label=\"6/50\"", run.Run("show UIRoot/ItemListPanel/Count"));
            Assert.Contains("Ruby label=\"400\"", run.Run("show UIRoot/BasicPanel/Goods"));
        }
    }

    // B20: tapping the working citizen with the event takes its gold, shown over its head.
    [Fact]
    public void RandomEventGold()
    {
        using (GameRun run = Lobby())
        {
            Answer(run, "lobby/rewardRandomEvent", "{'result':0,'gold':12300,'randomEventGold':300}");
            run.Run("call LobbyScene_Controller.TapCharacter 12", "wait 0.1");
            Assert.Contains("POST lobby/rewardRandomEvent {\"characterSrl\":12", run.Requests);
            Assert.Equal("+300N", GameObject.Find("Character_12").transform.Find("TextMesh").GetComponent<TextMesh>().text);
            Assert.DoesNotContain("RandomEventIcon", run.Run("show Rooms/Room_2/Character_12"));
            Assert.Contains("Gold label=\"12300\"", run.Run("show UIRoot/BasicPanel/Goods"));
        }
    }

    // B21: the damaged gate is repaired to full for gold.
    [Fact]
    public void RepairGate()
    {
        using (GameRun run = Lobby())
        {
            SceneTransManager.GetInst().SetGateHp(150);
            Assert.Contains("RepairGold label=\"100\"", run.Run("call LobbyScene_Controller.TapRoom 1", "show UIRoot/RoomPanel/GateBack"));
            Answer(run, "shelterFloor/repairGateHp", "{'result':0,'gold':11900,'gateHp':200}");
            run.Run("call LobbyScene_RoomPanel.RepairBtn", "wait 0.1");
            Assert.Contains("Hp label=\"200/200\"", run.Run("show UIRoot/RoomPanel/GateBack"));
            Assert.Contains("Hp label=\"200/200\"", run.Run("show Rooms/Room_1/Open/Gate"));
            Assert.Contains("Gold label=\"11900\"", run.Run("show UIRoot/BasicPanel/Goods"));
        }
    }

    // B22: a sale without a store product is bought from the server; a store product goes to the billing
    // stand-in, which answers unpaid; a receipt the store paid is sent with the purchase and consumed.
    [Fact]
    public void ShopPurchase()
    {
        using (GameRun run = Lobby())
        {
            Answer(run, "lobby/buyMarketSale", "{'result':0,'ruby':20,'rewards':[{'type':7,'refId':101,'ref':'1'}],'items':[{'itemId':101,'cnt':2}]}");
            string screen = run.Run("call LobbyScene_Controller.OpenMarketPanel", "call LobbyScene_Controller.MarketBuyBtn 2", "wait 0.1", "show UIRoot");
            Assert.Contains("POST lobby/buyMarketSale {\"id\":2,\"marketType\":0", run.Requests);
            Assert.Contains("Box sprite=lobby_box_normal", screen);
            Assert.Contains("Img sprite=item_pipe", screen);
            Assert.DoesNotContain("MarketPanel", screen);
            Assert.Equal(2, InventoryManager.GetInst().GetNowItemCount());

            run.Run("call LobbyScene_RewardResultPanel.ClosePanel", "call LobbyScene_Controller.MarketBuyBtn 3", "wait 0.1");
            Assert.Single(PublisherSdkStandIn.CallsOf("Pay"));
            Assert.Contains(Text("INAPP_BUY_ERROR").Substring(0, 4), run.Run("show " + DIALOG));

            InAppManager.Instance.m_lBuyProductData.Add(new InAppManager.BuyProductData { m_strProductId = 3, m_strInAppPaidObj = "r-1" });
            screen = run.Run("call UI_Ok.OkBtn", "call LobbyScene_WebRequest.MarketBuy 3 r-1", "wait 0.1", "show UIRoot/RewardResultPanel");
            Assert.Contains("POST lobby/buyMarketSale {\"id\":3,\"inAppPaidObj\":\"r-1\",\"marketType\":0,\"platformType\":1", run.Requests);
            Assert.Contains("Box sprite=lobby_box_gold", screen);
            Assert.Empty(InAppManager.Instance.m_lBuyProductData);
        }
    }

    // B22: receipts paid but not delivered are sent on entering the lobby and consumed by the answer.
    [Fact]
    public void UndeliveredPurchasesRecovered()
    {
        using (GameRun run = new GameRun().WithExampleAnswers())
        {
            run.Start();
            run.Run("wait 10");
            InAppManager.Instance.m_lBuyProductData.Add(new InAppManager.BuyProductData { m_strProductId = 4, m_strInAppPaidObj = "r-2" });
            string dialog = run.Run("call LoginScene_Controller.GameStart", "wait 1", "show " + DIALOG);
            Assert.Contains("POST lobby/rePayment {\"products\":[{\"id\":4,\"inAppPaidObj\":\"r-2\",\"platformType\":1}]", run.Requests);
            Assert.Contains(Text("INAPP_FAIL_ITEM_STORAGE_GET"), dialog);
            Assert.Empty(InAppManager.Instance.m_lBuyProductData);
        }
    }

    // MarketBuyFail: failType 2 (already delivered) consumes the receipt, another failure keeps it.
    [Theory]
    [InlineData(1, 1)]
    [InlineData(2, 0)]
    public void MarketBuyFailConsumesReceiptOnType2(int failType, int receiptsLeft)
    {
        using (GameRun run = Lobby())
        {
            InAppManager.Instance.m_lBuyProductData.Add(new InAppManager.BuyProductData { m_strProductId = 3, m_strInAppPaidObj = "r-1" });
            Answer(run, "lobby/buyMarketSale", "{'result':" + failType + "}");
            string dialog = run.Run("call LobbyScene_WebRequest.MarketBuy 3 r-1", "wait 0.1", "show " + DIALOG);
            Assert.Contains(Text("MARKET_BUY_ERROR_" + failType), dialog);
            Assert.Equal(receiptsLeft, InAppManager.Instance.m_lBuyProductData.Count);
        }
    }

    // B23: one citizen's RP is cured from its info panel, the raid group's all at once.
    [Fact]
    public void RpCureOneAndAll()
    {
        using (GameRun run = Lobby())
        {
            Answer(run, "character/cureRp", "{'result':0,'ruby':25," + Chars(RIA.Replace("'rp':60", "'rp':100")) + "}");
            run.Run("call LobbyScene_Controller.TapCharacter 13", "call LobbyScene_CitizenInfoPanel.RpCureBtn", "wait 0.1");
            Assert.Contains("POST character/cureRp {\"srl\":13,\"type\":1", run.Requests);
            Assert.Contains("Rp label=\"100\"", run.Run("show UIRoot/CitizenInfoPanel"));
            Answer(run, "character/cureAllRp", "{'result':0,'ruby':20," + Chars(RIA).Replace("'rp':90", "'rp':100") + "}");
            run.Run("call LobbyScene_CitizenInfoPanel.ClosePanel", "call LobbyScene_Controller.OpenOccupationPanel", "call LobbyScene_Controller.OccupationCitizenBtn", "call LobbyScene_OccuaptionCitizenPanel.AllRpCureBtn", "wait 0.1");
            Assert.Contains("POST character/cureAllRp {\"type\":2", run.Requests);
            Assert.Contains("Jun RP 100", run.Run("show UIRoot/OccupationCitizenListPanel/List"));
            Assert.Contains("Ruby label=\"20\"", run.Run("show UIRoot/BasicPanel/Goods"));
        }
    }

    // B24: a working citizen gains experience; a citizen levels up by gold.
    [Fact]
    public void CitizenGrowth()
    {
        using (GameRun run = Lobby())
        {
            Answer(run, "shelterFloor/procExpUp", "{'result':0," + Chars(RIA).Replace("'exp':120", "'exp':300") + "}");
            run.Run("call LobbyScene_WebRequest.UpdateExp 12", "wait 0.1");
            Assert.Equal("Lv.3", GameObject.Find("Character_12").transform.Find("TextMesh").GetComponent<TextMesh>().text);
            Answer(run, "character/lvUpByGold", "{'result':0,'gold':11000,'levelUpFailCount':0," + Chars(RIA.Replace("'exp':0", "'exp':100")) + "}");
            string panel = run.Run("call LobbyScene_Controller.TapCharacter 13", "call LobbyScene_CitizenInfoPanel.LevelUpBtn", "wait 0.1", "show UIRoot/CitizenInfoPanel");
            Assert.Contains("POST character/lvUpByGold {\"characterSrl\":13,\"failCount\":0", run.Requests);
            Assert.Contains("Level label=\"Lv.2\"", panel);
            Assert.Contains("Success", panel);
            Assert.Contains("Gold label=\"11000\"", run.Run("show UIRoot/BasicPanel/Goods"));
        }
    }

    // B25: a citizen is renamed and its desire reset; a failed reset shows the reset's own error.
    [Fact]
    public void RenameAndDesireReset()
    {
        using (GameRun run = Lobby())
        {
            run.Run("call LobbyScene_Controller.TapCharacter 13", "call LobbyScene_CitizenInfoPanel.ChangeNameBtn", "input UIRoot/CitizenInfoPanel/ChangeNameBack/Input Kai", "call LobbyScene_CitizenInfoPanel.ChangeNameOkBtn", "wait 0.1");
            Assert.Contains("POST character/updateName {\"srl\":13,\"name\":\"Kai\"", run.Requests);
            Assert.Contains("Name label=\"Kai\"", run.Run("show UIRoot/CitizenInfoPanel"));
            Answer(run, "character/desireReset", "{'result':0,'ruby':20,'lastProductTs':0}");
            run.Run("call LobbyScene_CitizenInfoPanel.DesireResetBtn", "wait 0.1");
            Assert.Contains("POST character/desireReset {\"srl\":13", run.Requests);
            Assert.Contains("Ruby label=\"20\"", run.Run("show UIRoot/BasicPanel/Goods"));
            Answer(run, "character/desireReset", "{'result':1}");
            string dialog = run.Run("call LobbyScene_CitizenInfoPanel.DesireResetBtn", "wait 0.1", "show " + DIALOG);
            Assert.Contains("label=\"" + Text("DESIRE_CLEAR_ERROR_1") + "\"", dialog);
        }
    }

    // B26: a channel's account name is looked up; with none there the channel is linked.
    [Fact]
    public void AccountLink()
    {
        using (GameRun run = Lobby())
        {
            Answer(run, "user/getNameByChannel", "{'result':0,'tempNickName':'Old Scout'}");
            string dialog = run.Run("call LobbyScene_WebRequest.GetUser 1 g77", "wait 0.1", "show " + DIALOG);
            Assert.Contains("POST user/getNameByChannel {\"channel\":[1,\"g77\"]", run.Requests);
            Assert.Contains(LanguageManager.GetInst().GetText("MAPPING_ALLREADY", "Old Scout"), dialog);
            Answer(run, "user/getNameByChannel", "{'result':1}");
            dialog = run.Run("call UI_OkCancel.CancelBtn", "call LobbyScene_WebRequest.GetUser 1 g77", "wait 0.1", "show " + DIALOG);
            Assert.Contains(Text("MAPPING_START"), dialog);
            dialog = run.Run("call UI_OkCancel.OkBtn", "wait 0.1", "show " + DIALOG);
            Assert.Contains("POST user/updateChannel {\"channel\":[1,", run.Requests);
            Assert.Contains(Text("MAPPING_SUCCESS"), dialog);
            Assert.Equal(1, PlayerManager.GetInst().ChannelType);
        }
    }

    // B26: an id and password are set; an account found by them is switched to through the login scene.
    [Fact]
    public void AccountSetFindAndSwitch()
    {
        using (GameRun run = Lobby())
        {
            run.Run("call LobbyScene_Controller.OpenMappingRegistPanel", "input UIRoot/MappingRegistPanel/IdInput scout01", "input UIRoot/MappingRegistPanel/PwInput pass1234", "call LobbyScene_Controller.MappingRegistOkBtn", "wait 0.1");
            Assert.Contains("POST user/setIdPw {\"id\":\"scout01\",\"pw\":\"pass1234\"", run.Requests);
            Assert.Contains(Text("MAPPING_REGIST_SUCCESS"), run.Run("show " + DIALOG));
            Answer(run, "user/findAccount", "{'result':0,'nickName':'Far Scout'}");
            string dialog = run.Run("call UI_Ok.OkBtn", "call LobbyScene_Controller.OpenMappingLoginPanel", "input UIRoot/MappingLoginPanel/IdInput scout02", "input UIRoot/MappingLoginPanel/PwInput pass5678", "call LobbyScene_Controller.MappingLoginOkBtn", "wait 0.1", "show " + DIALOG);
            Assert.Contains(LanguageManager.GetInst().GetText("MAPPING_GET_SUCCESS", "Far Scout"), dialog);
            run.Run("call UI_OkCancel.OkBtn", "wait 1");
            Assert.Contains("POST user/changeAccount {\"id\":\"scout02\",\"pw\":\"pass5678\"", run.Requests);
            Assert.Equal("LoginScene", EngineLoop.ActiveSceneName);
        }
    }

    // B26: the account is deleted: the login prefs are cleared and the login scene loads.
    [Fact]
    public void AccountDelete()
    {
        using (GameRun run = Lobby())
        {
            run.Run("call LobbyScene_Controller.OpenSettingPanel", "call LobbyScene_SettingPanel.DropOutBtn", "call UI_OkCancel.OkBtn", "wait 1");
            Assert.Contains("POST user/dropout", run.Requests);
            Assert.Equal("", PlayerPrefs.GetString("LoginType"));
            Assert.Equal("LoginScene", EngineLoop.ActiveSceneName);
        }
    }

    // B27: skipping a running tutorial ends it; giving up the first one says so.
    [Fact]
    public void TutorialSkip()
    {
        using (GameRun run = Lobby())
        {
            run.Run("call TutorialManager.StartTutorial");
            Assert.NotNull(GameObject.Find("Step1(Clone)"));
            run.Run("call LobbyScene_WebRequest.ClearTutorial true true", "wait 0.1");
            Assert.Contains("POST user/updateTutorialProcType {\"tutorialProcType\":1,\"isOnGoing\":true", run.Requests);
            Assert.Null(GameObject.Find("Step1(Clone)"));
            Assert.True(PlayerManager.GetInst().m_isClearTutorial);
            Assert.Contains(Text("TUTORIAL_FIRST_CANCEL"), run.Run("call LobbyScene_WebRequest.ClearTutorial false false", "wait 0.1", "show " + DIALOG));
        }
    }

    // B28: a promo code and a coupon code are redeemed.
    [Fact]
    public void PromoAndCouponCodes()
    {
        using (GameRun run = Lobby())
        {
            string dialog = run.Run("call LobbyScene_Controller.OpenPromoCodeInputPanel", "input UIRoot/PromoCodeInputPanel/Input UW-OPEN ", "call LobbyScene_Controller.PromoCodeOkBtn", "wait 0.1", "show " + DIALOG);
            Assert.Contains("POST event/promoUwOpenWithChemi {\"userCode\":\"UW-OPEN\"", run.Requests);
            Assert.Contains(Text("CHEMI_PROMO_COMPLETE"), dialog);
            Answer(run, "lobby/rewardCoupon", "{'result':3}");
            dialog = run.Run("call UI_Ok.OkBtn", "call LobbyScene_Controller.OpenSettingPanel", "call LobbyScene_SettingPanel.CouponBtn", "input UIRoot/CouponPanel/Input C0UP0N", "call LobbyScene_CouponPanel.OkBtn", "wait 0.1", "show " + DIALOG);
            Assert.Contains("POST lobby/rewardCoupon {\"coupon\":\"C0UP0N\"", run.Requests);
            Assert.Contains(Text("COUPON_INPUT_FAIL_3"), dialog);
        }
    }

    // B29: a flag chosen in the lobby becomes the player's country.
    [Fact]
    public void CountryFromLobby()
    {
        using (GameRun run = Lobby())
        {
            string panel = run.Run("call LobbyScene_Controller.OpenNationSelectPanel", "call LobbyScene_FlagSelectPanel.SelectFlag 82", "wait 0.1", "show UIRoot/NationSelectPanel");
            Assert.Contains("POST user/updateCountryCode {\"countryCode\":82", run.Requests);
            Assert.Contains("NowFlag sprite=82", panel);
        }
    }

    // B30: the ad box is refreshed: a new one stands on a floor.
    [Fact]
    public void LobbyAdBoxRefresh()
    {
        using (GameRun run = Lobby())
        {
            Answer(run, "lobby/refreshRandomAdTs", "{'result':0,'lastLobbyRandomAdTs':1765000000}");
            Assert.DoesNotContain("RandomAdBox", run.Run("show Rooms"));
            Assert.Contains("RandomAdBox(Clone) sprite=lobby_adbox", run.Run("call LobbyScene_WebRequest.LobbyRandomAdReNew", "wait 0.1", "show Rooms"));
            Assert.Equal(1765000000, PlayerManager.GetInst().m_iLastLobbyRandomAdBoxTs);
        }
    }

    // B31: an occupation raid starts in the invasion scene, which loads empty.
    [Fact]
    public void OccupationRaidStart()
    {
        using (GameRun run = Lobby())
        {
            run.Run("call LobbyScene_Controller.OpenOccupationPanel", "call LobbyScene_Controller.OccupationStartBtn 1", "wait 1");
            Assert.Contains("POST occupation/captureStart {\"id\":1", run.Requests);
            Assert.Equal("InvasionScene", EngineLoop.ActiveSceneName);
            Assert.Null(GameObject.Find("SceneController"));
        }
    }

    // B32: the leaderboard's channel ids are named by the server and shown as rows.
    [Fact]
    public void TotalLeaderboard()
    {
        using (GameRun run = Lobby())
        {
            Answer(run, "user/getNameByChannels", "{'result':0,'userNameByChannelId':{'1001':'Scout','2002':'Rival'},'myLeaderBoardRank':2,'top100Ranks':[{'rank':2,'name':'1001','value':80},{'rank':1,'name':'2002','value':90}]}");
            List<PlayerManager.ChannelData> channels = new List<PlayerManager.ChannelData> { new PlayerManager.ChannelData { m_iType = 1, m_strName = "2002" } };
            Web().GetUserNameByChannelId(channels, "Leaderboard_1");
            string panel = run.Run("wait 0.1", "show UIRoot/TotalRankPanel");
            Assert.Contains("POST user/getNameByChannels {\"channel\":[[1,\"2002\"]],\"leaderBoardId\":\"Leaderboard_1\"", run.Requests);
            Assert.True(panel.IndexOf("Name label=\"Rival\"") < panel.IndexOf("Name label=\"Scout\""));
        }
    }

    // B33: banish points buy a gacha: a new waiting citizen, shown in the reward panel.
    [Fact]
    public void BanishPointGacha()
    {
        using (GameRun run = Lobby())
        {
            Answer(run, "lobby/rewardBanish", "{'result':0,'banishPoint':0,'rewards':[{'type':6,'refId':0,'ref':'1'}]," + Chars(RIA + ",{'id':14,'hp':100,'rp':100,'exp':0,'name':'Bo','grade':2,'isInside':false}") + "}");
            string screen = run.Run("call LobbyScene_Controller.OpenBanishPointPanel Menu", "call LobbyScene_BanishPointPanel.GachaBtn", "wait 0.1", "show UIRoot");
            Assert.Contains("POST lobby/rewardBanish", run.Requests);
            Assert.Contains("Title label=\"" + Text("REWARD_RESULT_BANISHPOINTGACHA") + "\"", screen);
            Assert.Contains("BanishPoint label=\"0\"", screen);
            Assert.Contains("Citizen\n", screen.Replace("\r", ""));
            Assert.DoesNotContain("BanishPointPanel", screen);
        }
    }

    // B34: a citizen goes on auto-exploration, is checked, turns back, explores again, is revived and comes home.
    [Fact]
    public void AutoExploration()
    {
        using (GameRun run = Lobby())
        {
            Answer(run, "autoExplore/start", "{'result':0,'fuel':70,'autoExplores':[{'characterSrl':13,'themaId':1,'endTs':1765000600}]}");
            run.Run("call LobbyScene_Controller.TapCharacter 13", "call LobbyScene_CitizenInfoPanel.AutoExploreStartBtn 1", "wait 0.1");
            Assert.Contains("POST autoExplore/start {\"characterSrl\":13,\"themaId\":1,\"type\":1", run.Requests);
            Assert.Null(GameObject.Find("Character_13"));
            Assert.Contains("List label=\"Ria : ", run.Run("show UIRoot/AutoExplorePanel"));
            Answer(run, "autoExplore/check", "{'result':0,'autoExplores':[{'characterSrl':13,'themaId':1,'endTs':0}]}");
            run.Run("call LobbyScene_AutoExploreInfoPanel.ClosePanel", "call LobbyScene_Controller.SelectAutoExploreThema 1", "wait 0.1");
            Assert.Contains("POST autoExplore/check {\"autoExploreDatas\":[{\"characterSrl\":13,\"themaId\":1}],\"type\":2", run.Requests);
            Assert.Contains(Text("AUTO_EXPLORE_ARRIVE"), run.Run("show UIRoot/AutoExplorePanel"));
            string[] urls = { "return", "reExplore", "resurrection" };
            foreach (string url in urls)
            {
                Answer(run, "autoExplore/" + url, "{'result':0,'autoExplores':[{'characterSrl':13,'themaId':1,'endTs':1765000900}]}");
            }
            run.Run("call LobbyScene_AutoExploreInfoPanel.ReturnBtn 13", "call LobbyScene_WebRequest.AutoExploreReExplore 13 1", "call LobbyScene_WebRequest.AutoExploreRevival 13 1", "wait 0.1");
            foreach (string url in urls)
            {
                Assert.Contains("POST autoExplore/" + url + " {\"characterSrl\":13,\"themaId\":1", run.Requests);
            }
            Assert.DoesNotContain(Text("AUTO_EXPLORE_ARRIVE"), run.Run("show UIRoot/AutoExplorePanel"));
            Answer(run, "autoExplore/end", "{'result':0,'autoExplores':[]}");
            run.Run("call LobbyScene_AutoExploreInfoPanel.EndBtn 13", "wait 0.1");
            Assert.NotNull(GameObject.Find("Character_13"));
            Assert.Contains(PlayerManager.GetInst().GetCharacter(13), PlayerManager.GetInst().m_lExploreWaitList);
            Assert.DoesNotContain("AutoExplorePanel", run.Run("show UIRoot"));
        }
    }

    // B34: a fast return and giving up bring the explorer home to wait at the door.
    [Theory]
    [InlineData("fastReturn", "AutoExploreFastReturnEnd")]
    [InlineData("giveup", "AutoExploreGiveUp")]
    public void AutoExplorationEndsEarly(string url, string method)
    {
        using (GameRun run = Lobby("'autoExplores': []", "'autoExplores': [{'characterSrl': 13, 'themaId': 1, 'endTs': 1765000600}]"))
        {
            Assert.Null(GameObject.Find("Character_13"));
            Answer(run, "autoExplore/" + url, "{'result':0,'autoExplores':[]}");
            run.Run("call LobbyScene_WebRequest." + method + " 13 1", "wait 0.1");
            Assert.Contains("POST autoExplore/" + url + " {\"characterSrl\":13,\"themaId\":1", run.Requests);
            Assert.NotNull(GameObject.Find("Character_13"));
            Assert.Empty(MapManager.GetInst().m_lAutoExploreInfoList);
            Assert.Contains("Hospital\n    Count label=\"2\"", run.Run("show UIRoot/BasicPanel/AlarmList").Replace("\r", ""));
        }
    }

    // AutoExploreUpdate: each check type opens where it was asked from.
    [Theory]
    [InlineData(1, "OpenMapSelectPanel", "AutoExplorePanel", "MapSelectPanel")]
    [InlineData(2, "OpenAutoExploreListPanel", "AutoExplorePanel", "AutoExploreListPanel")]
    [InlineData(3, "OpenAutoExplorePanel List 1", "AutoExplorePanel", "MapSelectPanel")]
    [InlineData(4, "CloseMapSelectPanel", "MapSelectPanel", "AutoExplorePanel")]
    [InlineData(5, "CloseAutoExploreListPanel", "AutoExploreListPanel", "AutoExplorePanel")]
    public void AutoExploreUpdateTypes(int type, string before, string shown, string hidden)
    {
        using (GameRun run = Lobby("'autoExplores': []", "'autoExplores': [{'characterSrl': 13, 'themaId': 1, 'endTs': 1765000600}]"))
        {
            Answer(run, "autoExplore/check", "{'result':0,'autoExplores':[{'characterSrl':13,'themaId':1,'endTs':0}]}");
            run.Run("call LobbyScene_Controller." + before);
            Web().AutoExploreUpdate(new List<MapManager.AutoExploreInfo>(MapManager.GetInst().m_lAutoExploreInfoList), type);
            string screen = run.Run("wait 0.1", "show UIRoot");
            Assert.Contains("\"type\":" + type, run.Requests);
            Assert.Contains("\n  " + shown + "\n", screen.Replace("\r", ""));
            Assert.DoesNotContain("\n  " + hidden + "\n", screen.Replace("\r", ""));
            Assert.Equal(type == 4 || type == 5, !screen.Contains(Text("AUTO_EXPLORE_ARRIVE")));
        }
    }

    // B35: a theme's challenge reward is taken.
    [Fact]
    public void ChallengeReward()
    {
        using (GameRun run = Lobby())
        {
            Answer(run, "lobby/rewardChallenge", "{'result':0,'ruby':40,'challenge':[{'themaId':1,'challengeReward':2}],'rewards':[{'type':2,'refId':0,'ref':'10'}]}");
            string screen = run.Run("call LobbyScene_Controller.OpenMapSelectPanel", "call LobbyScene_WebRequest.ChallengeRewardGet 1 2", "wait 0.1", "show UIRoot");
            Assert.Contains("POST lobby/rewardChallenge {\"themaId\":1,\"challengeReward\":2", run.Requests);
            Assert.Contains("Title label=\"" + Text("REWARD_RESULT_CHALLENGEREWARD") + "\"", screen);
            Assert.Contains("Ruby label=\"40\"", screen);
            Assert.DoesNotContain("MapSelectPanel", screen);
            Assert.Equal(2, MapManager.GetInst().m_lChallengeRewardList[0].m_iChallengeReward);
        }
    }

    // B35, GetGuideMissionReward: the guide step's reward type picks the box; closing shows the next step.
    [Theory]
    [InlineData(1, "lobby_box_gold")]
    [InlineData(2, "lobby_box_ruby")]
    public void GuideMissionRewardTypes(int step, string box)
    {
        using (GameRun run = Lobby("'tutorialDepth': 1, 'tutorialReward': 0", "'tutorialDepth': " + step + ", 'tutorialReward': 1"))
        {
            Answer(run, "lobby/rewardTutorial", "{'result':0,'gold':13000,'tutorialDepth':" + (step + 1) + ",'tutorialReward':0,'rewards':[{'type':1,'refId':0,'ref':'1000'}]}");
            string screen = run.Run("call LobbyScene_Controller.OpenGuideListPanel Lobby", "call LobbyScene_GuideListPanel.RewardBtn", "wait 0.1", "show UIRoot");
            Assert.Contains("POST lobby/rewardTutorial {\"tutorialDepth\":" + step, run.Requests);
            Assert.Contains("Box sprite=" + box, screen);
            Assert.Contains("Gold label=\"13000\"", screen);
            Assert.Contains(Text("GUIDE_STEP_" + (step + 1)), run.Run("call LobbyScene_RewardResultPanel.ClosePanel", "show UIRoot/MissionPanel/GuideStep"));
        }
    }

    // B36: gold buys a pick of prepare buffs, counted and floated over their rows.
    [Fact]
    public void PrepareBuffCoinPick()
    {
        using (GameRun run = Lobby())
        {
            Answer(run, "lobby/rewardCoinPick", "{'result':0,'gold':11500,'prepareBuffCntPerId':{'1':2,'2':2},'rewards':[{'type':3,'refId':2,'ref':'1'},{'type':3,'refId':2,'ref':'1'}]}");
            string panel = run.Run("call LobbyScene_Controller.TapCharacter 13", "call LobbyScene_CitizenInfoPanel.CoinPickBtn", "wait 0.1", "show UIRoot/CitizenInfoPanel/ExploreBack");
            Assert.Contains("POST lobby/rewardCoinPick", run.Requests);
            Assert.Contains("lobby_start_item_concentration\n      Count label=\"2\"\n      GetEffect label=\"+2\"", panel.Replace("\r", ""));
            Assert.Contains("Gold label=\"11500\"", panel);
        }
    }

    // PostCntUpdate after a paid purchase: the mailbox count is polled 5 s apart until it changes (then the
    // mail count and the sale's count go up), and given up after three polls.
    [Theory]
    [InlineData(2, 2)]
    [InlineData(0, 3)]
    public void PostCountPolls(int laterCount, int polls)
    {
        using (GameRun run = Lobby())
        {
            PublisherSdkStandIn.PayResultCode = 10;
            Answer(run, "lobby/postCounter", "{'result':0,'postCnt':0}");
            run.Run("call LobbyScene_Controller.MarketBuyBtn 3", "wait 6");
            Answer(run, "lobby/postCounter", "{'result':0,'postCnt':" + laterCount + "}");
            string dialog = run.Run("wait 10", "show " + DIALOG);
            Assert.Equal(polls, run.Requests.Split("POST lobby/postCounter").Length - 1);
            Assert.Contains(Text(polls == 3 ? "PAY_MAILBOX_REQUEST_OVER" : "INAPP_SUCCESS_POST"), dialog);
            Assert.Equal(polls == 3 ? 0 : 1, MarketManager.GetInst().GetMarketSaleData(3).m_iNowBuyCnt);
            Assert.Null(PhoneManager.Instance.buyData);
        }
    }
}
