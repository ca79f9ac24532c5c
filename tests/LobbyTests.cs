using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// JSON and screens are written with ' for ".
public class LobbyTests
{
    // Inside: Mira back from exploring, Jun on the living floor (2), Ria, Kai in the factory (5), the
    // mutation Mut in the cure floor (4); outside: Wen and the mutations Zed and Obo.
    static readonly string[] m_aCharacters =
    {
        "'id':11,'name':'Mira','grade':2,'isInside':true,'isExploreWait':true",
        "'id':12,'name':'Jun','grade':2,'isInside':true,'floorId':2,'slot':0",
        "'id':13,'name':'Ria','grade':2,'isInside':true,'jobId':1",
        "'id':14,'name':'Kai','grade':2,'isInside':true,'floorId':5,'slot':0",
        "'id':15,'name':'Mut','grade':1,'isInside':true,'floorId':4,'slot':0",
        "'id':16,'name':'Wen','grade':2,'isInside':false",
        "'id':17,'name':'Zed','grade':1,'isInside':false",
        "'id':18,'name':'Obo','grade':1,'isInside':false",
    };

    // An answer's characters: the ones above, id with change added, or left out when change is null.
    static string Characters(int id = 0, string change = "")
    {
        List<string> list = new List<string>();
        foreach (string character in m_aCharacters)
        {
            if (!character.StartsWith("'id':" + id + ","))
            {
                list.Add(character);
            }
            else if (change != null)
            {
                list.Add(character + change);
            }
        }
        return "'characters':[{'hp':90,'rp':90,'exp':0," + string.Join("},{'hp':90,'rp':90,'exp':0,", list) + "}]";
    }

    static string Items(string items)
    {
        return "'items':[" + items + ",{'itemId':102,'cnt':2,'characterSrl':11}]";
    }

    // In the lobby after the example's login with the characters above, a pipe, five scraps and a suit,
    // five open floors, changed by login; then answers as url, fields pairs.
    static GameRun Lobby(string login, params string[] answers)
    {
        GameRun run = new GameRun().WithExampleAnswers();
        JsonObject data = JsonNode.Parse(File.ReadAllText(Path.Combine(run.m_strAnswers, "login.json"))).AsObject();
        string fields = Characters() + "," + Items("{'itemId':101,'cnt':1,'characterSrl':0},{'itemId':501,'cnt':5,'characterSrl':0},{'itemId':201,'cnt':1,'characterSrl':0}")
            + ",'shelterFloors':[{'id':1,'level':1},{'id':2,'level':1},{'id':3,'level':1},{'id':4,'level':1},{'id':5,'level':1}]";
        foreach (string change in new[] { fields, login })
        {
            foreach (KeyValuePair<string, JsonNode> pair in JsonNode.Parse("{" + change.Replace('\'', '"') + "}").AsObject())
            {
                data[pair.Key] = pair.Value.DeepClone();
            }
        }
        run.Answer("login", data.ToJsonString());
        for (int i = 0; i < answers.Length; i += 2)
        {
            run.Answer(answers[i], "{\"result\":0," + answers[i + 1].Replace('\'', '"') + "}");
        }
        return run.EnterLobby();
    }

    // Runs the lines, a call of LobbyScene_X.M written X.M (of LobbyScene_Controller .M); returns what
    // they printed.
    static string Do(GameRun run, params string[] lines)
    {
        for (int i = 0; i < lines.Length; i++)
        {
            string line = lines[i];
            lines[i] = line.StartsWith("wait") || line.StartsWith("show") ? line : "call " + (line.StartsWith("UI_") ? "" : "LobbyScene_" + (line[0] == '.' ? "Controller" : "")) + line;
        }
        return run.Run(lines).Replace('"', '\'');
    }

    static string Sent(GameRun run)
    {
        return run.Requests.Replace('"', '\'');
    }

    static LobbyScene_Controller Scene()
    {
        return GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
    }

