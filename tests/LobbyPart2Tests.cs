using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Jobs B18-B36: the lobby's requests from the start, on answers written here (JSON with ' for ").
public class LobbyPart2Tests
{
    /// <summary>
    /// Prints the feedback panel, where the game's OK and OK/Cancel dialogs show their text.
    /// </summary>
    const string DIALOG = "show UIRoot/FeedbackPanel";
    /// <summary>
    /// Prefixes for call commands, followed by the method name and any arguments, as in WEB +
    /// "MissionComplete 1 2".
    /// </summary>
    const string LOBBY = "call LobbyScene_Controller.";
    const string WEB = "call LobbyScene_WebRequest.";
    const string INFO = "call LobbyScene_CitizenInfoPanel.";
    // Ria: inside and free of work, so a tap opens her info panel.
    const string RIA = "{'id':13,'hp':100,'rp':60,'exp':0,'name':'Ria','grade':2,'isInside':true}";
    /// <summary>
    /// One auto-exploration for Ria (13) on theme 1, ending 600 seconds after the serverTime
    /// EventTests gives for the example login.
    /// </summary>
    const string EXPLORING = "'autoExplores': [{'characterSrl': 13, 'themaId': 1, 'endTs': 1765000600}]";
    // The login edit that adds Ria to the example's characters.
    const string CHARACTERS = "'characters': [";
    /// <summary>
    /// Login replaces the opening of the example's array with this text, so Ria becomes the first
    /// entry ahead of the example's own characters.
    /// </summary>
    const string WITH_RIA = CHARACTERS + RIA + ",";

    static string Text(string id)
    {
        return LanguageManager.GetInst().GetText(id);
    }

    // The example login's characters with Ria as given.
    static string Chars(string ria)
    {
        // Mira and Jun both appear; where a test edits a value, the order of Replace decides who
        // changes. Mira also has 'rp':100 and 'exp':0, so Ria's values are edited in RIA before
        // the array is built, while Jun's unique 'rp':90 and 'exp':120 are edited in the built
        // text.
        return "'characters':[{'id':11,'hp':100,'rp':100,'exp':0,'name':'Mira','grade':2,'isInside':true,'isExploreWait':true},"
            + "{'id':12,'hp':80,'rp':90,'exp':120,'name':'Jun','grade':2,'isInside':true,'floorId':2,'slot':0}," + ria + "]";
    }

    static void Sent(GameRun run, string request)
    {
        // The log is only searched for this text, so a request written without its closing brace
        // matches any body that starts this way, and later fields go unchecked.
        Assert.Contains("POST " + request.Replace('\'', '"'), run.Requests);
    }

    static LobbyScene_WebRequest Web()
    {
        // Gives a test the web-request component itself, for calls whose arguments a command line
        // can't carry, such as a List.
        return GameObject.Find("SceneController").GetComponent<LobbyScene_WebRequest>();
    }

    static void Receipt(int saleId, string paid)
    {
        // Adds a receipt to InAppManager's list as if the store had left a purchase undelivered;
        // tests then check whether the game removes it.
        InAppManager.Instance.m_lBuyProductData.Add(new InAppManager.BuyProductData { m_strProductId = saleId, m_strInAppPaidObj = paid });
    }

    static string TextMesh(string unit)
    {
        // Reads the floating text kept on the unit's child named TextMesh.
        return GameObject.Find(unit).transform.Find("TextMesh").GetComponent<TextMesh>().text;
    }

    // B18: a finished mission is claimed and the next shown; a mission is changed.
    [Fact]
    public void MissionsCompleteAndChange()
    {
        // Login replaces every "'nowCount': 0" in the example login, so the mission to be claimed
        // starts at a count of 100.
        using (GameRun run = GameRun.Lobby("'nowCount': 0", "'nowCount': 100"))
        {
            run.Answer("mission/updates", "{'result':0,'gold':12050,'missions':[{'id':2,'nowCount':0}],'missionClearCnt':1}");
            // The two arguments to MissionComplete become completeIds [1] and openIds [2]. The
            // wait lets the answer arrive before show prints the screen.
            string screen = run.Run(LOBBY + "TapAlarm Mission", WEB + "MissionComplete 1 2", "wait 2", "show UIRoot");
            Sent(run, "mission/updates {'completeIds':[1],'openIds':[2]");
            // Each value checked comes from the answer above: the title of mission 2,
            // missionClearCnt 1 and gold 12050.
            Assert.Contains("Title label=\"" + Text("MISSION_2") + "\"", screen);
            Assert.Contains("ClearCount label=\"1\"", screen);
            Assert.Contains("Gold label=\"12050\"", screen);
            run.Answer("mission/change", "{'result':0,'missions':[{'id':1,'nowCount':0}]}");
            // The arguments 2 1 false become closeId 2, openId 1 and isFree false. The answer
            // reopens mission 1, and its title replaces mission 2's.
            screen = run.Run(WEB + "MissionChange 2 1 false", "wait 0.1", "show UIRoot/MissionPanel");
            Sent(run, "mission/change {'closeId':2,'openId':1,'isFree':false");
            Assert.Contains("Title label=\"" + Text("MISSION_1") + "\"", screen);
        }
    }

