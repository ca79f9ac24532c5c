using System;
using System.Threading;
using ChemiJson;
using Xunit;

public class EventTests
{
    const int T = 1765000000;   // the example login's serverTime, in seconds

    static string Bonus(int type, int end, string value)
    {
        return "{\"srl\":" + type + ",\"eventType\":" + type + ",\"eventStart\":0,\"eventEnd\":" + end + ",\"value\":" + value + "}";
    }

    // A collection event ending at T+100 that asks for two of item 501 and gives 500 of the reward type.
    static string Collection(int srl, int rewardType, int max)
    {
        return "{'eventSrl':" + srl + ",'eventTitle':'CE','eventStart':0,'eventEnd':" + (T + 100) + ",'eventCounter':" + max
            + ",'eventReward':{'type':" + rewardType + ",'refId':0,'ref':500},'eventItem':[{'id':501,'cnt':2}]}";
    }

    // Login edits: the events, the collection events, the collection-reward records.
    const string EVENT = "'event': []";
    const string COLLECTION = "'collectionEvent': []";
    const string RECORDS = "'serverData': []";

    // Sets the server clock to t early in a wall-clock second, so the steps that follow read t.
    static void SetServerNow(int t)
    {
        while (DateTime.UtcNow.Millisecond > 300)
        {
            Thread.Sleep(10);
        }
        SubUtill.m_iServerTimeStamp = t - SubUtill.DateTimeToSecondTime(DateTime.UtcNow);
    }

    static string Text(string id)
    {
        return LanguageManager.GetInst().GetText(id);
    }

    // C1, P18: bonus events from the login answer show their badges (lobby, explore choice) and rate, and
    // leave once over.
    [Fact]
    public void BonusEventShowsBadgeAppliesRateAndExpires()
    {
        using (GameRun run = GameRun.Lobby(EVENT, "'event': [" + Bonus(1, T + 100, "1.5") + "," + Bonus(3, T - 1, "2") + "]"))
        {
            Assert.Contains("ExploreEvent\n    Label label=\"x 1.5\"", run.Run("show UIRoot/BasicPanel").Replace("\r", ""));
            Assert.Contains(Text("BONUS_EVENT_EXPLORE_GOLD").Replace("{0}", "1.5"), run.Run("call LobbyScene_Controller.OpenMapSelectPanel", "show UIRoot/MapSelectPanel"));
            Assert.Equal(150, BonusEventManager.Instance.CalcEventApplyValue(BonusEventType.EXPLORE_GOLD, 100));
            Assert.Equal(7, BonusEventManager.Instance.CalcEventApplyValue(BonusEventType.PRODUCTION_COIN, 7));

            SetServerNow(T + 101);
            Assert.DoesNotContain("ExploreEvent", run.Run("wait 1.5", "show UIRoot/BasicPanel"));
            Assert.Equal(100, BonusEventManager.Instance.CalcEventApplyValue(BonusEventType.EXPLORE_GOLD, 100));
            Assert.Empty(run.m_lExceptions);
        }
    }

    // C2: the lobby button shows the events with countdown and held items; a claim is sent, parsed
    // (count, items, reward panel) and the items' whereabouts are shown.
    [Fact]
    public void CollectionEventClaimIsSentParsedAndShown()
    {
        using (GameRun run = GameRun.Lobby(COLLECTION, "'collectionEvent': [" + Collection(5, 1, 3) + "," + Collection(6, 99, 3) + "]"))
        {
            Assert.Contains("CollectionEventBtn", run.Run("show UIRoot/BasicPanel"));
            string panel = run.Run("call LobbyScene_Controller.CollectionEventBtn", "wait 1", "show UIRoot/CollectionEventPanel");
            Assert.Contains("Label_RemainTimeValue label=\"00" + Text("HOUR") + " 01" + Text("MIN"), panel);
            Assert.Contains(Text("NORMAL_GOODS") + " x 500", panel);
            Assert.Contains("ItemDesc label=\"???\"", panel);
            Assert.Contains("0 / 3", panel);
            Assert.Contains("Count label=\"5/2\"", panel);

            run.Answer("lobby/rewardCollection", "{'result':0,'gold':12500,'eventCounter':1,'rewards':[{'type':1,'refId':0,'ref':500}]}");
            string reward = run.Run("call CollectionEventContent.OnClick_Recive", "wait 1", "show UIRoot/RewardResultPanel");
            Assert.Contains("POST lobby/rewardCollection {\"eventSrl\":5", run.Requests);
            Assert.Contains(Text("NORMAL_GOODS") + " x 500", reward);
            Assert.Equal(12500, PlayerManager.GetInst().GetGold());

            panel = run.Run("call LobbyScene_RewardResultPanel.ClosePanel", "show UIRoot/CollectionEventPanel");
            Assert.Contains("1 / 3", panel);
            Assert.Contains("Count label=\"3/2\"", panel);
            Assert.Contains("Count label=\"3/2\"", run.Run("call CollectionEventContent.OnClick_FindGet", "show UIRoot/ItemExplainPanel"));
            Assert.Empty(run.m_lExceptions);
        }
    }