    // Every item of the inventory sold (mode Sell) or turned into fuel (Fuel).
    static string Bundle(GameRun run, string mode)
    {
        return Do(run, ".OpenItemListPanel true Normal Normal", "InventoryPanel.Bundle" + mode + "Btn", "InventoryPanel.AllSelectBtn", "InventoryPanel.BundleOkBtn", "wait 1", "show UIRoot");
    }

    static CharacterManager.CharacterOwn Find(int srl)
    {
        return PlayerManager.GetInst().GetCharacter(srl) ?? PlayerManager.GetInst().m_lWaitCharacterList.Find(x => x.m_iId == srl);
    }

    // The citizen chosen in a list, its info open.
    static void Select(GameRun run, int srl)
    {
        Scene().m_pSelectCharacter = Find(srl);
        Do(run, ".OpenCitizenInfoPanel Normal");
    }

    static int Count(int itemId)
    {
        ItemManager.Item item = InventoryManager.GetInst().m_lItemInventory.Find(x => x.m_iId == itemId);
        return item == null ? 0 : item.m_iCount;
    }

    // B1: floors and citizens as the login left them, goods, the collection-event button, alarms, the guide.
    [Fact]
    public void StartBuildsTheShelter()
    {
        using (GameRun run = Lobby("'collectionEvent':[{'eventSrl':1,'eventTitle':'E','eventStart':0,'eventEnd':1999999999,'eventCounter':3,'eventReward':{'type':1,'refId':0,'ref':100},'eventItem':[]}]"))
        {
            string screen = Do(run, "show");
            Assert.Equal(5, Scene().m_lCharacterUnitList.Count);
            Assert.NotNull(Scene().GetRoomById(2).transform.Find("Character_12"));
            Assert.Contains("Gold label='12000'\n      Ruby label='30'\n      Fuel label='80'\n      BanishPoint label='5'", screen);
            Assert.Contains("CollectionEventBtn", screen);
            Assert.Contains("Cure\n        Count label='2'\n      Hospital\n        Count label='1'\n      Citizen\n        Count label='1'", screen);
            Assert.Contains("MapBtn\n      GuideFocus", screen);
            Assert.Empty(run.m_lExceptions);
        }
    }

    // B1: OK of each two-button dialog of the lobby does what its state names; Cancel only closes.
    [Theory]
    [InlineData(UI_OkCancel.State.InventoryUp, "POST lobby/upgradeInventory")]
    [InlineData(UI_OkCancel.State.DropOut, "POST user/dropout")]
    [InlineData(UI_OkCancel.State.GoogleMapping, "POST user/updateChannel")]
    [InlineData(UI_OkCancel.State.MappingLogin, "POST user/changeAccount {'id':'me','pw':'pw1'")]
    [InlineData(UI_OkCancel.State.CitizenAllRemoveOk, "POST character/remove {'srls':[16],'type':2")]
    [InlineData(UI_OkCancel.State.MutationAllRemoveOk, "POST character/remove {'srls':[17,18],'type':3")]
    public void OkCancelDialogActsOnOk(UI_OkCancel.State state, string request)
    {
        using (GameRun run = Lobby(""))
        {
            ChemiJson.JsonObjectCollection data = new ChemiJson.JsonObjectCollection();
            data.Add(new ChemiJson.JsonStringValue("id", "me"));
            data.Add(new ChemiJson.JsonStringValue("pw", "pw1"));
            Scene().OpenOkCancelPanel("?", state, false, data);
            Do(run, "UI_OkCancel.CancelBtn", "wait 0.5");
            Assert.DoesNotContain(request, Sent(run));
            Scene().OpenOkCancelPanel("?", state, false, data);
            Assert.DoesNotContain("OkCancelPanel", Do(run, "UI_OkCancel.OkBtn", "wait 0.5", "show UIRoot/FeedbackPanel"));
            Assert.Contains(request, Sent(run));
        }
    }