    // B19, P2: the inventory grows by a level for ruby, asked first.
    [Fact]
    public void InventoryCapacityUpgrade()
    {
        // The ruby edit gives 500. The dialog's text is INVENTORY_UP with 100 in place of {0},
        // matching the drop from 500 to the answer's 400.
        using (GameRun run = GameRun.Lobby("'ruby': 30", "'ruby': 500"))
        {
            run.Answer("lobby/upgradeInventory", "{'result':0,'ruby':400,'inventoryLevel':1}");
            Assert.Contains(Text("INVENTORY_UP").Replace("{0}", "100"), run.Run(LOBBY + "OpenItemListPanel true Normal Normal", "call LobbyScene_InventoryPanel.UpgradeInventory", DIALOG));
            string screen = run.Run("call UI_OkCancel.OkBtn", "wait 0.1", "show UIRoot");
            // The request is looked for only after the OK press on the asking dialog.
            Sent(run, "lobby/upgradeInventory");
            Assert.Contains("Count label=\"6/50\"", screen);
            Assert.Contains("Ruby label=\"400\"", screen);
        }
    }

    // B20, M5: the citizen with the event gives its gold when tapped, floating in outlined text (the outline
    // copies the text in its own colour).
    [Fact]
    public void RandomEventGold()
    {
        using (GameRun run = GameRun.Lobby())
        {
            // The answer gives gold 12300 and randomEventGold 300. The tap on Jun (12) sends his
            // srl, and the 300 appears in the floating "+300N".
            run.Answer("lobby/rewardRandomEvent", "{'result':0,'gold':12300,'randomEventGold':300}");
            run.Run(LOBBY + "TapCharacter 12", "wait 0.1");
            Sent(run, "lobby/rewardRandomEvent {'characterSrl':12");
            Assert.Equal("+300N", TextMesh("Character_12"));
            // The outline is a child TextMesh at TextMesh/OutLine. It must carry the same text as
            // its parent and is checked for its own fixed colour.
            TextMesh outline = GameObject.Find("Character_12").transform.Find("TextMesh/OutLine").GetComponent<TextMesh>();
            Assert.Equal("+300N", outline.text);
            Assert.Equal(new Color(0.15f, 0.15f, 0f), outline.color);
            // After the claim, Jun's object on Room_2 no longer shows the event icon.
            Assert.DoesNotContain("RandomEventIcon", run.Run("show Rooms/Room_2/Character_12"));
            Assert.Contains("Gold label=\"12300\"", run.Run("show UIRoot/BasicPanel"));
        }
    }

    // B21: the damaged gate is repaired to full for gold.
    [Fact]
    public void RepairGate()
    {
        using (GameRun run = GameRun.Lobby())
        {
            // Sets the gate's HP to 150 before the room is opened, so there is damage to repair.
            // The answer's gateHp 200 then shows as 200/200.
            SceneTransManager.GetInst().SetGateHp(150);
            run.Answer("shelterFloor/repairGateHp", "{'result':0,'gold':11900,'gateHp':200}");
            run.Run(LOBBY + "TapRoom 1", "call LobbyScene_RoomPanel.RepairBtn", "wait 0.1");
            Assert.Contains("Hp label=\"200/200\"", run.Run("show Rooms/Room_1/Open/Gate"));
            Assert.Contains("Gold label=\"11900\"", run.Run("show UIRoot/BasicPanel"));
        }
    }

    // B22, L14: a server sale is bought; a store product goes to the SDK's Pay and is unpaid (billing
    // stand-in); a paid receipt is consumed.
    [Fact]
    public void ShopPurchase()
    {
        using (GameRun run = GameRun.Lobby())
        {
            // Sale 2 is answered with one reward of item 101 and an items list giving item 101 a
            // count of 2.
            run.Answer("lobby/buyMarketSale", "{'result':0,'ruby':20,'rewards':[{'type':7,'refId':101,'ref':'1'}],'items':[{'itemId':101,'cnt':2}]}");
            string screen = run.Run(LOBBY + "OpenMarketPanel", LOBBY + "MarketBuyBtn 2", "wait 0.1", "show UIRoot");
            Sent(run, "lobby/buyMarketSale {'id':2,'marketType':0");
            Assert.Contains("Box sprite=lobby_box_normal", screen);
            Assert.DoesNotContain("MarketPanel", screen);
            Assert.Equal(2, InventoryManager.GetInst().GetNowItemCount());

            run.Run("call LobbyScene_RewardResultPanel.ClosePanel", LOBBY + "MarketBuyBtn 3", "wait 0.1");
            Assert.Contains("\"productId\":\"3\"", PublisherSdkStandIn.CallsOf("Pay")[0].Arg);
            // Only the first four characters of INAPP_BUY_ERROR are matched, so the rest of the
            // dialog may differ from the raw text.
            Assert.Contains(Text("INAPP_BUY_ERROR").Substring(0, 4), run.Run(DIALOG));

            Receipt(3, "r-1");
            // The answer written for sale 2 still serves this buy, so the gold box rather than the
            // normal one follows from what was bought, not from the answer. A successful send must
            // leave InAppManager with no receipts.
            screen = run.Run("call UI_Ok.OkBtn", WEB + "MarketBuy 3 r-1", "wait 0.1", "show UIRoot");
            Sent(run, "lobby/buyMarketSale {'id':3,'inAppPaidObj':'r-1','marketType':0,'platformType':1");
            Assert.Contains("Box sprite=lobby_box_gold", screen);
            Assert.Empty(InAppManager.Instance.m_lBuyProductData);
        }
    }

