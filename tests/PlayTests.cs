using System.Collections;
using System.Collections.Generic;
using ChemiJson;
using IgaworksUnityAOS;
using PolyXXJSON;
using UnityEngine;
using Xunit;

public class PlayTests
{
    // Map 1's two stages: the first holds gold, ruby and an elite citizen in a gas mask, the second more gold.
    const string START = "{'result':0,'maxHp':120,'stageMap':[{'gold':50,'ruby':1,'characters':[{'name':'Ann','grade':1,'rareType':2,'sexType':2,'skinColorId':1,'hairId':1,'faceId':1,'jobId':2,'pollutionLevel':2,'itemMaskId':301}]},{'gold':30}]}";
    const string EXIT = "{'result':0,'gold':12050,'characters':[{'id':11,'hp':70,'rp':90,'exp':20,'name':'Mira','grade':2,'isInside':true,'isExploreWait':true},{'id':12,'hp':80,'rp':90,'exp':120,'name':'Jun','grade':2,'isInside':true,'floorId':2,'slot':0},{'id':13,'hp':50,'rp':50,'exp':0,'name':'Ann','grade':1,'isInside':false}],'items':[{'itemId':501,'cnt':2,'characterSrl':11}],'maps':[{'id':1,'isClear':true}]}";

    // A first stage that opens the ad box of this buff pack.
    static string Box(int buffPackId)
    {
        return "{'result':0,'stageMap':[{'adBuffPackId':" + buffPackId + "}]}";
    }

    static string Text(string id)
    {
        return LanguageManager.GetInst().GetText(id);
    }

    // From the start to the run: logs in (the example's login edited as GameRun.Login does), sends the first
    // citizen inside (Mira, srl 11) out on map 1, and the play scene takes this explore/start answer.
    static GameRun Explore(string start, params string[] edits)
    {
        GameRun run = new GameRun().WithExampleAnswers().Login(edits).Answer("explore/start", start).EnterLobby();
        run.Run("call LobbyScene_Controller.OpenCitizenListPanel Inside", "call LobbyScene_CitizenListContent.SelectBtn", "call LobbyScene_CitizenInfoPanel.ExploreStartBtn", "wait 0.1");
        return run;
    }

    // E1: the run clears both stages; leaving it sends what it holds and the lobby loads the answer's explorer,
    // rescued citizen, items, map and goods.
    [Fact]
    public void RunEndsInLobbyWithWhatItHolds()
    {
        using (GameRun run = Explore(START).Answer("explore/exit", EXIT))
        {
            Assert.Contains("GetGoldLabel label=\"80\"", run.Run("wait 25", "show UI/ResultPanel"));
            run.Run("call PlayScene_WebRequest.ExploreExit", "wait 1");
            Assert.Contains("POST explore/exit {\"characterSrl\":11,", run.Requests);
            Assert.Contains("\"pickupRuby\":1,\"pickupGold\":80,\"isClear\":true,\"pickupCharacters\":[{\"name\":\"Ann\",", run.Requests);
            Assert.Contains("\"killMonsterIds\":[1,2,", run.Requests);
            Assert.Equal("LobbyScene", EngineLoop.ActiveSceneName);
            Assert.Contains("Gold label=\"12050\"", run.Run("show UIRoot/BasicPanel/Goods"));
            Assert.Equal(2, PlayerManager.GetInst().GetCharacter(11).m_lHaveItem[0].m_iCount);
            Assert.Equal("Ann", PlayerManager.GetInst().m_lWaitCharacterList[0].m_pData.m_strName);
            Assert.True(MapManager.GetInst().GetMapData(1).m_isClear);
            Assert.Empty(run.m_lExceptions);
        }
    }

    // E1: an answer that says all is clear ends in EndingScene; one that says dropped out opens the GameExit dialog.
    [Theory]
    [InlineData("{\"result\":0,\"isAllClear\":true}", "EndingScene")]
    [InlineData("{\"result\":0,\"isDropout\":true}", "PlayScene")]
    public void ExitAnswerSaysWhereTheRunEnds(string exit, string scene)
    {
        using (GameRun run = Explore(START).Answer("explore/exit", exit))
        {
            string screen = run.Run("call PlayScene_WebRequest.ExploreExit", "wait 1", "show UI/FeedbackPanel");
            Assert.Equal(scene, EngineLoop.ActiveSceneName);
            if (scene == "PlayScene")
            {
                Assert.Contains(Text("EXPLORE_EXIT_ERROR_9"), screen);
                run.Run("call UI_Ok.OkBtn");
                Assert.True(Application.isQuit);
            }
        }
    }

