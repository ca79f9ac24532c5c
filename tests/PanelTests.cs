using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The lobby panels (P1-P18), run from the lobby the host builds, then the rules they rest on.
public class PanelTests
{
    const string ITEMS = "'items': [";
    const string MAPS = "'maps': [";
    const string MAP2_OPEN = "{'id': 2, 'isLock': false, 'isClear': false}, ";
    const string OPEN_INVENTORY = "call LobbyScene_Controller.OpenItemListPanel true Normal Normal";

    static string Text(string id)
    {
        return LanguageManager.GetInst().GetText(id);
    }

    static string Label(string id)
    {
        return "label=\"" + Text(id) + "\"";
    }

    static T Find<T>(string path) where T : Component
    {
        return Commands.FindPath(path).GetComponent<T>();
    }

    // The inventory row of an item.
    static LobbyScene_ItemListContent Row(int itemId)
    {
        foreach (LobbyScene_ItemListContent row in Commands.FindPath("UIRoot/ItemListPanel").GetComponentsInChildren<LobbyScene_ItemListContent>())
        {
            if (row.m_pItemOwn.m_iId == itemId)
            {
                return row;
            }
        }
        return null;
    }

    // P1: the inventory opens on the whole list, a row per item, with its capacity line.
    [Fact]
    public void InventoryListsItemsAndCapacity()
    {
        using (GameRun run = GameRun.Lobby())
        {
            string panel = run.Run(OPEN_INVENTORY, "wait 0.1", "show UIRoot/ItemListPanel");
            Assert.Contains("Name " + Label("ITEM_101"), panel);
            Assert.Contains("Name " + Label("ITEM_501"), panel);
            Assert.Contains("Count label=\"6/40\"", panel);
            Assert.Contains("NextCount label=\"50\"", panel);
            Assert.Empty(run.m_lExceptions);
        }
    }

    // P2 mistake: too little ruby for a capacity upgrade says so and sends nothing (the upgrade: B19).
    [Fact]
    public void InventoryUpgradeLacksRuby()
    {
        using (GameRun run = GameRun.Lobby())
        {
            Assert.Contains(Text("LACK_RUBY"), run.Run(OPEN_INVENTORY, "wait 0.1", "call LobbyScene_InventoryPanel.UpgradeInventory", "wait 1", "show UIRoot/FeedbackPanel"));
            Assert.DoesNotContain("lobby/upgradeInventory", run.Requests);
        }
    }

    // P3: bulk sell: nothing picked sends nothing; a rare pick is warned about, then sold.
    [Fact]
    public void BundleSellWarnsOfRareThenSells()
    {
        using (GameRun run = GameRun.Lobby(ITEMS, ITEMS + "{'itemId': 102, 'cnt': 1, 'characterSrl': 0}, "))
        {
            run.Run(OPEN_INVENTORY, "wait 0.1", "call LobbyScene_InventoryPanel.BundleSellBtn", "call LobbyScene_InventoryPanel.BundleOkBtn", "wait 1");
            Assert.DoesNotContain("POST item/sells", run.Requests);
            Row(102).PlusBtn();
            Row(102).PlusBtn();
            string panel = run.Run("show UIRoot/ItemListPanel");
            Assert.Contains("Count label=\"1/1\"", panel);
            Assert.Contains("BundlesBack\n    Label label=\"120\"", panel.Replace("\r", ""));
            Assert.Contains(Text("RARE_ITEM_SELL_WARNING"), run.Run("call LobbyScene_InventoryPanel.BundleOkBtn", "show UIRoot/FeedbackPanel"));
            run.Run("call UI_OkCancel.OkBtn", "wait 1");
            Assert.Contains("POST item/sells {\"items\":[[102,1]]", run.Requests);
        }
    }

    // P5: the inventory opened from the explorer's findings goes back to them; opened alone, it just closes.
    [Fact]
    public void InventoryClosesBackToItsPanel()
    {
        using (GameRun run = GameRun.Lobby())
        {
            run.Run("call LobbyScene_Controller.TapCharacter 11", "call LobbyScene_ExploreReturnPanel.InventoryBtn", "wait 0.1", "call LobbyScene_InventoryPanel.ClosePanel");
            Assert.Contains("Name label=\"Mira\"", run.Run("show UIRoot/ExploreReturnPanel"));
            run.Run("call LobbyScene_ExploreReturnPanel.OnlyClosePanel", OPEN_INVENTORY, "wait 0.1", "call LobbyScene_InventoryPanel.ClosePanel");
            Assert.Contains("nothing active", run.Run("show UIRoot/BlackBG"));
        }
    }