    // B22: undelivered receipts are sent on entering the lobby and consumed.
    [Fact]
    public void UndeliveredPurchasesRecovered()
    {
        // Built without Lobby, so the receipt can be added after the login scene has had ten
        // seconds but before GameStart enters the lobby.
        using (GameRun run = new GameRun().WithExampleAnswers())
        {
            run.Start();
            run.Run("wait 10");
            Receipt(4, "r-2");
            string dialog = run.Run("call LoginScene_Controller.GameStart", "wait 1", DIALOG);
            // Entering the lobby sends the held receipt as a rePayment product with platformType
            // 1. The player is then told of INAPP_FAIL_ITEM_STORAGE_GET and the receipt list is
            // emptied.
            Sent(run, "lobby/rePayment {'products':[{'id':4,'inAppPaidObj':'r-2','platformType':1}]");
            Assert.Contains(Text("INAPP_FAIL_ITEM_STORAGE_GET"), dialog);
            Assert.Empty(InAppManager.Instance.m_lBuyProductData);
        }
    }

    // MarketBuyFail: failType 2 consumes the receipt, another keeps it.
    [Theory]
    [InlineData(1, 1)]
    [InlineData(2, 0)]
    public void MarketBuyFailConsumesReceiptOnType2(int failType, int receiptsLeft)
    {
        using (GameRun run = GameRun.Lobby())
        {
            Receipt(3, "r-1");
            // The answer's result is the failType itself, and the dialog shows MARKET_BUY_ERROR_
            // with that number. With 1 the receipt stays; with 2 it is removed.
            run.Answer("lobby/buyMarketSale", "{'result':" + failType + "}");
            Assert.Contains(Text("MARKET_BUY_ERROR_" + failType), run.Run(WEB + "MarketBuy 3 r-1", "wait 0.1", DIALOG));
            Assert.Equal(receiptsLeft, InAppManager.Instance.m_lBuyProductData.Count);
        }
    }

    // B23: one citizen's RP is cured, then the raid group's.
    [Fact]
    public void RpCureOneAndAll()
    {
        using (GameRun run = GameRun.Lobby(CHARACTERS, WITH_RIA))
        {
            // This answer raises Ria's RP from 60 to 100 and leaves the others as in the example.
            run.Answer("character/cureRp", "{'result':0,'ruby':25," + Chars(RIA.Replace("'rp':60", "'rp':100")) + "}");
            string panel = run.Run(LOBBY + "TapCharacter 13", INFO + "RpCureBtn", "wait 0.1", "show UIRoot/CitizenInfoPanel");
            Sent(run, "character/cureRp {'srl':13,'type':1");
            Assert.Contains("Rp label=\"100\"", panel);
            // This answer raises Jun's RP from 90 to 100 while Ria is back at 60, so the check on
            // Jun's row shows the all-cure's answer being applied.
            run.Answer("character/cureAllRp", "{'result':0,'ruby':20," + Chars(RIA).Replace("'rp':90", "'rp':100") + "}");
            // The info panel is closed first. The all-cure is reached through the occupation
            // panel's citizen list, and its request carries type 2 where the single cure carried
            // type 1.
            string screen = run.Run(INFO + "ClosePanel", LOBBY + "OpenOccupationPanel", LOBBY + "OccupationCitizenBtn", "call LobbyScene_OccuaptionCitizenPanel.AllRpCureBtn", "wait 0.1", "show UIRoot");
            Sent(run, "character/cureAllRp {'type':2");
            Assert.Contains("Jun RP 100", screen);
        }
    }