    // ExploreExit's dead branch and M1: a fallen explorer sends no pickups, and the run's analytics events reach
    // the Adbrix stand-in.
    [Fact]
    public void FallenExplorerExitsWithoutPickups()
    {
        using (GameRun run = Explore(START, "'hp': 100", "'hp': 1"))
        {
            run.Run("wait 1", "call PlayScene_WebRequest.ExploreExit", "wait 1");
            Assert.Contains("POST explore/exit {\"characterSrl\":11,\"hp\":0,", run.Requests);
            Assert.DoesNotContain("killMonsterIds", run.Requests);
            Assert.Contains("Adbrix.retention(ExploreStart, 1)", IgaworksUnityPluginAOS.Calls);
            Assert.Contains("Adbrix.firstTimeExperience(ExploreDeadEnd)", IgaworksUnityPluginAOS.Calls);
            Assert.Contains("Adbrix.retention(CharacterDead, MapId:1,StageId:1)", IgaworksUnityPluginAOS.Calls);
        }
    }

    // E2 and M5's button sound: the fallen explorer revives to full HP by ruby (explore/resurrection) or by ad.
    [Theory]
    [InlineData("call PlayScene_Controller.AdRevivalBtn", false)]
    [InlineData("call PlayScene_WebRequest.ExploreResurrection false", true)]
    public void FallenExplorerRevives(string revive, bool isPaid)
    {
        using (GameRun run = Explore(START, "'hp': 100", "'hp': 1").Answer("explore/resurrection", "{'result':0,'ruby':20}"))
        {
            Assert.Contains("AdRevivalBtn", run.Run("wait 1", "show UI/ResultPanel"));
            run.Run("call UiButton.OnClick", revive, "wait 1");
            Assert.Equal("uw_button", SoundManager.Instance.m_strLastShot);
            Assert.Contains("nothing active", run.Run("show UI/ResultPanel"));
            Assert.InRange(PlayerManager.GetInst().GetCharacter(11).m_iHp, 101, 120);
            Assert.Equal(isPaid, run.Requests.Contains("POST explore/resurrection {\"characterSrl\":11,\"stageId\":101,\"isDiscount\":false,"));
            Assert.Equal(isPaid ? 20 : 30, PlayerManager.GetInst().GetRuby());
        }
    }

    // E3: buying in the play scene's shop closes it and shows the rewards.
    [Fact]
    public void ShopInPlayShowsRewards()
    {
        using (GameRun run = Explore(START).Answer("lobby/buyMarketSale", "{'result':0,'ruby':25,'rewards':[{'type':7,'refId':501,'ref':'3'}]}"))
        {
            string screen = run.Run("call PlayScene_Controller.OpenMarketPanel", "call PlayScene_WebRequest.MarketBuy 2", "wait 1", "show UI");
            Assert.Contains("POST lobby/buyMarketSale {\"id\":2,", run.Requests);
            Assert.DoesNotContain("MarketPanel", screen);
            Assert.Contains("Box sprite=lobby_box_normal", screen);
            Assert.Contains("label=\"" + Text("ITEM_501") + " x 3\"", screen);
            Assert.Equal(25, PlayerManager.GetInst().GetRuby());
        }
    }

    // E4: skipping the tutorial in play ends it once the server has it.
    [Fact]
    public void TutorialSkipsInPlay()
    {
        using (GameRun run = Explore(START))
        {
            Assert.Contains("Step1", run.Run("call TutorialManager.StartTutorial", "show"));
            Assert.DoesNotContain("Step1", run.Run("call PlayScene_WebRequest.ClearTutorial true", "wait 1", "show"));
            Assert.Contains("POST user/updateTutorialProcType {\"tutorialProcType\":1,", run.Requests);
            Assert.False(TutorialManager.Instance.isEnable);
        }
    }