    // P6: where a locked floor's and a recipe's items are found: own/need counts and the maps.
    [Fact]
    public void ItemExplainShowsCountsAndMaps()
    {
        using (GameRun run = GameRun.Lobby())
        {
            string floor = run.Run("call LobbyScene_Controller.TapRoom 3", "call LobbyScene_Controller.UnLockRoomFindItemBtn", "show UIRoot/ItemExplainPanel");
            Assert.Contains(Label("UNLOCK_ROOM_ITEM_EXPLAIN"), floor);
            Assert.Contains("Count label=\"5/5\"", floor);
            Assert.Contains("Desc " + Label("MAP_THEMA_NAME_1"), floor);
            string recipe = run.Run("call LobbyScene_Controller.RecipeFindItemBtn 2", "show UIRoot/ItemExplainPanel");
            Assert.Contains(Label("CREFT_ITEM_EXPLAIN"), recipe);
            Assert.Contains("Count label=\"5/3\"", recipe);
            Assert.Contains("Count label=\"0/1\"", recipe);
            Assert.Equal(2, Find<UIGrid>("UIRoot/ItemExplainPanel/Grid").transform.childCount);
        }
    }

    // P7: the recipes an explorer's report brings (with a factory floor open) are shown one after another,
    // then the panel closes.
    [Fact]
    public void NewRecipesShownInTurn()
    {
        using (GameRun run = GameRun.Lobby("3, 'level': 1, 'isLock': true", "5, 'level': 1"))
        {
            run.Answer("character/reportExplore", "{'result':0,'characters':[{'id':11,'hp':100,'rp':100,'exp':0,'name':'Mira','grade':2,'isInside':true}],'items':[],'itemRecipeIds':[2,3]}");
            string first = run.Run("call LobbyScene_Controller.TapCharacter 11", "call LobbyScene_ExploreReturnPanel.ReturnBtn", "wait 0.5", "show UIRoot/ItemRecipeGetPanel");
            Assert.Contains(Text("ITEM_RECIPE_GET").Replace("{0}", Text("ITEM_201")), first);
            Assert.Contains("AbilityName label=\"Con\\nStr\\n\"", first);
            Assert.Contains("Img sprite=inven_mask_mask_gas", run.Run("call LobbyScene_ItemRecipeGetPanel.ClosePanel", "show UIRoot/ItemRecipeGetPanel"));
            Assert.Contains("nothing active", run.Run("call LobbyScene_ItemRecipeGetPanel.ClosePanel", "show UIRoot/ItemRecipeGetPanel"));
        }
    }

    // P8: choosing a language reloads the lobby in it.
    [Fact]
    public void LanguageChangeReloadsLobby()
    {
        using (GameRun run = GameRun.Lobby())
        {
            GameObject lobby = GameObject.Find("SceneController");
            Assert.Contains("GlobalLanguageGrid", run.Run("call LobbyScene_Controller.OpenLanguagePanel", "show UIRoot/LanguagePanel"));
            run.Run("call LobbyScene_LanguagePanel.KoreanBtn", "wait 1", "call LobbyScene_Controller.OpenSettingPanel");
            Assert.True(lobby == null);
            Assert.Contains("Language label=\"한국어\"", run.Run("show UIRoot/SettingPanel"));
            Assert.Contains("MyNickName " + Label("MY_SHELTER_NICKNAME").Replace("{0}", "Scout"), run.Run("show UIRoot/SettingPanel"));
        }
    }