    // B24: a working citizen gains experience; a citizen levels up by gold.
    [Fact]
    public void CitizenGrowth()
    {
        using (GameRun run = GameRun.Lobby(CHARACTERS, WITH_RIA))
        {
            // Jun's exp goes from 120 to 300 in this answer, and the text over Jun must then read
            // Lv.3.
            run.Answer("shelterFloor/procExpUp", "{'result':0," + Chars(RIA).Replace("'exp':120", "'exp':300") + "}");
            run.Run(WEB + "UpdateExp 12", "wait 0.1");
            Assert.Equal("Lv.3", TextMesh("Character_12"));
            // Only Ria's exp changes, from 0 to 100, since the Replace runs on RIA before Mira's
            // identical 'exp':0 is added.
            run.Answer("character/lvUpByGold", "{'result':0,'gold':11000,'levelUpFailCount':0," + Chars(RIA.Replace("'exp':0", "'exp':100")) + "}");
            string screen = run.Run(LOBBY + "TapCharacter 13", INFO + "LevelUpBtn", "wait 0.1", "show UIRoot");
            Sent(run, "character/lvUpByGold {'characterSrl':13,'failCount':0");
            Assert.Contains("Level label=\"Lv.2\"", screen);
            Assert.Contains("Gold label=\"11000\"", screen);
        }
    }

    // B25: rename, desire reset, and the reset's own error.
    [Fact]
    public void RenameAndDesireReset()
    {
        using (GameRun run = GameRun.Lobby(CHARACTERS, WITH_RIA))
        {
            // The input command types Kai into the rename field before the OK press. No answer is
            // written for updateName; the panel is checked for the new name.
            string panel = run.Run(LOBBY + "TapCharacter 13", INFO + "ChangeNameBtn", "input UIRoot/CitizenInfoPanel/ChangeNameBack/Input Kai", INFO + "ChangeNameOkBtn", "wait 0.1", "show UIRoot/CitizenInfoPanel");
            Sent(run, "character/updateName {'srl':13,'name':'Kai'");
            Assert.Contains("Name label=\"Kai\"", panel);
            run.Answer("character/desireReset", "{'result':0,'ruby':20,'lastProductTs':0}");
            run.Run(INFO + "DesireResetBtn", "wait 0.1");
            Sent(run, "character/desireReset {'srl':13");
            Assert.Contains("Ruby label=\"20\"", run.Run("show UIRoot/BasicPanel"));
            // Rewriting the same URL's answer makes the second press of the same button fail with
            // result 1, shown as DESIRE_CLEAR_ERROR_1.
            run.Answer("character/desireReset", "{'result':1}");
            Assert.Contains("label=\"" + Text("DESIRE_CLEAR_ERROR_1") + "\"", run.Run(INFO + "DesireResetBtn", "wait 0.1", DIALOG));
        }
    }

    // B26: a channel's account is looked up, the channel linked, the account deleted.
    [Fact]
    public void AccountLinkAndDelete()
    {
        using (GameRun run = GameRun.Lobby())
        {
            // With result 0 and a tempNickName, the lookup finds an existing account, and the
            // dialog names it through MAPPING_ALLREADY.
            run.Answer("user/getNameByChannel", "{'result':0,'tempNickName':'Old Scout'}");
            string dialog = run.Run(WEB + "GetUser 1 g77", "wait 0.1", DIALOG);
            Sent(run, "user/getNameByChannel {'channel':[1,'g77']");
            Assert.Contains(LanguageManager.GetInst().GetText("MAPPING_ALLREADY", "Old Scout"), dialog);
            // After Cancel, the lookup is answered with result 1, and the same GetUser call asks
            // to start linking instead.
            run.Answer("user/getNameByChannel", "{'result':1}");
            Assert.Contains(Text("MAPPING_START"), run.Run("call UI_OkCancel.CancelBtn", WEB + "GetUser 1 g77", "wait 0.1", DIALOG));
            Assert.Contains(Text("MAPPING_SUCCESS"), run.Run("call UI_OkCancel.OkBtn", "wait 0.1", DIALOG));
            // Only the channel type 1 is checked in the updateChannel body.
            Sent(run, "user/updateChannel {'channel':[1,");
            // Dropping out after confirming sends user/dropout, leaves LoginType reading as empty
            // and returns to LoginScene.
            run.Run("call UI_Ok.OkBtn", "call LobbyScene_SettingPanel.DropOutBtn", "call UI_OkCancel.OkBtn", "wait 1");
            Sent(run, "user/dropout");
            Assert.Equal("", PlayerPrefs.GetString("LoginType"));
            Assert.Equal("LoginScene", EngineLoop.ActiveSceneName);
        }
    }

    // B26: an id and password are set; the account found by others is switched to.
    [Fact]
    public void AccountSetFindAndSwitch()
    {
        using (GameRun run = GameRun.Lobby())
        {
            // No answer is written for setIdPw. The ids and passwords typed into the two panels
            // are checked in the request bodies.
            run.Run(LOBBY + "OpenMappingRegistPanel", "input UIRoot/MappingRegistPanel/IdInput scout01", "input UIRoot/MappingRegistPanel/PwInput pass1234", LOBBY + "MappingRegistOkBtn", "wait 0.1");
            Sent(run, "user/setIdPw {'id':'scout01','pw':'pass1234'");
            Assert.Contains(Text("MAPPING_REGIST_SUCCESS"), run.Run(DIALOG));
            run.Answer("user/findAccount", "{'result':0,'nickName':'Far Scout'}");
            string dialog = run.Run("call UI_Ok.OkBtn", LOBBY + "OpenMappingLoginPanel", "input UIRoot/MappingLoginPanel/IdInput scout02", "input UIRoot/MappingLoginPanel/PwInput pass5678", LOBBY + "MappingLoginOkBtn", "wait 0.1", DIALOG);
            Assert.Contains(LanguageManager.GetInst().GetText("MAPPING_GET_SUCCESS", "Far Scout"), dialog);
            run.Run("call UI_OkCancel.OkBtn", "wait 1");
            Sent(run, "user/changeAccount {'id':'scout02','pw':'pass5678'");
            Assert.Equal("LoginScene", EngineLoop.ActiveSceneName);
            run.Run("wait 10");
            Assert.Equal(2, PublisherSdkStandIn.CallsOf("Login").Count);
        }
    }