    // E5: the ad box waits with the run stopped; the buff cube (character/cureHpRp) or an ad gives its buff pack.
    [Theory]
    [InlineData("call PlayScene_AdBox.BuffCubeBtn", 20)]
    [InlineData("call PlayScene_AdBox.AdBtn", 30)]
    public void AdBoxGivesItsBuffPack(string take, int ruby)
    {
        using (GameRun run = Explore(Box(1)).Answer("character/cureHpRp", "{'result':0,'ruby':20}"))
        {
            Assert.Contains("PriceLabel label=\"10\"", run.Run("wait 1", "show UI/AdBox"));
            Assert.Equal(0, Time.timeScale);
            string screen = run.Run(take, "wait 1", "show UI");
            Assert.DoesNotContain("AdBox", screen);
            Assert.Contains("Sprite sprite=ingame_buff_item_buff_hp_plus", screen);
            Assert.Contains("Sprite sprite=ingame_buff_item_buff_speed_up", screen);
            Assert.Equal(ruby == 20, run.Requests.Contains("POST character/cureHpRp {\"srl\":11,"));
            Assert.Equal(ruby, PlayerManager.GetInst().GetRuby());
            Assert.Equal(1, Time.timeScale);
        }
    }

    // E5 mistake: too little ruby for the buff cube says so, and its OK opens the shop.
    [Fact]
    public void BuffCubeWithoutRubyOpensShop()
    {
        using (GameRun run = Explore(Box(1), "'ruby': 30", "'ruby': 5"))
        {
            Assert.Contains(Text("LACK_RUBY"), run.Run("call PlayScene_AdBox.BuffCubeBtn", "show UI/FeedbackPanel"));
            Assert.Contains("MarketPanel", run.Run("call UI_Ok.OkBtn", "show UI"));
            Assert.DoesNotContain("cureHpRp", run.Requests);
        }
    }

    // E6: a buff's row shows a debuff's background and its icon; its slider runs down each frame and the row goes
    // when the buff is used up.
    [Fact]
    public void BuffRowRunsDown()
    {
        using (GameRun run = Explore(Box(2)))
        {
            string row = run.Run("call PlayScene_AdBox.AdBtn", "wait 5", "show UI/BuffList");
            Assert.Contains("sprite=ingame_item_bg_d", row);
            Assert.Contains("Sprite sprite=ingame_buff_item_buff_speed_down", row);
            Assert.InRange(Commands.FindPath("UI/BuffList").GetChild(0).GetComponent<PlayScene_BuffListContent>().m_pSlider.value, 0.45f, 0.55f);
            Assert.DoesNotContain("BuffListContent", run.Run("wait 6", "show UI/BuffList"));
        }
    }

    // E7: an explorer falling after a cleared stage shows the card of the citizen it rescued there.
    [Fact]
    public void RescuedCitizenCardShowsCitizen()
    {
        using (GameRun run = Explore(START, "'hp': 100", "'hp': 40"))
        {
            string card = run.Run("wait 12", "show UI/ResultPanel/CharacterGrid");
            Assert.Contains("CharacterContent(Clone) sprite=lobby_content_box_small_rare", card);
            Assert.Contains("Body sprite=thumbnail_mu_caucasian_w", card);
            Assert.Contains("Mask sprite=thumbnail_mu_mask_mask_gas", card);
            Assert.Contains("Name label=\"" + Text("NAME") + " : Ann\"", card);
            Assert.Equal(3, card.Split("PollutionLevel").Length - 1);
        }
    }

    // M2: the stage's monsters come from the tables; the spitter shoots missiles from its pool, which fall when
    // it dies, and the pools go with the scene.
    [Fact]
    public void MonsterMissilesComeFromItsPool()
    {
        using (GameRun run = Explore(START))
        {
            Assert.Contains("Missile_Spit(Clone)", run.Run("wait 4.3", "show"));
            Assert.DoesNotContain("Missile_Spit(Clone)", run.Run("wait 2", "show"));
            Assert.NotNull(ObjPoolManager.GetInst().GetMissilePool("Missile_Spit"));
            run.Run("call PlayScene_WebRequest.ExploreExit", "wait 1");
            Assert.Null(ObjPoolManager.GetInst().GetMissilePool("Missile_Spit"));
            ObjPool pool = null;
            ObjPoolManager.GetInst().LoadPool(ref pool, 1, new GameObject("Shell"));
            Assert.False(pool.PopObject().activeSelf);
        }
    }