    // P9: the settings toggles are kept in prefs; the music and push follow them.
    [Fact]
    public void SettingTogglesKeptInPrefs()
    {
        using (GameRun run = GameRun.Lobby())
        {
            string grid = "toggle UIRoot/SettingPanel/MenuGrid1/";
            run.Run("call LobbyScene_Controller.OpenSettingPanel", "wait 0.1", grid + "BgmSound/Btn off", grid + "Push/Btn off", grid + "InGameUI/Btn off", grid + "FixJoyStick/Btn on");
            string prefs = run.Run("prefs");
            Assert.Contains("bgmSound = 0", prefs);
            Assert.Contains("push = 0", prefs);
            Assert.Contains("InGameUI = 0", prefs);
            Assert.Contains("FixJoyStick = 0", prefs);
            Assert.False(SoundManager.Instance.IsPlaying("uw_main"));
            Assert.Contains("LiveOps.enableService(false)", IgaworksUnityAOS.IgaworksUnityPluginAOS.Calls);
            Assert.Contains("Right", run.Run("show UIRoot/SettingPanel/MenuGrid1/InGameUI"));
            run.Run(grid + "BgmSound/Btn on");
            Assert.True(SoundManager.Instance.IsPlaying("uw_main"));
        }
    }

    // P10: the settings hub shows the player's names and version and opens the panels and links of its
    // buttons; M3: the support mail link.
    [Fact]
    public void SettingHubShowsAndOpens()
    {
        using (GameRun run = GameRun.Lobby())
        {
            string panel = run.Run("call LobbyScene_Controller.OpenSettingPanel", "show UIRoot/SettingPanel");
            Assert.Contains(Text("MY_SHELTER_NICKNAME").Replace("{0}", "Scout"), panel);
            Assert.Contains("ClientVer label=\"1.5.6\"", panel);
            Assert.Contains("ChannelId label=\"ChannelId : 1001\"", panel);
            foreach (string link in new[] { "CafeBtn cafe.naver.com/", "InQuireBtn /faq/email.do", "PersonalInfoBtn /termskr_en.php" })
            {
                run.Run("call LobbyScene_SettingPanel." + link.Split(' ')[0]);
                Assert.Contains(link.Split(' ')[1], Application.lastOpenedURL);
            }
            SubUtill.InQuireOpen();
            Assert.StartsWith("mailto:support@studio.example?subject=", Application.lastOpenedURL);
            Assert.Contains("Scout", Application.lastOpenedURL);
            Assert.Contains("NowNation", run.Run("call LobbyScene_SettingPanel.NationBtn", "show UIRoot/NationSelectPanel"));
            Assert.Contains("nothing active", run.Run("show UIRoot/SettingPanel"));
            run.Run("call LobbyScene_FlagSelectPanel.ClosePanel", "call LobbyScene_Controller.OpenSettingPanel", "call LobbyScene_SettingPanel.DropOutBtn");
            Assert.Contains(Text("DROPOUT_POPUP"), run.Run("show UIRoot/FeedbackPanel"));
        }
    }

    // P11, P12: the mail list from post/gets, a row per post by its type; a PvP report's OK replays it
    // (claim and delete: B15).
    [Fact]
    public void MailRowsAndReplay()
    {
        using (GameRun run = GameRun.Lobby())
        {
            run.Answer("post/gets", "{'result':0,'storageDataList':[{'id':7,'storageType':1,'memo':'Hi','sendUserName':'GM','reward':{'type':1,'refId':0,'ref':300}},"
                + "{'id':8,'storageType':3,'sendUserName':'Rex','ref':{'isWin':true,'strikerName':'Rex'}}]}");
            string list = run.Run("call LobbyScene_WebRequest.StorageGet", "wait 0.5", "show UIRoot/StoragePanel");
            Assert.Contains("Title label=\"[ " + Text("MESSAGE") + " ]\"", list);
            Assert.Contains("Count label=\"300\"", list);
            Assert.Contains("SendUser label=\"" + Text("SEND_USER") + " : GM\"", list);
            Assert.Contains("Message " + Label("PVP_RESULT_SUCCESS").Replace("{0}", "Rex"), list);
            Assert.Contains("Img sprite=lobby_icon_win", list);
            Find<UITable>("UIRoot/StoragePanel/Scroll View/Table").transform.GetChild(1).GetComponent<LobbyScene_StorageContent>().OkBtn();
            Assert.Contains("Striker label=\"Rex\"", run.Run("show UIRoot/PvPReplayPanel"));
        }
    }