    // B2: the equip answer dresses the citizen's unit and brings back its info.
    [Fact]
    public void EquipItemDressesTheUnit()
    {
        using (GameRun run = Lobby("", "character/equipItem", Characters(13, ",'equipItem':[201]") + "," + Items("{'itemId':101,'cnt':1}")))
        {
            Select(run, 13);
            Assert.Contains("Name label='Ria'", Do(run, "CitizenInfoPanel.EquipBtn Suit", "ItemListContent.EquipBtn", "wait 0.5", "show UIRoot/CitizenInfoPanel"));
            Assert.Contains("POST character/equipItem {'srl':13,'itemType':2,'itemId':201,'isUnequip':false", Sent(run));
            Assert.Contains("Suit sprite=suit_basic", Do(run, "show Rooms"));
        }
    }

    // B3: the items to break down, drawn again from the answer.
    [Fact]
    public void DecomposeRedrawsTheList()
    {
        using (GameRun run = Lobby("", "item/decompose", Items("{'itemId':501,'cnt':8},{'itemId':201,'cnt':1}")))
        {
            string list = Do(run, ".OpenDecomposeItemList false true", "ItemListContent.DecomposeBtn", "wait 0.5", "show UIRoot/DecomposeItemListPanel");
            Assert.Contains("POST item/decompose {'id':101", Sent(run));
            Assert.DoesNotContain("item_pipe", list);
        }
    }

    // B4: the inventory's items sold, then Mira's: the gold, the lists again; GOLD_LIMITED warns once.
    [Fact]
    public void SellShowsGoldAndWarnsOnceAtTheLimit()
    {
        using (GameRun run = Lobby("", "item/sells", "'gold':1000000," + Items("{'itemId':501,'cnt':5}")))
        {
            string screen = Bundle(run, "Sell");
            Assert.Contains("POST item/sells {'items':[[101,1],[201,1]]", Sent(run));
            Assert.Contains("Gold label='1000000'", screen);
            Assert.DoesNotContain("item_pipe", screen);
            Assert.Contains(LanguageManager.GetInst().GetText("GOLD_LIMITED_WARNING", "1000000"), screen);
            screen = Do(run, "UI_ImgOk.OkBtn", "InventoryPanel.ClosePanel", ".TapCharacter 11", "ExploreReturnPanel.SellAllBtn", "wait 1", "show UIRoot");
            Assert.Contains("POST item/sells {'items':[[102,2]],'characterSrl':11", Sent(run));
            Assert.DoesNotContain("ImgOkPanel", screen);
            Assert.Contains("ExploreReturnPanel", screen);
        }
    }

    // B5: items turned into fuel: the fuel, the list again without them.
    [Fact]
    public void FuelFromInventoryShowsFuel()
    {
        using (GameRun run = Lobby("'maps':[{'id':1},{'id':2}]", "lobby/createFuels", "'fuel':84," + Items("{'itemId':501,'cnt':5}")))
        {
            string screen = Bundle(run, "Fuel");
            Assert.Contains("POST lobby/createFuels {'items':[[101,1],[201,1]]", Sent(run));
            Assert.Contains("Fuel label='84'", screen);
            Assert.DoesNotContain("inven_suit_basic", screen);
        }
    }

    // B6: a recipe chosen for the factory worker, then the item made.
    [Fact]
    public void CraftShowsTheItemMade()
    {
        using (GameRun run = Lobby("", "shelterFloor/procFactorySetItemRecipe", Characters() + "," + Items("{'itemId':501,'cnt':3}"),
            "shelterFloor/procFactoryCreateItem", Characters() + "," + Items("{'itemId':101,'cnt':1},{'itemId':501,'cnt':3}")))
        {
            Do(run, ".TapRoom 5", ".TapSlot 0", "CitizenInfoPanel.OnlyClosePanel");
            Assert.Contains("List label='1 : ", Do(run, ".OpenItemRecipeListPanel", "show UIRoot"));
            Assert.Contains("SlotList label='1 : Kai'", Do(run, "WebRequest.ProductItemStart 1", "wait 0.5", "show UIRoot"));
            Assert.Contains("POST shelterFloor/procFactorySetItemRecipe {'characterSrl':14,'itemRecipeId':1", Sent(run));
            string screen = Do(run, "WebRequest.ProductItem false 1", "wait 0.5", "show UIRoot");
            Assert.Contains("ProductItemResultPanel\n    ItemImg sprite=lobby_content_profilebox\n      Img sprite=item_pipe", screen);
            Assert.DoesNotContain("RoomPanel", screen);
        }
    }