    // B27: skipping ends the running tutorial; giving up says so.
    [Fact]
    public void TutorialSkip()
    {
        using (GameRun run = GameRun.Lobby())
        {
            // ClearTutorial true true is sent as tutorialProcType 1 with isOnGoing true. The
            // tutorial's Step1 object must be gone afterwards.
            run.Run("call TutorialManager.StartTutorial", WEB + "ClearTutorial true true", "wait 0.1");
            Sent(run, "user/updateTutorialProcType {'tutorialProcType':1,'isOnGoing':true");
            Assert.Null(GameObject.Find("Step1(Clone)"));
            Assert.Contains(Text("TUTORIAL_FIRST_CANCEL"), run.Run(WEB + "ClearTutorial false false", "wait 0.1", DIALOG));
        }
    }

    // B28: a promo code is redeemed; a coupon code, sent without its spaces, is refused.
    [Fact]
    public void PromoAndCouponCodes()
    {
        using (GameRun run = GameRun.Lobby())
        {
            // The promo code is typed with a trailing space and sent trimmed. No answer is written
            // for the promo request.
            string dialog = run.Run(LOBBY + "OpenPromoCodeInputPanel", "input UIRoot/PromoCodeInputPanel/Input UW-OPEN ", LOBBY + "PromoCodeOkBtn", "wait 0.1", DIALOG);
            Sent(run, "event/promoUwOpenWithChemi {'userCode':'UW-OPEN'");
            Assert.Contains(Text("CHEMI_PROMO_COMPLETE"), dialog);
            run.Answer("lobby/rewardCoupon", "{'result':3}");
            // The double space after the field's path types the coupon with a leading and a
            // trailing space. Both are gone in the request, and result 3 shows
            // COUPON_INPUT_FAIL_3.
            dialog = run.Run("call UI_Ok.OkBtn", LOBBY + "OpenSettingPanel", "call LobbyScene_SettingPanel.CouponBtn", "input UIRoot/CouponPanel/Input  C0UP0N ", "call LobbyScene_CouponPanel.OkBtn", "wait 0.1", DIALOG);
            Sent(run, "lobby/rewardCoupon {'coupon':'C0UP0N'");
            Assert.Contains(Text("COUPON_INPUT_FAIL_3"), dialog);
        }
    }

    // B29: a flag chosen in the lobby becomes the player's country.
    [Fact]
    public void CountryFromLobby()
    {
        using (GameRun run = GameRun.Lobby())
        {
            // The flag's number goes into the request as countryCode and comes back as the sprite
            // name of the flag now shown.
            string panel = run.Run(LOBBY + "OpenNationSelectPanel", "call LobbyScene_FlagSelectPanel.SelectFlag 82", "wait 0.1", "show UIRoot/NationSelectPanel");
            Sent(run, "user/updateCountryCode {'countryCode':82");
            Assert.Contains("NowFlag sprite=82", panel);
        }
    }

    // B30: a new ad box stands on a floor.
    [Fact]
    public void LobbyAdBoxRefresh()
    {
        using (GameRun run = GameRun.Lobby())
        {
            run.Answer("lobby/refreshRandomAdTs", "{'result':0,'lastLobbyRandomAdTs':1765000000}");
            // Before the renew the rooms hold no ad box; after it, one with the lobby_adbox sprite
            // stands in Rooms.
            Assert.DoesNotContain("RandomAdBox", run.Run("show Rooms"));
            Assert.Contains("RandomAdBox(Clone) sprite=lobby_adbox", run.Run(WEB + "LobbyRandomAdReNew", "wait 0.1", "show Rooms"));
        }
    }

    // B31: an occupation raid starts in the invasion scene, which loads empty.
    [Fact]
    public void OccupationRaidStart()
    {
        using (GameRun run = GameRun.Lobby())
        {
            // No answer is written for captureStart. The second of waiting lets the scene change
            // to InvasionScene, which the next line checks.
            run.Run(LOBBY + "OpenOccupationPanel", LOBBY + "OccupationStartBtn 1", "wait 1");
            Sent(run, "occupation/captureStart {'id':1");
            Assert.Equal("InvasionScene", EngineLoop.ActiveSceneName);
        }
    }