    // P13: the total rank rows from the leaderboard's answer, named (the channel id where no name is
    // known), rank 1 in gold; without an own rank, NoneMyRankBack (with one: B32).
    [Fact]
    public void TotalRankRows()
    {
        using (GameRun run = GameRun.Lobby())
        {
            run.Answer("user/getNameByChannels", "{'result':0,'userNameByChannelId':{'g1':'Ace'},'myLeaderBoardRank':0,'myRanks':{},"
                + "'top100Ranks':[{'rank':2,'name':'g2','value':80},{'rank':1,'name':'g1','value':90}]}");
            GameObject.Find("SceneController").GetComponent<LobbyScene_WebRequest>().GetUserNameByChannelId(new List<PlayerManager.ChannelData>(), "board");
            string panel = run.Run("wait 0.5", "show UIRoot/TotalRankPanel").Replace("\r", "");
            Assert.Contains("Rank label=\"1\"\n        Name label=\"Ace\"\n        Value label=\"90\"\n        Sprite sprite=lobby_2_rankinfo_bg_gold", panel);
            Assert.Contains("Name label=\"g2\"", panel);
            Assert.Contains("NoneMyRankBack", panel);
        }
    }

    // P14: the room panel's info rows: slots, and the HP of the gate floor.
    [Fact]
    public void RoomInfoRows()
    {
        using (GameRun run = GameRun.Lobby())
        {
            string panel = run.Run("call LobbyScene_Controller.TapRoom 1", "show UIRoot/RoomPanel/InfoGrid");
            Assert.Contains("RoomInfoContent(Clone) sprite=lobby_checkbox", panel);
            Assert.Contains(Text("SLOT") + " : 1\"", panel);
            Assert.Contains(Text("GATE_HP") + " : 200", panel);
        }
    }

    // P15: a floor's job condition counts the citizens of that job, green once enough.
    [Theory]
    [InlineData(0, "(0/1)", 1f)]
    [InlineData(1, "(1/1)", 0f)]
    public void UnlockFloorJobRow(int jobId, string count, float red)
    {
        using (GameRun run = GameRun.Lobby("'floorId': 2", "'jobId': " + jobId + ", 'floorId': 2"))
        {
            string panel = run.Run("call LobbyScene_Controller.TapRoom 3", "show UIRoot/UnLockRoomPanel/Grid");
            Assert.Contains("Count label=\"" + count + "\"", panel);
            Assert.Contains("JobName " + Label("JOB_1"), panel);
            Assert.Equal(red, Find<UILabel>("UIRoot/UnLockRoomPanel/Grid/UnlockFloorJobContent(Clone)/Count").color.r);
        }
    }

    // P16: the tutorial's pages turn back and forth; past the last page the step ends.
    [Fact]
    public void TutorialPagesTurn()
    {
        using (GameRun run = GameRun.Lobby())
        {
            Assert.Contains("ContentNum label=\"1 / 2\"", run.Run("call LobbyScene_Controller.OpenSettingPanel", "call LobbyScene_SettingPanel.TutorialBtn", "show Step1(Clone)"));
            string second = run.Run("call Tutorial_PagePanel.NextContent", "show Step1(Clone)");
            Assert.Contains("ContentNum label=\"2 / 2\"", second);
            Assert.Contains("PrevStepBtn", second);
            Assert.Contains("1 / 2", run.Run("call Tutorial_PagePanel.PrevContent", "show Step1(Clone)"));
            run.Run("call Tutorial_PagePanel.NextContent", "call Tutorial_PagePanel.NextContent");
            Assert.Contains("nothing active", run.Run("show Step1(Clone)"));
            Assert.False(TutorialManager.Instance.isEnable);
        }
    }

    // P17: the banish confirmation: Cancel sends nothing, OK banishes the waiting citizens.
    [Fact]
    public void BanishConfirmation()
    {
        using (GameRun run = GameRun.Lobby("'characters': [", "'characters': [{'id': 13, 'hp': 100, 'rp': 100, 'exp': 0, 'name': 'Ona', 'grade': 2, 'isInside': false}, "))
        {
            run.Run("call LobbyScene_Controller.OpenCitizenListPanel Wait", "call LobbyScene_CitizenListContent.BanishBtn");
            Assert.Contains("Label2 label=\"Ona\"", run.Run("show UIRoot/FeedbackPanel"));
            run.Run("call UI_BanishOkCancel.CancelBtn", "wait 1");
            Assert.DoesNotContain("BlackBack", run.Run("show UIRoot/FeedbackPanel"));
            Assert.DoesNotContain("character/remove", run.Requests);
            run.Run("call LobbyScene_CitizenListPanel.AllBanishBtn", "call UI_BanishOkCancel.OkBtn", "wait 1");
            Assert.Contains("POST character/remove {\"srls\":[13],\"type\":2", run.Requests);
        }
    }