    // B7: the gold collected, the time to the next collection on the floor, no alarm.
    [Fact]
    public void CollectGoldStartsTheNextProduction()
    {
        using (GameRun run = Lobby("", "shelterFloor/procProduction", "'gold':12050,'lastProductTs':1765000000"))
        {
            string basic = Do(run, ".TapRoom 3", "RoomPanel.CreateGoldBtn", "wait 1", "show UIRoot/BasicPanel");
            Assert.Contains("POST shelterFloor/procProduction", Sent(run));
            Assert.Contains("Gold label='12050'", basic);
            Assert.DoesNotContain("Create", basic);
            Assert.Contains("Create\n      Time label='0", Do(run, "show Rooms/Room_3"));
        }
    }

    // B8: the mutation cured in its slot, then changed into a citizen waiting outside.
    [Fact]
    public void CureThenChangeMutation()
    {
        using (GameRun run = Lobby("", "shelterFloor/procCure", Characters(15, ",'procEndTs':1765000000"),
            "shelterFloor/procCureOkAndExit", Characters(15, ",'grade':2,'isInside':false,'floorId':0")))
        {
            string cure = Do(run, ".TapRoom 4", "MutationListContent.CureBtn", "wait 0.5", "show UIRoot/RoomPanel/CureBack");
            Assert.Contains("POST shelterFloor/procCure {'characterSrl':15,'isAccel':false,'isDirect':false", Sent(run));
            Assert.Contains("ChangeBtn\n        CureEffect", cure);
            string screen = Do(run, "MutationListContent.ChangeBtn", "wait 0.5", "show");
            Assert.Contains("ChangeCitizenBack", screen);
            Assert.Contains("Slot0\n          Name label='SLOT_EMPTY'", screen);
            Assert.Contains("Citizen\n        Count label='2'", screen);
        }
    }

    // B9: a free citizen put in the empty slot of the living floor walks there.
    [Fact]
    public void SlotEntrySendsTheCitizenToWork()
    {
        using (GameRun run = Lobby("", "shelterFloor/entry", Characters(13, ",'floorId':2,'slot':1")))
        {
            string screen = Do(run, ".TapRoom 2", ".TapSlot 1", "CitizenListContent.SelectBtn", "wait 0.5", "show");
            Assert.Contains("POST shelterFloor/entry {'id':2,'slot':1,'characterSrl':13,'isSelectSlot':true", Sent(run));
            Assert.Contains("Slot1\n          Name label='Ria'", screen);
            Assert.NotEqual(LobbyScene_CharacterUnit.CharacterMoveState.Normal, Scene().GetCharacterUnit(13).GetUnitState());
        }
    }

    // B9: a worker out of its slot: the factory's panel opens again, a mutation leaves to wait outside.
    [Theory]
    [InlineData(2, 12, false, false)]
    [InlineData(5, 14, true, false)]
    [InlineData(4, 15, true, true)]
    public void SlotExitByRoomType(int floor, int srl, bool isRoomPanel, bool isUnitGone)
    {
        using (GameRun run = Lobby("", "shelterFloor/exit", Characters(srl, ",'floorId':0,'isInside':" + (floor != 4).ToString().ToLower())))
        {
            string screen = Do(run, ".TapRoom " + floor, ".TapSlot 0", "CitizenInfoPanel.SlotExitBtn", "wait 0.5", "show");
            Assert.Contains("POST shelterFloor/exit {'isDirect':true,'characterSrl':" + srl, Sent(run));
            Assert.Null(Scene().GetRoomById(floor).GetSlot(0).m_pCharacterOwn);
            Assert.Equal(isRoomPanel, screen.Contains("RoomPanel"));
            Assert.Equal(isUnitGone, Scene().GetCharacterUnit(srl) == null);
        }
    }