    // M6: MiniJsonExtensions both ways over Polymer.MiniJSON; the other kind of JSON gives null.
    [Fact]
    public void MiniJsonExtensionsReadAndWrite()
    {
        Hashtable table = "{\"a\":\"b\",\"c\":[1]}".hashtableFromJson();
        Assert.Equal("b", table["a"]);
        Assert.Single((ArrayList)table["c"]);
        Assert.Equal("b", table.toJson().hashtableFromJson()["a"]);
        Assert.Equal("{\"k\":\"v\"}", new Dictionary<string, string> { { "k", "v" } }.toJson());
        Assert.Null("[1]".hashtableFromJson());
        Assert.Null("{}".arrayListFromJson());
    }

    // An id takes English letters and digits only; a password anything but Korean, Chinese or Japanese.
    [Theory]
    [InlineData("abc123", true, true)]
    [InlineData("ab_1!", false, true)]
    [InlineData("ab가", false, false)]
    [InlineData("ab漢", false, false)]
    [InlineData("abか", false, false)]
    public void MappingIdAndPasswordChecks(string text, bool isId, bool isPassword)
    {
        Assert.Equal(isId, SubUtill.MappingIdCheck(text));
        Assert.Equal(isPassword, SubUtill.MappingPasswordCheck(text));
    }

    // Rows of weight 0 are never picked; an empty table gives 0.
    [Fact]
    public void RandomValueFollowsWeights()
    {
        for (int i = 0; i < 50; i++)
        {
            Assert.Equal(7, SubUtill.GetTwoArrayRandomValue(new int[,] { { 5, 0 }, { 7, 3 }, { 9, 0 } }));
            Assert.Equal(5, SubUtill.GetTwoArrayRandomValue(new int[,] { { 5, 1 }, { 7, 0 } }));
        }
        Assert.Equal(0, SubUtill.GetTwoArrayRandomValue(new int[0, 2]));
    }

    // The themes of the maps an item appears on: a stage box, a monster's drop, a boss map's clear reward.
    [Theory]
    [InlineData(501, "1")]
    [InlineData(301, "2")]
    [InlineData(102, "1,2")]
    [InlineData(999, "")]
    public void ItemAppearsOnThemes(int itemId, string themes)
    {
        CsvManager.GetInst().LoadCsvData();
        Assert.Equal(themes, string.Join(",", PublicFunction.FindAppearMap(itemId)));
    }

    [Theory]
    [InlineData(1, 0, "lobby_icon_gold")]
    [InlineData(3, 2, "lobby_start_item_concentration")]
    [InlineData(3, 9, "")]
    [InlineData(7, 101, "item_pipe")]
    [InlineData(7, 301, "inven_mask_mask_gas")]
    [InlineData(7, 401, "inven_pet_bot_drone")]
    [InlineData(10, 3, "lobby_icon_shield")]
    [InlineData(10, 1, "lobby_icon_skip")]
    [InlineData(12, 0, "")]
    public void IconNameByRewardType(int type, int refId, string icon)
    {
        CsvManager.GetInst().LoadCsvData();
        Assert.Equal(icon, PublicFunction.GetIconName(type, refId));
    }

    // The prepare-buff stock: the answer's counts by id (unknown ids ignored), never below 0.
    [Fact]
    public void PrepareBuffStock()
    {
        CsvManager.GetInst().LoadCsvData();
        BuffManager buff = BuffManager.GetInst();
        buff.ParsePrepareBuff((JsonObjectCollection)new JsonTextParser().Parse("{\"1\":2,\"3\":4,\"9\":1}"));
        buff.MinusPrepareBuff(1, 3);
        buff.MinusPrepareBuff(3, 1);
        Assert.Equal(0, buff.GetPrepareBuffData(1).m_iCount);
        Assert.Equal(3, buff.GetPrepareBuffData(3).m_iCount);
        Assert.Equal(0, buff.GetPrepareBuffData(2).m_iCount);
    }
}