    // P18: without a bonus event neither the lobby nor the explore choice shows a badge (with one: C1).
    [Fact]
    public void NoBonusEventNoBadges()
    {
        using (GameRun run = GameRun.Lobby())
        {
            Assert.Contains("nothing active", run.Run("show UIRoot/BasicPanel/ExploreEvent"));
            Assert.DoesNotContain(Text("BONUS_EVENT_EXPLORE_GOLD").Replace("{0}", ""), run.Run("call LobbyScene_Controller.OpenMapSelectPanel", "show UIRoot/MapSelectPanel"));
        }
    }

    // The count turns red only past the capacity.
    [Theory]
    [InlineData(39, 0.94f)]
    [InlineData(40, 0.9f)]
    public void CapacityRedPastLimit(int scrap, float red)
    {
        using (GameRun run = GameRun.Lobby("'cnt': 5", "'cnt': " + scrap))
        {
            run.Run(OPEN_INVENTORY, "wait 0.1");
            Assert.Equal(red, Find<UILabel>("UIRoot/ItemListPanel/Count").color.r);
        }
    }

    // Each tab shows only the items of its type.
    [Theory]
    [InlineData("WeaponBtn", 101)]
    [InlineData("SuitBtn", 201)]
    [InlineData("MaskBtn", 301)]
    [InlineData("BotBtn", 401)]
    public void InventoryTabFilters(string tab, int itemId)
    {
        using (GameRun run = GameRun.Lobby(ITEMS, ITEMS + "{'itemId': 201, 'cnt': 1, 'characterSrl': 0}, {'itemId': 301, 'cnt': 1, 'characterSrl': 0}, {'itemId': 401, 'cnt': 1, 'characterSrl': 0}, "))
        {
            run.Run(OPEN_INVENTORY, "wait 0.1", "toggle UIRoot/ItemListPanel/ShowGrid/" + tab + " on");
            LobbyScene_ItemListContent[] rows = Commands.FindPath("UIRoot/ItemListPanel").GetComponentsInChildren<LobbyScene_ItemListContent>();
            Assert.Single(rows);
            Assert.Equal(itemId, rows[0].m_pItemOwn.m_iId);
        }
    }

    // The bundle total: gold by grade when selling, fuel by grade times the fuel event of the grade;
    // materials count for nothing.
    [Theory]
    [InlineData("BundleSellBtn", "[]", 150)]
    [InlineData("BundleFuelBtn", "[]", 8)]
    [InlineData("BundleFuelBtn", "[{\"srl\": 1, \"eventType\": 5, \"eventStart\": 0, \"eventEnd\": 2000000000, \"value\": 2}]", 14)]
    public void BundleTotal(string mode, string events, int total)
    {
        using (GameRun run = GameRun.Lobby(ITEMS, ITEMS + "{'itemId': 102, 'cnt': 1, 'characterSrl': 0}, ", MAPS, MAPS + MAP2_OPEN, "'event': []", "'event': " + events))
        {
            run.Run(OPEN_INVENTORY, "wait 0.1", "call LobbyScene_InventoryPanel." + mode, "call LobbyScene_InventoryPanel.AllSelectBtn");
            Assert.Equal(total.ToString(), Find<UILabel>("UIRoot/ItemListPanel/BundlesBack/Label").text);
        }
    }

    // P4: fuel is made only once the map INVASION_UNLOCK_MAP_ID names is unlocked (B5 runs it unlocked).
    [Fact]
    public void FuelGatedByMapLock()
    {
        using (GameRun run = GameRun.Lobby())
        {
            string screen = run.Run(OPEN_INVENTORY, "wait 0.1", "call LobbyScene_InventoryPanel.BundleFuelBtn", "show UIRoot");
            Assert.Contains(Text("FUEL_UNLOCK_WARNING").Replace("{0}", Text("MAP_2")), screen);
            Assert.DoesNotContain("BundlesBack", screen);
        }
    }
}