    // B32: the settings' leaderboard button asks for the BP board with the own channel; its channel ids are
    // named and shown as rows, the own rank among them.
    [Fact]
    public void TotalLeaderboard()
    {
        using (GameRun run = GameRun.Lobby())
        {
            // The top-100 list gives rank 2 before rank 1, and names are channel ids that the
            // lookup map turns into Scout and Rival.
            run.Answer("user/getNameByChannels", "{'result':0,'userNameByChannelId':{'1001':'Scout','2002':'Rival'},'myLeaderBoardRank':2,"
                + "'top100Ranks':[{'rank':2,'name':'1001','value':80},{'rank':1,'name':'2002','value':90}],'myRanks':{'a':{'rank':2,'name':'1001','value':80}}}");
            string panel = run.Run(LOBBY + "OpenSettingPanel", "call LobbyScene_SettingPanel.LeaderboardBtn", "wait 0.1", "show UIRoot/TotalRankPanel");
            // The channel id 1001 is the PUBLISHER_SDK_USER_ID that GameRun sets.
            Sent(run, "user/getNameByChannels {'channel':[[1,'1001']],'leaderBoardId':'Leaderboard_2'");
            // Rival is printed above Scout even though the answer lists Scout first, so the rows
            // follow rank, not list order.
            Assert.True(panel.IndexOf("Name label=\"Rival\"") < panel.IndexOf("Name label=\"Scout\""));
            Assert.Contains("sprite=lobby_2_rankinfo_bg_blue", panel);
        }
    }

    // B33: banish points buy a gacha: a new waiting citizen.
    [Fact]
    public void BanishPointGacha()
    {
        using (GameRun run = GameRun.Lobby())
        {
            // The answer's characters add Bo (14), who is not inside, after Ria.
            run.Answer("lobby/rewardBanish", "{'result':0,'banishPoint':0,'rewards':[{'type':6,'refId':0,'ref':'1'}],"
                + Chars(RIA + ",{'id':14,'hp':100,'rp':100,'exp':0,'name':'Bo','grade':2,'isInside':false}") + "}");
            // Stripping carriage returns lets the "\n" checks match on any line ending.
            // "Citizen\n" needs an object named exactly Citizen.
            string screen = run.Run(LOBBY + "OpenBanishPointPanel Menu", "call LobbyScene_BanishPointPanel.GachaBtn", "wait 0.1", "show UIRoot").Replace("\r", "");
            Sent(run, "lobby/rewardBanish");
            Assert.Contains("Title label=\"" + Text("REWARD_RESULT_BANISHPOINTGACHA") + "\"", screen);
            Assert.Contains("Citizen\n", screen);
        }
    }

    // B34: a start from the citizen's info shows its theme's explorers; one picked from the list of
    // auto-explorations goes back to that list.
    [Theory]
    [InlineData(false, 1)]
    [InlineData(true, 2)]
    public void AutoExploreStartByWhereTheCitizenWasPicked(bool isFromList, int type)
    {
        using (GameRun run = GameRun.Lobby(CHARACTERS, WITH_RIA))
        {
            run.Answer("autoExplore/start", "{'result':0," + EXPLORING + "}");
            // Either the auto-explore list and its citizen pick, or a tap on Ria in the lobby. The
            // start request carries type 2 or 1 accordingly.
            run.Run(isFromList ? new[] { LOBBY + "OpenAutoExploreListPanel", LOBBY + "SelectAutoExploreCitizen 13" } : new[] { LOBBY + "TapCharacter 13" });
            Assert.Contains("List label=\"Ria : ", run.Run(INFO + "AutoExploreStartBtn 1", "wait 0.1", "show UIRoot/AutoExplorePanel"));
            Sent(run, "autoExplore/start {'characterSrl':13,'themaId':1,'type':" + type);
            // Once started, Ria's lobby object is gone. Closing the info panel shows the
            // auto-explore list again only when she was picked from it.
            Assert.Null(GameObject.Find("Character_13"));
            Assert.Equal(isFromList, run.Run("call LobbyScene_AutoExploreInfoPanel.ClosePanel", "show UIRoot").Contains("AutoExploreListPanel"));
        }
    }