    // B10: the waiting citizen taken in walks in through the door; the alarm is gone.
    [Fact]
    public void ConvertInsideBringsTheCitizenIn()
    {
        using (GameRun run = Lobby("", "character/convertInside", Characters(16, ",'isInside':true")))
        {
            string basic = Do(run, ".TapAlarm Citizen", "CitizenListContent.SelectBtn", "wait 0.5", "show UIRoot/BasicPanel");
            Assert.Contains("POST character/convertInside {'srl':16", Sent(run));
            Assert.Contains("CitizenCount label='5'", basic);
            Assert.DoesNotContain("Citizen\n", basic);
            Assert.NotNull(Scene().GetCharacterUnit(16));
        }
    }

    // B11: a waiting citizen banished from the list: the points it brought.
    [Fact]
    public void BanishShowsThePointsGained()
    {
        using (GameRun run = Lobby("", "character/remove", "'banishPoint':8,'plusBanishPoint':3," + Characters(16, null)))
        {
            string screen = Do(run, ".TapAlarm Citizen", "CitizenListContent.BanishBtn", "UI_BanishOkCancel.OkBtn", "wait 1", "show UIRoot");
            Assert.Contains("POST character/remove {'srls':[16],'type':2", Sent(run));
            Assert.Contains("BanishPointPanel\n    Point label='8'\n    PlusPoint label='+3'", screen);
        }
    }

    // B11: by UI_BanishOkCancel's type the character leaves 1 the inside list, 2 the waiting list, 3 the
    // mutation list, 4 the rescued, 5 its info, 6 the changed citizen's info, and what follows shows.
    [Theory]
    [InlineData(1, 13, 13, ".OpenCitizenListPanel Inside", "BanishPointPanel", "Name label='Ria'")]
    [InlineData(2, 16, 16, ".TapAlarm Citizen", "BanishPointPanel", "Name label='Wen'")]
    [InlineData(3, 17, 17, ".TapAlarm Cure", "Name label='Obo'", "Name label='Zed'")]
    [InlineData(4, 17, 11, "wait 0", "ExploreReturnPanel", "BanishPointPanel")]
    [InlineData(5, 12, 12, ".OpenCitizenInfoPanel DirectSelect", "BanishPointPanel", "Name label='Jun'")]
    [InlineData(6, 16, 16, ".OpenCitizenInfoPanel ChangeCitizen", "BanishPointPanel", "ChangeCitizenBack")]
    public void RemoveCharacterByType(int type, int srl, int select, string open, string shown, string gone)
    {
        using (GameRun run = Lobby("", "character/remove", Characters(srl, null)))
        {
            Scene().m_pSelectCharacter = Find(select);
            Do(run, open);
            Scene().m_pLobbyWebRequest.RemoveCharacter(new List<int> { srl }, type);
            string screen = Do(run, "wait 0.5", "show");
            Assert.Contains(shown, screen);
            Assert.DoesNotContain(gone, screen);
            Assert.Null(Scene().GetCharacterUnit(srl));
            Assert.Null(Find(srl));
        }
    }

    // B12: Mira's report brings her finds and a recipe; Ria's start spends a buff and loads the run.
    [Fact]
    public void ExploreReturnThenStart()
    {
        using (GameRun run = Lobby("", "character/reportExplore", Characters(11, ",'isExploreWait':false") + ",'items':[{'itemId':102,'cnt':2}],'itemRecipeIds':[1,2]", "explore/start", "'fuel':70"))
        {
            string screen = Do(run, ".TapCharacter 11", "ExploreReturnPanel.ReturnBtn", "wait 0.5", "show UIRoot");
            Assert.Contains("POST character/reportExplore {'srl':11", Sent(run));
            Assert.DoesNotContain("Hospital", screen);
            Assert.Contains("ItemRecipeGetPanel", screen);
            Assert.Equal(2, Count(102));
            Assert.Equal(LobbyScene_CharacterUnit.CharacterMoveState.Normal, Scene().GetCharacterUnit(11).GetUnitState());
            Do(run, "ItemRecipeGetPanel.ClosePanel");
            Select(run, 13);
            Do(run, "PrepareBuffContent.SelectBtn", "CitizenInfoPanel.ExploreStartBtn", "wait 1");
            Assert.Contains("POST explore/start {'characterSrl':13,'mapId':1,'prepareBuffIds':[1],'playType':1", Sent(run));
            Assert.Equal(1, BuffManager.GetInst().GetPrepareBuffData(1).m_iCount);
            Assert.NotNull(GameObject.Find("SceneController").GetComponent<PlayScene_Controller>());
        }
    }

