/*
 * Drives the lobby scene end to end through GameRun. Each test starts from a login answer reworked
 * by Lobby, queues canned server answers with Answer, plays UI calls through run.Run, then checks
 * the text dump that "show" returns and the requests read back through Sent. Characters and Items
 * build answer bodies from one shared character table. Each answer built with them restates the
 * whole roster with at most one entry changed or dropped, and keeps Mira's two finds. Answers are
 * queued before the commands whose requests they answer. Find, Select, Count and Scene read the
 * managers and the scene controller directly, to check state the dump does not show.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// JSON is written with ' for ".
public class LobbyTests
{
    /// <summary>
    /// Prefixes for run.Run commands: a class name, then the method and its arguments after it, as
    /// in LOBBY + "TapRoom 5".
    /// </summary>
    const string LOBBY = "call LobbyScene_Controller.";
    const string WEB = "call LobbyScene_WebRequest.";
    const string INFO = "call LobbyScene_CitizenInfoPanel.";
    const string INVENTORY = "call LobbyScene_InventoryPanel.";

    // Inside: Mira back from exploring and Jun on the living floor (2) as the example's login has them, Ria,
    // Kai in the factory (5), the mutation Mut in the cure floor (4); outside: Wen and the mutations Zed and Obo.
    static readonly string[] m_aCharacters =
    {
        "'id':11,'hp':100,'rp':100,'exp':0,'name':'Mira','grade':2,'isInside':true,'isExploreWait':true",
        "'id':12,'hp':80,'rp':90,'exp':120,'name':'Jun','grade':2,'isInside':true,'floorId':2,'slot':0",
        "'id':13,'hp':90,'rp':90,'exp':0,'name':'Ria','grade':2,'isInside':true,'jobId':1",
        "'id':14,'hp':90,'rp':90,'exp':0,'name':'Kai','grade':2,'isInside':true,'floorId':5,'slot':0",
        "'id':15,'hp':90,'rp':90,'exp':0,'name':'Mut','grade':1,'isInside':true,'floorId':4,'slot':0",
        "'id':16,'hp':90,'rp':90,'exp':0,'name':'Wen','grade':2,'isInside':false",
        "'id':17,'hp':90,'rp':90,'exp':0,'name':'Zed','grade':1,'isInside':false",
        "'id':18,'hp':90,'rp':90,'exp':0,'name':'Obo','grade':1,'isInside':false",
    };

    // An answer's characters: the ones above, id with change added, or left out when change is null.
    static string Characters(int id = 0, string change = "")
    {
        List<string> list = new List<string>();
        foreach (string character in m_aCharacters)
        {
            // The comma after the id keeps id 1 from matching 11 to 18. With the default id 0
            // nothing matches, so all eight entries are kept unchanged.
            if (!character.StartsWith("'id':" + id + ","))
            {
                list.Add(character);
            }
            else if (change != null)
            {
                // The change goes after the entry's own fields, so a key given again, such as
                // 'isInside' or 'floorId', appears twice in that entry.
                list.Add(character + change);
            }
        }
        // Example: Characters(16, null) joins the seven other entries as
        // 'characters':[{...},...,{...}], leaving Wen out.
        return "'characters':[{" + string.Join("},{", list) + "}]";
    }

    static string Items(string items)
    {
        // The given items come first, then Mira's two finds (item 102, characterSrl 11), so every
        // answer built here leaves them in place. The items argument must not be empty, since the
        // list would then start with a comma.
        return "'items':[" + items + ",{'itemId':102,'cnt':2,'characterSrl':11}]";
    }

    // In the lobby after the example's login with the characters above, a pipe, five scraps and a suit, Mira's
    // finds and five open floors, then the edits.
    static GameRun Lobby(params string[] edits)
    {
        // The strings go in pairs, a piece of the login answer and the text put in its place. The
        // first pair adds the six entries from index 2 (Ria to Obo) ahead of the login's own
        // characters. The second adds item 201 and Mira's finds after the entry counting 5. The
        // third opens the locked floor and adds floors 4 and 5.
        string[] shelter =
        {
            "'characters': [", "'characters': [{" + string.Join("},{", m_aCharacters, 2, 6) + "},",
            "'cnt': 5, 'characterSrl': 0}", "'cnt': 5, 'characterSrl': 0}, {'itemId':201,'cnt':1,'characterSrl':0}, {'itemId':102,'cnt':2,'characterSrl':11}",
            "'isLock': true}", "'isLock': false}, {'id': 4, 'level': 1}, {'id': 5, 'level': 1}",
        };
        // Edits follow the shelter pairs in the array passed on. UpgradeAndUnlockFloors relies on
        // this, because it matches text that only the third pair writes.
        return GameRun.Lobby(shelter.Concat(edits).ToArray());
    }

    // The answer of url: result 0 and the fields.
    static void Answer(GameRun run, string url, string fields)
    {
        // Result 0 is prepended to every canned answer, so only the fields differ between tests.
        run.Answer(url, "{'result':0," + fields + "}");
    }

    static string Sent(GameRun run)
    {
        // Requests are read with double quotes swapped for ', so assertions use the same quoting
        // as the answers. Requests pile up over the run, so later assertions also match earlier
        // requests, which MailClaimAndDelete counts on.
        return run.Requests.Replace('"', '\'');
    }

    static LobbyScene_Controller Scene()
    {
        // Looked up on each call rather than kept, so it follows the object present at the time.
        return GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
    }

    // Every item of the inventory sold (mode Sell) or turned into fuel (Fuel).
    static string Bundle(GameRun run, string mode)
    {
        // Opens the inventory, switches to the bundle mode, selects everything and confirms, then
        // returns the UIRoot dump after a second. Any confirmation dialog that stops the request
        // must be answered by the caller afterwards.
        return run.Run(LOBBY + "OpenItemListPanel true Normal Normal", INVENTORY + "Bundle" + mode + "Btn", INVENTORY + "AllSelectBtn", INVENTORY + "BundleOkBtn", "wait 1", "show UIRoot");
    }

    static CharacterManager.CharacterOwn Find(int srl)
    {
        // Falls back to the waiting list when GetCharacter gives null. Null from both means no
        // list holds the srl, which RemoveCharacterByType asserts after a removal.
        return PlayerManager.GetInst().GetCharacter(srl) ?? PlayerManager.GetInst().m_lWaitCharacterList.Find(x => x.m_iId == srl);
    }

    // The citizen chosen in a list, its info open.
    static void Select(GameRun run, int srl)
    {
        // The selection is set before the panel opens, because OpenCitizenInfoPanel is given no
        // srl of its own.
        Scene().m_pSelectCharacter = Find(srl);
        run.Run(LOBBY + "OpenCitizenInfoPanel Normal");
    }

    static int Count(int itemId)
    {
        ItemManager.Item item = InventoryManager.GetInst().m_lItemInventory.Find(x => x.m_iId == itemId);
        // An absent item counts as 0. Only the first inventory entry with the id is read.
        return item == null ? 0 : item.m_iCount;
    }

    // B1: floors and citizens as the login left them, goods, the collection-event button, alarms, the guide.
    [Fact]
    public void StartBuildsTheShelter()
    {
        // The edit replaces the empty event list with one event ending at timestamp 1999999999, so
        // the event button has something to show.
        using (GameRun run = Lobby("'collectionEvent': []", "'collectionEvent': [{'eventSrl':1,'eventTitle':'E','eventStart':0,'eventEnd':1999999999,'eventCounter':3,'eventReward':{'type':1,'refId':0,'ref':100},'eventItem':[]}]"))
        {
            string screen = run.Run("show");
            // Five units, one for each inside character: Mira, Jun, Ria, Kai and Mut. The three
            // outside get none.
            Assert.Equal(5, Scene().m_lCharacterUnitList.Count);
            // Jun (12) is on floor 2, so his unit hangs under that room.
            Assert.NotNull(Scene().GetRoomById(2).transform.Find("Character_12"));
            Assert.Contains("Gold label=\"12000\"\n      Ruby label=\"30\"\n      Fuel label=\"80\"\n      BanishPoint label=\"5\"", screen);
            Assert.Contains("CollectionEventBtn", screen);
            // Cure counts the two outside mutations, Zed and Obo. Citizen counts the one outside
            // citizen, Wen.
            Assert.Contains("Cure\n        Count label=\"2\"\n      Hospital\n        Count label=\"1\"\n      Citizen\n        Count label=\"1\"", screen);
            Assert.Contains("MapBtn\n      GuideFocus", screen);
            // No exception may be logged while the lobby builds.
            Assert.Empty(run.m_lExceptions);
        }
    }

    // B1: OK of the two-button dialogs that banish all waiting citizens or mutations does so; Cancel only closes.
    [Theory]
    [InlineData(UI_OkCancel.State.CitizenAllRemoveOk, "POST character/remove {'srls':[16],'type':2")]
    [InlineData(UI_OkCancel.State.MutationAllRemoveOk, "POST character/remove {'srls':[17,18],'type':3")]
    public void OkCancelDialogActsOnOk(UI_OkCancel.State state, string request)
    {
        using (GameRun run = Lobby())
        {
            // Opened straight on the controller. The state decides what OK does.
            Scene().OpenOkCancelPanel("?", state);
            run.Run("call UI_OkCancel.CancelBtn", "wait 0.5");
            // Cancel must send nothing before OK is tried on a freshly opened dialog.
            Assert.DoesNotContain(request, Sent(run));
            Scene().OpenOkCancelPanel("?", state);
            // After OK the dialog is gone, and the request names Wen (16) for citizens, or Zed and
            // Obo (17, 18) for mutations.
            Assert.DoesNotContain("OkCancelPanel", run.Run("call UI_OkCancel.OkBtn", "wait 0.5", "show UIRoot/FeedbackPanel"));
            Assert.Contains(request, Sent(run));
        }
    }

    // B2: the equip answer dresses the citizen's unit and brings back its info.
    [Fact]
    public void EquipItemDressesTheUnit()
    {
        using (GameRun run = Lobby())
        {
            // The answer gives Ria equipItem 201, and the item list no longer holds 201.
            Answer(run, "character/equipItem", Characters(13, ",'equipItem':[201]") + "," + Items("{'itemId':101,'cnt':1}"));
            Select(run, 13);
            // EquipBtn Suit picks the suit slot, which the request reports as itemType 2. The info
            // panel comes back on Ria.
            Assert.Contains("Name label=\"Ria\"", run.Run(INFO + "EquipBtn Suit", "call LobbyScene_ItemListContent.EquipBtn", "wait 0.5", "show UIRoot/CitizenInfoPanel"));
            Assert.Contains("POST character/equipItem {'srl':13,'itemType':2,'itemId':201,'isUnequip':false", Sent(run));
            // Her unit in Rooms now carries the suit_basic sprite.
            Assert.Contains("Suit sprite=suit_basic", run.Run("show Rooms"));
        }
    }

    // B3: the items to break down, drawn again from the answer.
    [Fact]
    public void DecomposeRedrawsTheList()
    {
        using (GameRun run = Lobby())
        {
            // The answer leaves out 101, the item the button breaks down.
            Answer(run, "item/decompose", Items("{'itemId':501,'cnt':8},{'itemId':201,'cnt':1}"));
            string list = run.Run(LOBBY + "OpenDecomposeItemList false true", "call LobbyScene_ItemListContent.DecomposeBtn", "wait 0.5", "show UIRoot/DecomposeItemListPanel");
            Assert.Contains("POST item/decompose {'id':101", Sent(run));
            // item_pipe missing from the redrawn list shows the list is built from the answer.
            Assert.DoesNotContain("item_pipe", list);
        }
    }

    // B4: the inventory's items sold, then Mira's: the gold, the lists again; GOLD_LIMITED warns once.
    [Fact]
    public void SellShowsGoldAndWarnsOnceAtTheLimit()
    {
        using (GameRun run = Lobby())
        {
            // Gold of 1000000 in the answer is what brings GOLD_LIMITED_WARNING with that amount.
            Answer(run, "item/sells", "'gold':1000000," + Items("{'itemId':501,'cnt':5}"));
            string screen = Bundle(run, "Sell");
            // Only 101 and 201, one each, are in the bundle. The 501 entry and Mira's 102 are left
            // out.
            Assert.Contains("POST item/sells {'items':[[101,1],[201,1]]", Sent(run));
            Assert.Contains("Gold label=\"1000000\"", screen);
            Assert.DoesNotContain("item_pipe", screen);
            Assert.Contains(LanguageManager.GetInst().GetText("GOLD_LIMITED_WARNING", "1000000"), screen);
            // The warning is cleared with OK, then Mira's report sells her two finds. The same
            // 1000000 answer comes back, yet no second ImgOkPanel shows.
            screen = run.Run("call UI_ImgOk.OkBtn", INVENTORY + "ClosePanel", LOBBY + "TapCharacter 11", "call LobbyScene_ExploreReturnPanel.SellAllBtn", "wait 1", "show UIRoot");
            Assert.Contains("POST item/sells {'items':[[102,2]],'characterSrl':11", Sent(run));
            Assert.DoesNotContain("ImgOkPanel", screen);
            Assert.Contains("ExploreReturnPanel", screen);
        }
    }

    // B5, B1's RareFuel: items turned into fuel, a rare one warned about first: the fuel, the list again
    // without them.
    [Fact]
    public void FuelFromInventoryShowsFuel()
    {
        // The edits add map 2 and put a 102 in the shelter's own inventory (characterSrl 0), first
        // in the item list.
        using (GameRun run = Lobby("'maps': [", "'maps': [{'id': 2}, ", "'items': [", "'items': [{'itemId': 102, 'cnt': 1, 'characterSrl': 0}, "))
        {
            Answer(run, "lobby/createFuels", "'fuel':84," + Items("{'itemId':501,'cnt':5}"));
            Assert.Contains(LanguageManager.GetInst().GetText("RARE_ITEM_FUEL_WARNING"), Bundle(run, "Fuel"));
            // The warning holds the request back until its OK.
            Assert.DoesNotContain("createFuels", Sent(run));
            string screen = run.Run("call UI_OkCancel.OkBtn", "wait 1", "show UIRoot");
            // Items go in inventory order, with the added 102 first.
            Assert.Contains("POST lobby/createFuels {'items':[[102,1],[101,1],[201,1]]", Sent(run));
            Assert.Contains("Fuel label=\"84\"", screen);
            // The suit, absent from the answer, has left the list.
            Assert.DoesNotContain("inven_suit_basic", screen);
        }
    }

    // B6: a recipe chosen for the factory worker, then the item made.
    [Fact]
    public void CraftShowsTheItemMade()
    {
        using (GameRun run = Lobby())
        {
            // Both answers are queued up front. The recipe answer keeps the inventory as it is,
            // and the create answer adds 101.
            Answer(run, "shelterFloor/procFactorySetItemRecipe", Characters() + "," + Items("{'itemId':501,'cnt':3}"));
            Answer(run, "shelterFloor/procFactoryCreateItem", Characters() + "," + Items("{'itemId':101,'cnt':1},{'itemId':501,'cnt':3}"));
            // Tapping slot 0 of floor 5 selects Kai and opens his info. OnlyClosePanel shuts it so
            // the recipe list can open for him.
            run.Run(LOBBY + "TapRoom 5", LOBBY + "TapSlot 0", INFO + "OnlyClosePanel");
            Assert.Contains("List label=\"1 : ", run.Run(LOBBY + "OpenItemRecipeListPanel", "show UIRoot"));
            // Once the start answer is in, the slot list shows recipe 1 on Kai.
            Assert.Contains("SlotList label=\"1 : Kai\"", run.Run(WEB + "ProductItemStart 1", "wait 0.5", "show UIRoot"));
            Assert.Contains("POST shelterFloor/procFactorySetItemRecipe {'characterSrl':14,'itemRecipeId':1", Sent(run));
            string screen = run.Run(WEB + "ProductItem false 1", "wait 0.5", "show UIRoot");
            // The result shows item_pipe, the 101 added by the answer, and the room panel is
            // closed.
            Assert.Contains("ProductItemResultPanel\n    ItemImg sprite=lobby_content_profilebox\n      Img sprite=item_pipe", screen);
            Assert.DoesNotContain("RoomPanel", screen);
        }
    }

    // B7: the gold collected, the time to the next collection on the floor, no alarm.
    [Fact]
    public void CollectGoldStartsTheNextProduction()
    {
        using (GameRun run = Lobby())
        {
            // Gold goes from 12000 to 12050. lastProductTs restarts the floor's production timer.
            Answer(run, "shelterFloor/procProduction", "'gold':12050,'lastProductTs':1765000000");
            string basic = run.Run(LOBBY + "TapRoom 3", "call LobbyScene_RoomPanel.CreateGoldBtn", "wait 1", "show UIRoot/BasicPanel");
            Assert.Contains("POST shelterFloor/procProduction", Sent(run));
            Assert.Contains("Gold label=\"12050\"", basic);
            // No Create alarm is left in the basic panel.
            Assert.DoesNotContain("Create", basic);
            // The timer on floor 3 restarts, so its label begins with 0.
            Assert.Contains("Create\n      Time label=\"0", run.Run("show Rooms/Room_3"));
        }
    }

    // B8: the mutation cured in its slot, then changed into a citizen waiting outside.
    [Fact]
    public void CureThenChangeMutation()
    {
        using (GameRun run = Lobby())
        {
            // The cure answer gives Mut an end time. The exit answer makes Mut a grade 2 character
            // outside, on floor 0.
            Answer(run, "shelterFloor/procCure", Characters(15, ",'procEndTs':1765000000"));
            Answer(run, "shelterFloor/procCureOkAndExit", Characters(15, ",'grade':2,'isInside':false,'floorId':0"));
            string cure = run.Run(LOBBY + "TapRoom 4", "call LobbyScene_MutationListContent.CureBtn", "wait 0.5", "show UIRoot/RoomPanel/CureBack");
            Assert.Contains("POST shelterFloor/procCure {'characterSrl':15,'isAccel':false,'isDirect':false", Sent(run));
            // ChangeBtn with CureEffect under CureBack shows the cure is done and the change can
            // follow.
            Assert.Contains("ChangeBtn\n        CureEffect", cure);
            string screen = run.Run("call LobbyScene_MutationListContent.ChangeBtn", "wait 0.5", "show");
            Assert.Contains("ChangeCitizenBack", screen);
            Assert.Contains("Slot0\n          Name label=\"SLOT_EMPTY\"", screen);
            // The Citizen alarm goes from 1 to 2: Wen and the changed Mut.
            Assert.Contains("Citizen\n        Count label=\"2\"", screen);
        }
    }

    // B9: a free citizen put in the empty slot of the living floor walks there.
    [Fact]
    public void SlotEntrySendsTheCitizenToWork()
    {
        using (GameRun run = Lobby())
        {
            // Ria goes into slot 1 of floor 2, where Jun holds slot 0.
            Answer(run, "shelterFloor/entry", Characters(13, ",'floorId':2,'slot':1"));
            string screen = run.Run(LOBBY + "TapRoom 2", LOBBY + "TapSlot 1", "call LobbyScene_CitizenListContent.SelectBtn", "wait 0.5", "show");
            Assert.Contains("POST shelterFloor/entry {'id':2,'slot':1,'characterSrl':13,'isSelectSlot':true", Sent(run));
            Assert.Contains("Slot1\n          Name label=\"Ria\"", screen);
            // A state other than Normal shows Ria's unit is walking to the floor.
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
        using (GameRun run = Lobby())
        {
            // Only the cure floor 4 sends the worker outside. Floors 2 and 5 keep it inside on
            // floor 0.
            Answer(run, "shelterFloor/exit", Characters(srl, ",'floorId':0,'isInside':" + (floor != 4).ToString().ToLower()));
            string screen = run.Run(LOBBY + "TapRoom " + floor, LOBBY + "TapSlot 0", INFO + "SlotExitBtn", "wait 0.5", "show");
            Assert.Contains("POST shelterFloor/exit {'isDirect':true,'characterSrl':" + srl, Sent(run));
            Assert.Null(Scene().GetRoomById(floor).GetSlot(0).m_pCharacterOwn);
            // Jun leaving floor 2 brings no room panel. Kai leaving the factory reopens it. Mut
            // leaving floor 4 reopens it and loses its unit.
            Assert.Equal(isRoomPanel, screen.Contains("RoomPanel"));
            Assert.Equal(isUnitGone, Scene().GetCharacterUnit(srl) == null);
        }
    }

    // B10: the waiting citizen taken in walks in through the door; the alarm is gone.
    [Fact]
    public void ConvertInsideBringsTheCitizenIn()
    {
        using (GameRun run = Lobby())
        {
            // Wen is made inside.
            Answer(run, "character/convertInside", Characters(16, ",'isInside':true"));
            string basic = run.Run(LOBBY + "TapAlarm Citizen", "call LobbyScene_CitizenListContent.SelectBtn", "wait 0.5", "show UIRoot/BasicPanel");
            Assert.Contains("POST character/convertInside {'srl':16", Sent(run));
            // CitizenCount reads 5 once Wen is in. The Citizen alarm, which counted only Wen, goes
            // away.
            Assert.Contains("CitizenCount label=\"5\"", basic);
            Assert.DoesNotContain("Citizen\n", basic);
            Assert.NotNull(Scene().GetCharacterUnit(16));
        }
    }

    // B11: a waiting citizen banished from the list: the points it brought.
    [Fact]
    public void BanishShowsThePointsGained()
    {
        using (GameRun run = Lobby())
        {
            // The answer drops Wen and reports 8 points, 3 of them new: the lobby's 5 plus 3.
            Answer(run, "character/remove", "'banishPoint':8,'plusBanishPoint':3," + Characters(16, null));
            string screen = run.Run(LOBBY + "TapAlarm Citizen", "call LobbyScene_CitizenListContent.BanishBtn", "call UI_BanishOkCancel.OkBtn", "wait 1", "show UIRoot");
            Assert.Contains("POST character/remove {'srls':[16],'type':2", Sent(run));
            Assert.Contains("BanishPointPanel\n    Point label=\"8\"\n    PlusPoint label=\"+3\"", screen);
        }
    }

    // B11: by UI_BanishOkCancel's type the character leaves 1 the inside list, 3 the mutation list, 5 its info,
    // 6 the changed citizen's info, and what follows shows.
    [Theory]
    [InlineData(1, 13, LOBBY + "OpenCitizenListPanel Inside", "BanishPointPanel", "Name label=\"Ria\"")]
    [InlineData(3, 17, LOBBY + "TapAlarm Cure", "Name label=\"Obo\"", "Name label=\"Zed\"")]
    [InlineData(5, 12, LOBBY + "OpenCitizenInfoPanel DirectSelect", "BanishPointPanel", "Name label=\"Jun\"")]
    [InlineData(6, 16, LOBBY + "OpenCitizenInfoPanel ChangeCitizen", "BanishPointPanel", "ChangeCitizenBack")]
    public void RemoveCharacterByType(int type, int srl, string open, string shown, string gone)
    {
        using (GameRun run = Lobby())
        {
            // The answer drops the srl. The selection is set before the panel opens, because the
            // panels read it.
            Answer(run, "character/remove", Characters(srl, null));
            Scene().m_pSelectCharacter = Find(srl);
            run.Run(open);
            // Called directly so that only the type decides what follows. Type 1 takes Ria from
            // the inside list, 3 takes Zed from the cure list while Obo stays, 5 takes Jun from
            // his info, and 6 takes Wen from the changed citizen's info.
            Scene().m_pLobbyWebRequest.RemoveCharacter(new List<int> { srl }, type);
            string screen = run.Run("wait 0.5", "show");
            Assert.Contains(shown, screen);
            Assert.DoesNotContain(gone, screen);
            Assert.Null(Scene().GetCharacterUnit(srl));
            // Find returning null means neither the inside list nor the waiting list keeps the
            // character.
            Assert.Null(Find(srl));
        }
    }

    // B11, type 4: a rescued mutation banished from Mira's report, which comes back without it.
    [Fact]
    public void RescuedMutationBanishedFromTheReport()
    {
        using (GameRun run = Lobby())
        {
            // Mira's report lists both outside mutations first. The dump writes a line break
            // inside a label as \n.
            Assert.Contains("Mutations label=\"Zed\\nObo\"", run.Run(LOBBY + "TapCharacter 11", "show UIRoot/ExploreReturnPanel"));
            Answer(run, "character/remove", Characters(17, null));
            string panel = run.Run("call LobbyScene_ExploreReturnPanel.BanishMutationBtn 17", "wait 0.5", "show UIRoot");
            // Type 4 banishes from the report, which redraws with Obo alone and shows no
            // banish-point panel, unlike types 1, 5 and 6.
            Assert.Contains("POST character/remove {'srls':[17],'type':4", Sent(run));
            Assert.Contains("Mutations label=\"Obo\"", panel);
            Assert.DoesNotContain("BanishPointPanel", panel);
        }
    }

    // B12: Mira's report brings her finds and a recipe; Ria's start spends a buff and loads the run.
    [Fact]
    public void ExploreReturnThenStart()
    {
        using (GameRun run = Lobby())
        {
            // The report answer ends Mira's wait and brings 2 of item 102 and recipes 1 and 2. The
            // start answer sets fuel 70.
            Answer(run, "character/reportExplore", Characters(11, ",'isExploreWait':false") + ",'items':[{'itemId':102,'cnt':2}],'itemRecipeIds':[1,2]");
            Answer(run, "explore/start", "'fuel':70");
            string screen = run.Run(LOBBY + "TapCharacter 11", "call LobbyScene_ExploreReturnPanel.ReturnBtn", "wait 0.5", "show UIRoot");
            Assert.Contains("POST character/reportExplore {'srl':11", Sent(run));
            // The Hospital alarm is gone, and the recipe panel opens for the new recipes.
            Assert.DoesNotContain("Hospital", screen);
            Assert.Contains("ItemRecipeGetPanel", screen);
            Assert.Equal(2, Count(102));
            // Mira's unit is back in the Normal state.
            Assert.Equal(LobbyScene_CharacterUnit.CharacterMoveState.Normal, Scene().GetCharacterUnit(11).GetUnitState());
            run.Run("call LobbyScene_ItemRecipeGetPanel.ClosePanel");
            Select(run, 13);
            // The prepare buff is picked before the start, so the request carries prepareBuffIds
            // [1].
            run.Run("call LobbyScene_PrepareBuffContent.SelectBtn", INFO + "ExploreStartBtn", "wait 1");
            Assert.Contains("POST explore/start {'characterSrl':13,'mapId':1,'prepareBuffIds':[1],'playType':1", Sent(run));
            Assert.Equal(1, BuffManager.GetInst().GetPrepareBuffData(1).m_iCount);
            // The play scene's controller on SceneController shows the run has loaded.
            Assert.NotNull(GameObject.Find("SceneController").GetComponent<PlayScene_Controller>());
        }
    }

    // B13: the living floor upgraded gets a third slot; floor 3 unlocked opens, the next shows locked.
    [Fact]
    public void UpgradeAndUnlockFloors()
    {
        const string FLOORS = "'shelterFloors':[{'id':1,'level':1},{'id':2,'level':";
        // The edit undoes the shelter's third pair: the floor is locked again, and floors 4 and 5
        // are not added.
        using (GameRun run = Lobby("false}, {'id': 4, 'level': 1}, {'id': 5, 'level': 1}", "true}"))
        {
            // The upgrade answer raises floor 2 to level 2 while floor 3 stays locked. The unlock
            // answer opens floor 3 and carries items.
            Answer(run, "shelterFloor/upgrade", FLOORS + "2},{'id':3,'level':1,'isLock':true}]");
            Answer(run, "shelterFloor/unlock", FLOORS + "2},{'id':3,'level':1}]," + Items("{'itemId':101,'cnt':1}"));
            string room = run.Run(LOBBY + "TapRoom 2", "call LobbyScene_RoomPanel.UpgradeBtn", "wait 1", "show Rooms/Room_2");
            Assert.Contains("POST shelterFloor/upgrade {'id':2", Sent(run));
            // Level 2 adds Slot2, the floor's third slot.
            Assert.Contains("Slot2", room);
            string screen = run.Run(LOBBY + "TapRoom 3", LOBBY + "UnLockRoomBtn", "wait 0.5", "show");
            Assert.Contains("POST shelterFloor/unlock {'id':3", Sent(run));
            Assert.Contains("ROOM_NAME_3\"\n    Level label=\"Lv.1\"\n    Open", screen);
            // The floor after 3 still shows Lock.
            Assert.Contains("ROOM_NAME_4\"\n    Level label=\"Lv.1\"\n    Lock", screen);
        }
    }

    // B14: map 2 unlocked: the map list without its lock, and the occupation it opens.
    [Fact]
    public void UnlockMapOpensOccupation()
    {
        using (GameRun run = Lobby())
        {
            // The answer lists maps 1 and 2.
            Answer(run, "explore/unlockMap", "'maps':[{'id':1},{'id':2}]");
            string screen = run.Run(LOBBY + "OpenMapSelectPanel", LOBBY + "SelectMap 2", "wait 0.5", "show UIRoot");
            Assert.Contains("POST explore/unlockMap {'mapId':2", Sent(run));
            // The MAP_2 line has nothing after it, while MAP_3 keeps its bracketed suffix.
            Assert.Contains(LanguageManager.GetInst().GetText("MAP_2") + "\\n" + LanguageManager.GetInst().GetText("MAP_3") + " [", screen);
            Assert.Contains(LanguageManager.GetInst().GetText("INVASION_UNLOCK_SHOW"), screen);
            // OK on the invasion notice opens the occupation panel, showing fuel 80.
            Assert.Contains("OccupationPanel\n    Fuel label=\"80\"", run.Run("call UI_Ok.OkBtn", "show UIRoot"));
        }
    }

    // B15: the mail after a purchase, a post claimed, another deleted on closing, sent once.
    [Fact]
    public void MailClaimAndDelete()
    {
        using (GameRun run = Lobby())
        {
            // Two posts, where only post 1 carries a reward: type 1 for 500.
            Answer(run, "post/gets", "'storageDataList':[{'id':1,'storageType':1,'memo':'Welcome','reward':{'type':1,'refId':0,'ref':'500'}},{'id':2,'storageType':1,'memo':'Hello'}]");
            Answer(run, "post/reward", "'rewards':[{'type':1,'refId':0,'ref':'500'}]");
            // Its OK opens the storage panel, filled from the post/gets answer.
            Scene().OpenOkPanel("?", UI_Ok.State.PaySuccess_OpenMail);
            Assert.Contains("Message label=\"Welcome\"", run.Run("call UI_Ok.OkBtn", "wait 0.5", "show UIRoot/StoragePanel"));
            string screen = run.Run("call LobbyScene_StorageContent.OkBtn", "wait 0.5", "show UIRoot");
            Assert.Contains("POST post/reward {'srl':1", Sent(run));
            Assert.Contains("Img sprite=lobby_icon_gold\n          Count label=\"500\"", screen);
            // The claimed post has left the list.
            Assert.DoesNotContain("Welcome", run.Run("call LobbyScene_RewardResultPanel.ClosePanel", "show UIRoot/StoragePanel"));
            // Post 2 is deleted, and the request goes out when the panel closes.
            Assert.DoesNotContain("StoragePanel", run.Run("call LobbyScene_StorageContent.DeleteBtn", "call LobbyScene_StoragePanel.ClosePanel", "wait 0.5", "show UIRoot"));
            Assert.Contains("POST post/removes {'srls':[2]", Sent(run));
            Assert.DoesNotContain("StoragePanel", run.Run(LOBBY + "OpenStorageListPanel", "call LobbyScene_StoragePanel.ClosePanel", "wait 0.5", "show UIRoot"));
            // Two parts after the split means post/removes went out once. Reopening and closing
            // with nothing deleted sends nothing more.
            Assert.Equal(2, Sent(run).Split("POST post/removes").Length);
        }
    }

    // B16: ads watched end in their requests: the lobby box's reward, a prepare buff, a revival.
    [Fact]
    public void AdsEndInTheirRequests()
    {
        using (GameRun run = Lobby())
        {
            Answer(run, "lobby/rewardAd", "'ruby':35,'rewards':[{'type':2,'refId':0,'ref':'5'}]");
            Answer(run, "lobby/rewardAdPick", "'prepareBuffCntPerId':{'1':3}");
            Answer(run, "autoExplore/resurrection", "'autoExplores':[{'characterSrl':13,'themaId':1,'endTs':1765003600}]");
            // The reward shows 5 from the rewards entry, type 2 with ref '5'.
            Assert.Contains("Img sprite=lobby_icon_ruby\n        Count label=\"5\"", run.Run(LOBBY + "MakeLobbyRandomAdBox", LOBBY + "LobbyRandomAdBoxBtn", "call LobbyScene_BoxRewardInfoPanel.AdBtn", "wait 0.5", "show UIRoot/RewardResultPanel"));
            Assert.Contains("POST lobby/rewardAd {'adType':1", Sent(run));
            // The basic panel shows ruby 35 after the result closes.
            Assert.Contains("Ruby label=\"35\"", run.Run("call LobbyScene_RewardResultPanel.ClosePanel", "show UIRoot/BasicPanel"));
            Select(run, 13);
            // The buff count reads 3, from prepareBuffCntPerId.
            Assert.Contains("Count label=\"3\"", run.Run("call LobbyScene_PrepareBuffContent.AdBtn", "wait 0.5", "show UIRoot/CitizenInfoPanel"));
            Assert.Contains("POST lobby/rewardAdPick {'id':1", Sent(run));
            run.Run(INFO + "ClosePanel", LOBBY + "OpenAutoExplorePanel List 1");
            // The revival ad is played straight away with the characterSrl and themaId that the
            // request then carries.
            ChemiJson.JsonObjectCollection data = new ChemiJson.JsonObjectCollection();
            data.Add(new ChemiJson.JsonNumericValue("characterSrl", 13));
            data.Add(new ChemiJson.JsonNumericValue("themaId", 1));
            AdManager.Instance.PlayAd(AdManager.State.AdAutoExploreRevival, data);
            // Ria is back in the auto-explore list.
            Assert.Contains("List label=\"Ria : ", run.Run("wait 0.5", "show UIRoot/AutoExplorePanel"));
            Assert.Contains("POST autoExplore/resurrection {'characterSrl':13,'themaId':1", Sent(run));
        }
    }

    // B17: the strikers picked (one put back) start the raid; its end carries what match and start answered;
    // the weekly rank, then the raid panel.
    [Fact]
    public void PvPRequestsCarryTheAnswers()
    {
        using (GameRun run = Lobby())
        {
            Answer(run, "pvp/match", "'enemyData':{'name':'Rival'}");
            Answer(run, "pvp/battleStart", "'seed':77,'myStrikers':[13]");
            Answer(run, "pvp/getWeeklyRank", "'prevSeasonRankData':3");
            // Selecting 14 a second time takes Kai back out, so the strikers are [13].
            run.Run("call LobbyScene_PvPControl.OpenPvPPanel", "call LobbyScene_PvPControl.SelectStrikerBtn 13", "call LobbyScene_PvPControl.SelectStrikerBtn 14", "call LobbyScene_PvPControl.SelectStrikerBtn 14");
            // Match, start and end run in order, each after a wait, because the end's report uses
            // the enemy from match and the seed from start.
            run.Run("call LobbyScene_PvPControl.MatchBtn", "wait 0.5", WEB + "PvPBattleStart", "wait 0.5", WEB + "PvPBattleEnd", "wait 0.5");
            Assert.Contains("POST pvp/battleStart {'characterSrls':[13]", Sent(run));
            // Ria's hp 90 and rp 90 come from the roster, seed 77 and striker [13] from
            // battleStart, and enemy Rival from match.
            Assert.Contains("'characterPerSrl':{'13':{'hp':90,'rp':90}},'report':{'randomSeed':77,'isWin':true,'striker':[13],'strikerName':'Scout','enemy':{'name':'Rival'}}", Sent(run));
            // Rank 3 comes from prevSeasonRankData.
            Assert.Contains("Rank label=\"3\"", run.Run(WEB + "GetPvPRank", "wait 0.5", "show UIRoot/PvPRewardPanel"));
            // Closing the rank panel returns to the PvP panel, with record 0 / 0.
            Assert.Contains("Record label=\"0 / 0\"", run.Run("call LobbyScene_PvPControl.ClosePvPRewardPanel", "show UIRoot/PvPPanel"));
        }
    }
}