    // B34: check, return, re-explore, revival by ad, end.
    [Fact]
    public void AutoExploration()
    {
        // The login edit turns the example's empty auto-explore list into EXPLORING, so Ria is
        // already out when the lobby opens.
        using (GameRun run = GameRun.Lobby(CHARACTERS, WITH_RIA, "'autoExplores': []", EXPLORING))
        {
            string[] urls = { "return", "reExplore", "resurrection" };
            foreach (string url in urls)
            {
                // Return, reExplore and resurrection get the same answer, each keeping Ria's
                // exploration with its original end.
                run.Answer("autoExplore/" + url, "{'result':0," + EXPLORING + "}");
            }
            run.Answer("autoExplore/end", "{'result':0,'autoExplores':[]}");
            // The check answer's endTs 0 is what makes AUTO_EXPLORE_ARRIVE appear on the panel.
            run.Answer("autoExplore/check", "{'result':0,'autoExplores':[{'characterSrl':13,'themaId':1,'endTs':0}]}");
            Assert.Contains(Text("AUTO_EXPLORE_ARRIVE"), run.Run(LOBBY + "OpenAutoExploreListPanel", LOBBY + "SelectAutoExploreThema 1", "wait 0.1", "show UIRoot/AutoExplorePanel"));
            Sent(run, "autoExplore/check {'autoExploreDatas':[{'characterSrl':13,'themaId':1}],'type':2");
            // After the three buttons, whose answers carry the later endTs, the arrival text must
            // be gone from the panel.
            Assert.DoesNotContain(Text("AUTO_EXPLORE_ARRIVE"), run.Run("call LobbyScene_AutoExploreInfoPanel.ReturnBtn 13", "call LobbyScene_AutoExploreInfoPanel.ReExploreBtn 13", "call LobbyScene_AutoExploreInfoPanel.RevivalAdBtn 13", "wait 0.1", "show UIRoot/AutoExplorePanel"));
            foreach (string url in urls)
            {
                Sent(run, "autoExplore/" + url + " {'characterSrl':13,'themaId':1");
            }
            // The end answer's empty list closes the panel and brings Ria's object back into the
            // lobby.
            Assert.DoesNotContain("AutoExplorePanel", run.Run("call LobbyScene_AutoExploreInfoPanel.EndBtn 13", "wait 0.1", "show UIRoot"));
            Assert.NotNull(GameObject.Find("Character_13"));
        }
    }

    // B34: a fast return or giving up brings the explorer home.
    [Theory]
    [InlineData("fastReturn", "FastReturnBtn")]
    [InlineData("giveup", "GiveUpBtn")]
    public void AutoExplorationEndsEarly(string url, string button)
    {
        using (GameRun run = GameRun.Lobby(CHARACTERS, WITH_RIA, "'autoExplores': []", EXPLORING))
        {
            // Both ways are answered with an empty list. Afterwards Ria is back, and the hospital
            // alarm reads 2; the four-space indent places Count one level under Hospital.
            run.Answer("autoExplore/" + url, "{'result':0,'autoExplores':[]}");
            run.Run(LOBBY + "OpenAutoExplorePanel List 1", "call LobbyScene_AutoExploreInfoPanel." + button + " 13", "wait 0.1");
            Sent(run, "autoExplore/" + url + " {'characterSrl':13,'themaId':1");
            Assert.NotNull(GameObject.Find("Character_13"));
            Assert.Contains("Hospital\n    Count label=\"2\"", run.Run("show UIRoot/BasicPanel/AlarmList").Replace("\r", ""));
        }
    }

    // AutoExploreUpdate: each check type opens its panel (3 redraws the open one).
    [Theory]
    [InlineData(1, "OpenMapSelectPanel", "AutoExplorePanel", "MapSelectPanel")]
    [InlineData(2, "OpenAutoExploreListPanel", "AutoExplorePanel", "AutoExploreListPanel")]
    [InlineData(3, "OpenAutoExplorePanel List 1", "AutoExplorePanel", "MapSelectPanel")]
    [InlineData(4, "CloseMapSelectPanel", "MapSelectPanel", "AutoExplorePanel")]
    [InlineData(5, "CloseAutoExploreListPanel", "AutoExploreListPanel", "AutoExplorePanel")]
    public void AutoExploreUpdateTypes(int type, string before, string shown, string hidden)
    {
        using (GameRun run = GameRun.Lobby(CHARACTERS, WITH_RIA, "'autoExplores': []", EXPLORING))
        {
            run.Answer("autoExplore/check", "{'result':0,'autoExplores':[{'characterSrl':13,'themaId':1,'endTs':0}]}");
            run.Run(LOBBY + before);
            // The update is called directly with the check type, not through a command. Passing a
            // new List means the method never holds the manager's own list object.
            Web().AutoExploreUpdate(new List<MapManager.AutoExploreInfo>(MapManager.GetInst().m_lAutoExploreInfoList), type);
            string screen = run.Run("wait 0.1", "show UIRoot").Replace("\r", "");
            // The two-space indent and the newlines on both sides match only the panel's own line
            // directly under UIRoot, not a deeper object or a longer name containing it.
            Assert.Contains("\n  " + shown + "\n", screen);
            Assert.DoesNotContain("\n  " + hidden + "\n", screen);
            // Only types 1 to 3 leave the arrival text on screen; 4 and 5 show the other panel
            // instead.
            Assert.Equal(type < 4, screen.Contains(Text("AUTO_EXPLORE_ARRIVE")));
        }
    }