    // B13: the living floor upgraded gets a third slot; floor 3 unlocked opens, the next shows locked.
    [Fact]
    public void UpgradeAndUnlockFloors()
    {
        const string FLOORS = "'shelterFloors':[{'id':1,'level':1},{'id':2,'level':";
        using (GameRun run = Lobby(FLOORS + "1},{'id':3,'level':1,'isLock':true}]",
            "shelterFloor/upgrade", FLOORS + "2},{'id':3,'level':1,'isLock':true}]",
            "shelterFloor/unlock", FLOORS + "2},{'id':3,'level':1}]," + Items("{'itemId':101,'cnt':1}")))
        {
            string room = Do(run, ".TapRoom 2", "RoomPanel.UpgradeBtn", "wait 1", "show Rooms/Room_2");
            Assert.Contains("POST shelterFloor/upgrade {'id':2", Sent(run));
            Assert.Contains("Slot2", room);
            string screen = Do(run, ".TapRoom 3", ".UnLockRoomBtn", "wait 0.5", "show");
            Assert.Contains("POST shelterFloor/unlock {'id':3", Sent(run));
            Assert.Contains("ROOM_NAME_3'\n    Level label='Lv.1'\n    Open", screen);
            Assert.Contains("ROOM_NAME_4'\n    Level label='Lv.1'\n    Lock", screen);
        }
    }

    // B14: map 2 unlocked: the map list without its lock, and the occupation it opens.
    [Fact]
    public void UnlockMapOpensOccupation()
    {
        using (GameRun run = Lobby("", "explore/unlockMap", "'maps':[{'id':1},{'id':2}]"))
        {
            string screen = Do(run, ".OpenMapSelectPanel", ".SelectMap 2", "wait 0.5", "show UIRoot");
            Assert.Contains("POST explore/unlockMap {'mapId':2", Sent(run));
            Assert.Contains(LanguageManager.GetInst().GetText("MAP_2") + "\\n" + LanguageManager.GetInst().GetText("MAP_3") + " [", screen);
            Assert.Contains(LanguageManager.GetInst().GetText("INVASION_UNLOCK_SHOW"), screen);
            Assert.Contains("OccupationPanel\n    Fuel label='80'", Do(run, "UI_Ok.OkBtn", "show UIRoot"));
        }
    }

    // B15: the mail after a purchase, a post claimed, another deleted on closing, sent once.
    [Fact]
    public void MailClaimAndDelete()
    {
        using (GameRun run = Lobby("", "post/gets", "'storageDataList':[{'id':1,'storageType':1,'memo':'Welcome','reward':{'type':1,'refId':0,'ref':'500'}},{'id':2,'storageType':1,'memo':'Hello'}]",
            "post/reward", "'rewards':[{'type':1,'refId':0,'ref':'500'}]"))
        {
            Scene().OpenOkPanel("?", UI_Ok.State.PaySuccess_OpenMail);
            Assert.Contains("Message label='Welcome'", Do(run, "UI_Ok.OkBtn", "wait 0.5", "show UIRoot/StoragePanel"));
            string screen = Do(run, "StorageContent.OkBtn", "wait 0.5", "show UIRoot");
            Assert.Contains("POST post/reward {'srl':1", Sent(run));
            Assert.Contains("Img sprite=lobby_icon_gold\n          Count label='500'", screen);
            Assert.DoesNotContain("Welcome", Do(run, "RewardResultPanel.ClosePanel", "show UIRoot/StoragePanel"));
            Assert.DoesNotContain("StoragePanel", Do(run, "StorageContent.DeleteBtn", "StoragePanel.ClosePanel", "wait 0.5", "show UIRoot"));
            Assert.Contains("POST post/removes {'srls':[2]", Sent(run));
            Assert.DoesNotContain("StoragePanel", Do(run, ".OpenStorageListPanel", "StoragePanel.ClosePanel", "wait 0.5", "show UIRoot"));
            Assert.Equal(2, Sent(run).Split("POST post/removes").Length);
        }
    }