    // C3: themes from the table and records from the login answer; a character's claim, then the
    // theme's claim, each parsed into the record; the preview.
    [Fact]
    public void CollectionRewardClaimsAndPreview()
    {
        using (GameRun run = GameRun.Lobby(RECORDS, "'serverData': [{'srl':9,'id':1,'rewardComplete':0,'characterReward':[2]}]",
            "'collections': []", "'collections': [{'type':3,'refId':1},{'type':3,'refId':2}]"))
        {
            const string TITLE = "show UIRoot/CollectionRewardPanel/Scroll View/Table/CollectionRewardContent(Clone)";
            Assert.Contains("(1/2)", run.Run("call LobbyScene_Controller.CollectionRewardBtn", "wait 1", TITLE));

            run.Answer("lobby/rewardCharacter", "{'result':0,'srl':9,'id':1,'rewardComplete':0,'characterReward':[2,1],'rewards':[{'type':1,'refId':0,'ref':500}]}");
            Assert.Contains(Text("NORMAL_GOODS") + " x 500", run.Run("call CollectionRewardCharacterContent.OnClick_Reward", "wait 1", "show UIRoot/RewardResultPanel"));
            Assert.Contains("POST lobby/rewardCharacter {\"characterId\":1,\"id\":1", run.Requests);
            Assert.Contains("(2/2)", run.Run("call LobbyScene_RewardResultPanel.ClosePanel", "wait 1", TITLE));

            run.Answer("lobby/rewardSetCharacter", "{'result':0,'srl':9,'id':1,'rewardComplete':1,'characterReward':[2,1],'rewards':[{'type':2,'refId':0,'ref':100}]}");
            Assert.Contains(Text("SPECIAL_GOODS") + " x 100", run.Run("call CollectionRewardContent.OnClick_Recive", "wait 1", "show UIRoot/RewardResultPanel"));
            Assert.Contains("POST lobby/rewardSetCharacter {\"id\":1", run.Requests);
            Assert.Contains(Text("COMPLETE"), run.Run("call LobbyScene_RewardResultPanel.ClosePanel", "wait 1", TITLE));

            Assert.Contains("Name label=\"Mira\"", run.Run("call CollectionRewardCharacterContent.OnClick_Priview", "show UIRoot/CharacterExplainPanel"));
            Assert.Empty(run.m_lExceptions);
        }
    }

    // A bonus event lasts through its end second; a collection event's row goes at it.
    [Theory]
    [InlineData(-1, true)]
    [InlineData(0, false)]
    public void ExpiryBoundaries(int afterEnd, bool rowShown)
    {
        using (GameRun run = GameRun.Lobby(EVENT, "'event': [" + Bonus(1, T + 100, "1.5") + "]", COLLECTION, "'collectionEvent': [" + Collection(5, 1, 3) + "]"))
        {
            SetServerNow(T + 100 + afterEnd);
            string screen = run.Run("wait 1.5", "call LobbyScene_Controller.CollectionEventBtn", "show UIRoot");
            Assert.Contains("ExploreEvent", screen);
            Assert.Equal(rowShown, screen.Contains("CollectionEventContent(Clone)"));
            Assert.Equal(rowShown, screen.Contains("CollectionEventBtn"));
            Assert.DoesNotContain("exception", screen);
        }
    }

    // A claim is sent only with every needed item held and the count under a cap (0: none); the count
    // is the one the manager holds when the drawn row is tapped.
    [Theory]
    [InlineData(1, 0, 3, false)]
    [InlineData(5, 3, 3, false)]
    [InlineData(5, 5, 0, true)]
    public void ClaimNeedsTheItemsAndRoomUnderTheCap(int held, int count, int max, bool sent)
    {
        using (GameRun run = GameRun.Lobby(COLLECTION, "'collectionEvent': [" + Collection(5, 1, max) + "]", "'cnt': 5", "'cnt': " + held))
        {
            run.Run("call LobbyScene_Controller.CollectionEventBtn");
            CollectionEventManager.Instance.GetEventList()[0].currentCount = count;
            run.Run("call CollectionEventContent.OnClick_Recive", "wait 1");
            Assert.Equal(sent, run.Requests.Contains("lobby/rewardCollection"));
        }
    }

    // A theme of five characters counts all five against its records, not only the four slots shown.
    [Fact]
    public void ThemeCountsEveryCharacterBeyondTheSlots()
    {
        using (GameRun run = GameRun.Lobby(RECORDS, "'serverData': [{'srl':9,'id':1,'rewardComplete':0,'characterReward':[1,2]}]"))
        {
            CollectionRewardManager.ThemaData thema = CollectionRewardManager.Instance.list_ThemaData[0];
            thema.list_Character.AddRange(thema.list_Character.GetRange(0, 2));
            thema.list_Character.Add(thema.list_Character[0]);

            Assert.Contains("(5/5)\"", run.Run("call LobbyScene_Controller.CollectionRewardBtn", "wait 1", "show UIRoot/CollectionRewardPanel"));
            run.Run("call CollectionRewardContent.OnClick_Recive", "wait 1");
            Assert.Contains("POST lobby/rewardSetCharacter", run.Requests);
        }
    }

    // The rate applies to the exact product, rounded up.
    [Theory]
    [InlineData(100, "1.2", 120)]
    [InlineData(101, "1.5", 152)]
    public void RateRoundsUpTheExactProduct(int origin, string value, int expected)
    {
        using (new GameRun())
        {
            BonusEventManager.Instance.Init();
            BonusEventManager.Instance.ParseEvent((JsonArrayCollection)new JsonTextParser().Parse("[" + Bonus(1, T, value) + "]"));
            Assert.Equal(expected, BonusEventManager.Instance.CalcEventApplyValue(BonusEventType.EXPLORE_GOLD, origin));
        }
    }
}