    // B35: a theme's challenge reward is taken.
    [Fact]
    public void ChallengeReward()
    {
        using (GameRun run = GameRun.Lobby())
        {
            run.Answer("lobby/rewardChallenge", "{'result':0,'ruby':40,'rewards':[{'type':2,'refId':0,'ref':'10'}]}");
            // The arguments 1 2 become themaId 1 and challengeReward 2. The reward panel replaces
            // the map selection, and ruby comes from the answer.
            string screen = run.Run(LOBBY + "OpenMapSelectPanel", WEB + "ChallengeRewardGet 1 2", "wait 0.1", "show UIRoot");
            Sent(run, "lobby/rewardChallenge {'themaId':1,'challengeReward':2");
            Assert.Contains("Title label=\"" + Text("REWARD_RESULT_CHALLENGEREWARD") + "\"", screen);
            Assert.Contains("Ruby label=\"40\"", screen);
            Assert.DoesNotContain("MapSelectPanel", screen);
        }
    }

    // B35, GetGuideMissionReward: the step's reward type picks the box.
    [Theory]
    [InlineData(1, "lobby_box_gold")]
    [InlineData(2, "lobby_box_ruby")]
    public void GuideMissionRewardTypes(int step, string box)
    {
        // The login starts the guide at the given step with a reward waiting. The answer advances
        // the depth by one, so step 2 sends tutorialDepth 2, shows the ruby box and then
        // GUIDE_STEP_3.
        using (GameRun run = GameRun.Lobby("'tutorialDepth': 1, 'tutorialReward': 0", "'tutorialDepth': " + step + ", 'tutorialReward': 1"))
        {
            run.Answer("lobby/rewardTutorial", "{'result':0,'gold':13000,'tutorialDepth':" + (step + 1) + ",'tutorialReward':0,'rewards':[{'type':1,'refId':0,'ref':'1000'}]}");
            string screen = run.Run(LOBBY + "OpenGuideListPanel Lobby", "call LobbyScene_GuideListPanel.RewardBtn", "wait 0.1", "show UIRoot");
            Sent(run, "lobby/rewardTutorial {'tutorialDepth':" + step);
            Assert.Contains("Box sprite=" + box, screen);
            Assert.Contains("Gold label=\"13000\"", screen);
            Assert.Contains(Text("GUIDE_STEP_" + (step + 1)), run.Run("call LobbyScene_RewardResultPanel.ClosePanel", "show UIRoot/MissionPanel"));
        }
    }

    // B36: gold buys prepare buffs, counted on their rows.
    [Fact]
    public void PrepareBuffCoinPick()
    {
        using (GameRun run = GameRun.Lobby(CHARACTERS, WITH_RIA))
        {
            // The answer holds two prepare-buff counts and two rewards, both naming refId 2. The
            // explore section of Ria's panel must show Count 2 and +2 on the concentration row.
            run.Answer("lobby/rewardCoinPick", "{'result':0,'gold':11500,'prepareBuffCntPerId':{'1':2,'2':2},'rewards':[{'type':3,'refId':2,'ref':'1'},{'type':3,'refId':2,'ref':'1'}]}");
            string panel = run.Run(LOBBY + "TapCharacter 13", INFO + "CoinPickBtn", "wait 0.1", "show UIRoot/CitizenInfoPanel/ExploreBack").Replace("\r", "");
            Sent(run, "lobby/rewardCoinPick");
            Assert.Contains("concentration\n      Count label=\"2\"\n      GetEffect label=\"+2\"", panel);
            Assert.Contains("Gold label=\"11500\"", panel);
        }
    }

    // L14 paid (PostCntUpdate): the mailbox is polled until its count changes, at most three times.
    [Theory]
    [InlineData(2, 2)]
    [InlineData(0, 3)]
    public void PostCountPolls(int laterCount, int polls)
    {
        using (GameRun run = GameRun.Lobby())
        {
            PublisherSdkStandIn.PayResultCode = 10;
            // Polls inside the first six seconds get postCnt 0. The answer is then switched to
            // laterCount for the polls that follow.
            run.Answer("lobby/postCounter", "{'result':0,'postCnt':0}");
            run.Run(LOBBY + "MarketBuyBtn 3", "wait 6");
            run.Answer("lobby/postCounter", "{'result':0,'postCnt':" + laterCount + "}");
            string screen = run.Run("wait 10", "show UIRoot/BasicPanel/StorageBtn", DIALOG);
            // Counts the polls as the pieces of the log split on the request text, minus one. With
            // laterCount 2 the second poll sees a change and stops; with 0 the count never changes
            // and polling stops at three.
            Assert.Equal(polls, run.Requests.Split("POST lobby/postCounter").Length - 1);
            Assert.Contains(Text(polls == 3 ? "PAY_MAILBOX_REQUEST_OVER" : "INAPP_SUCCESS_POST"), screen);
            Assert.Contains("Count label=\"" + laterCount + "\"", screen);
            // The sale's buy count is 1 after two polls and 0 after three.
            Assert.Equal(3 - polls, MarketManager.GetInst().GetMarketSaleData(3).m_iNowBuyCnt);
        }
    }
}