    // B16: ads watched end in their requests: the lobby box's reward, a prepare buff, a revival.
    [Fact]
    public void AdsEndInTheirRequests()
    {
        using (GameRun run = Lobby("", "lobby/rewardAd", "'ruby':35,'rewards':[{'type':2,'refId':0,'ref':'5'}]", "lobby/rewardAdPick", "'prepareBuffCntPerId':{'1':3}",
            "autoExplore/resurrection", "'autoExplores':[{'characterSrl':13,'themaId':1,'endTs':1765003600}]"))
        {
            Assert.Contains("Img sprite=lobby_icon_ruby\n        Count label='5'", Do(run, ".MakeLobbyRandomAdBox", ".LobbyRandomAdBoxBtn", "BoxRewardInfoPanel.AdBtn", "wait 0.5", "show UIRoot/RewardResultPanel"));
            Assert.Contains("POST lobby/rewardAd {'adType':1", Sent(run));
            Assert.Contains("Ruby label='35'", Do(run, "RewardResultPanel.ClosePanel", "show UIRoot/BasicPanel"));
            Select(run, 13);
            Assert.Contains("Count label='3'", Do(run, "PrepareBuffContent.AdBtn", "wait 0.5", "show UIRoot/CitizenInfoPanel"));
            Assert.Contains("POST lobby/rewardAdPick {'id':1", Sent(run));
            Do(run, "CitizenInfoPanel.ClosePanel", ".OpenAutoExplorePanel List 1");
            ChemiJson.JsonObjectCollection data = new ChemiJson.JsonObjectCollection();
            data.Add(new ChemiJson.JsonNumericValue("characterSrl", 13));
            data.Add(new ChemiJson.JsonNumericValue("themaId", 1));
            AdManager.Instance.PlayAd(AdManager.State.AdAutoExploreRevival, data);
            Assert.Contains("List label='Ria : ", Do(run, "wait 0.5", "show UIRoot/AutoExplorePanel"));
            Assert.Contains("POST autoExplore/resurrection {'characterSrl':13,'themaId':1", Sent(run));
        }
    }

    // B17: the raid's end carries what match and start answered; the weekly rank, then the raid panel.
    [Fact]
    public void PvPRequestsCarryTheAnswers()
    {
        using (GameRun run = Lobby("", "pvp/match", "'enemyData':{'name':'Rival'}", "pvp/battleStart", "'seed':77,'myStrikers':[13]", "pvp/getWeeklyRank", "'prevSeasonRankData':3"))
        {
            Scene().m_pSelectCharacterList.Add(PlayerManager.GetInst().GetCharacter(13));
            Do(run, "PvPControl.MatchBtn", "wait 0.5", "WebRequest.PvPBattleStart", "wait 0.5", "WebRequest.PvPBattleEnd", "wait 0.5");
            Assert.Contains("POST pvp/battleStart {'characterSrls':[13]", Sent(run));
            Assert.Contains("'characterPerSrl':{'13':{'hp':90,'rp':90}},'report':{'randomSeed':77,'isWin':true,'striker':[13],'strikerName':'Scout','enemy':{'name':'Rival'}}", Sent(run));
            Assert.Contains("Rank label='3'", Do(run, "WebRequest.GetPvPRank", "wait 0.5", "show UIRoot/PvPRewardPanel"));
            Assert.Contains("Record label='0 / 0'", Do(run, "PvPControl.ClosePvPRewardPanel", "show UIRoot/PvPPanel"));
        }
    }
}
