/*
 * Holds the logged-in player's state as one lazily created shared instance: currencies, session
 * and channel identity, character and mission lists, PvP and ad counters, and ranking rows.
 * ParseLoginData is the main entry point. It reads the server's login reply, fills these fields
 * and writes login identifiers to PlayerPrefs. It also hands parts of the reply to other managers'
 * shared instances in a fixed order, so later steps can read what earlier ones built: gate HP is
 * summed from the freshly parsed room floors, and items are matched against m_lCharacterList after
 * CharacterManager's parser has been given it. ParseAssetBundleVer raises version numbers to
 * server minimums, ParseUpdateChannel swaps the channel locally, and ParseTotalRankData rebuilds
 * both rank lists.
 */
using UnityEngine;
using System.Collections.Generic;
using ChemiJson;
using System;

public class PlayerManager
{
	/// <summary>
	/// Currencies and banish points are private and reached only through the Get and Set methods;
	/// ParseLoginData fills them from the login reply.
	/// </summary>
	private int m_iGold;
	private int m_iRuby;
	private int m_iFuel;
	private int m_iBanishPoint;
	private string m_strNickName;

	/// <summary>
	/// m_iNationCode is set to -1 at login when the reply's countryCode value is null.
	/// </summary>
	public int m_iGuideStep, m_iNationCode, m_iPlusBanishPoint;

	/// <summary>
	/// True when the reply's tutorialReward is any non-zero number.
	/// </summary>
	public bool m_isGuideClear;
	/// <summary>
	/// Shared instance; null until the first GetInst call, and null again after Destroy.
	/// </summary>
	private static PlayerManager m_pInst;
	public string m_strSessionId;
	/// <summary>
	/// All three lists go to CharacterManager.ParseCharacterData together with the room floors; the
	/// counting and lookup methods below read only m_lCharacterList.
	/// </summary>
	public List<CharacterManager.CharacterOwn> m_lCharacterList, m_lWaitCharacterList, m_lExploreWaitList;
	public CharacterManager.CharacterOwn m_pSelectCharacter;
	public List<MissionManager.MissionData> m_pMissionList;
	public int m_iMissionClearCnt, m_iShelterUpgradeCnt;
	public int m_iTempLastCharacterSrl;
	private int m_iChannelType;
	private string m_strChannelId, m_strChannelEmail;
	private string m_strSrl;
	/// <summary>
	/// m_iLastCreateTime comes from lastProductTs at login or from SetLastCreateTime;
	/// m_iLastDesireTime comes from lastDesireTs.
	/// </summary>
	public int m_iLastCreateTime,
			m_iLastDesireTime,
			m_iLastQuestId;
	/// <summary>
	/// Sum of HP over the unlocked shelter floors, computed once during login.
	/// </summary>
	public int m_iGateHP;
	public int m_iPvPWin, m_iPvPLose, m_iPvPBP, m_iProtectTime;
	public int m_pvpSearchCnt;
	/// <summary>
	/// At login m_isPvPMatchAlram is always set to the opposite of m_isPvPMatch.
	/// </summary>
	public bool m_isPvPMatch, m_isPvPMatchAlram;
	public bool m_isEndExplore;
	public bool m_isLobbyRandomAdBox;
	public int m_iLastLobbyRandomAdBoxTs;
	public int m_iTodayLobbyAdCnt;
	public int m_iLastLobbyAdTs;

	public int m_iCreateGoldCount;

	public bool m_isSkipAdVideo;

	public bool m_isShowIgaworksPopup;

	/// <summary>
	/// Set by ParseAssetBundleVer and never left below the server's minimum asset bundle version.
	/// </summary>
	public uint m_iAssetBundleVer;

	public int m_iClientVer;

	public bool m_isClearTutorial;

	public bool m_isAllClear;

    public bool m_isClear;

    public string m_strTempNickName;


	public bool m_isLobbySceneRandomEventCheck;

	public int m_iRandomEventGold;

	public bool m_isGetDailyReward;
	public int m_iLastDailyRewardDay;

	public int m_iLevelUpFailCount;
	public bool m_isChallengeExplore;

	/// <summary>
	/// Every list is created here, so the parse methods can call Clear and Add without null checks;
	/// the two rank lists are declared further down the class.
	/// </summary>
	public PlayerManager()
	{
		m_lCharacterList = new List<CharacterManager.CharacterOwn>();
		m_lWaitCharacterList = new List<CharacterManager.CharacterOwn>();
		m_lExploreWaitList = new List<CharacterManager.CharacterOwn>();
		m_pMissionList = new List<MissionManager.MissionData>();

		m_lTopRankList = new List<TopRankData>();
		m_lMyRankList = new List<TopRankData>();
	}

	public int ChannelType
	{
		set { m_iChannelType = value; }
		get { return m_iChannelType; }
	}

	public string ChannelId
	{
		set { m_strChannelId = value; }
		get { return m_strChannelId; }
	}

	public string ChannelEmail
	{
		set { m_strChannelEmail = value; }
		get { return m_strChannelEmail; }
	}

	public string UserSrl
	{
		set { m_strSrl = value; }
		get { return m_strSrl; }
	}

	/// <summary>
	/// Builds the instance on the first call and returns the same one afterwards; after Destroy,
	/// the next call builds a new instance with empty lists and default fields.
	/// </summary>
	static public PlayerManager GetInst()
	{
		if (m_pInst == null)
		{
			m_pInst = new PlayerManager();
		}

		return m_pInst;
	}

	/// <summary>
	/// 인스턴스를 파괴
	/// </summary>
	public void Destroy()
	{
		// Only the static reference is cleared; a PlayerManager that a caller still holds keeps
		// its data.
		m_pInst = null;
	}

	public int GetBanishPoint()
	{
		return m_iBanishPoint;
	}

	public int GetGold()
	{
		return m_iGold;
	}

	public int GetRuby()
	{
		return m_iRuby;
	}

	public int GetFuel()
	{
		return m_iFuel;
	}

	public void SetBanishPoint(int point)
	{
		m_iBanishPoint = point;
	}

	public void SetGold(int gold)
	{
        m_iGold = gold;
	}

	public void SetRuby(int ruby)
	{
		m_iRuby = ruby;
	}

	public void SetFuel(int fuel)
	{
		m_iFuel = fuel;
	}

	public void SetNickName(string name)
	{
		m_strNickName = name;
	}

	public void SetLastCreateTime(int time)
	{
		m_iLastCreateTime = time;
	}

	/// <summary>
	/// Counts the owned characters whose data grade is 2, the same filter GetTotalAp and GetTotalDp
	/// use; an empty list gives 0.
	/// </summary>
	public int GetCitizenCount()
	{
		int cnt = 0;
		foreach (CharacterManager.CharacterOwn data in m_lCharacterList)
		{
			if (data.m_pData.m_iGrade == 2)
				cnt++;
		}

		return cnt;
	}

	/// <summary>
	/// Linear search by m_iId that returns the first match, or null when no owned character has
	/// that id.
	/// </summary>
	public CharacterManager.CharacterOwn GetCharacter(int srl)
	{
		for (int i = 0; i < m_lCharacterList.Count; i++)
		{
			if (m_lCharacterList[i].m_iId == srl)
				return m_lCharacterList[i];
		}

		return null;
	}

	/// <summary>
	/// Each value is parsed from its ToString text, so a non-numeric value makes Parse throw a
	/// FormatException before any field changes.
	/// </summary>
	public void ParseAssetBundleVer(JsonObjectCollection data)
	{
		int clientVer = int.Parse(data["clientVer"].GetValue().ToString());
		uint assetBundleVer = uint.Parse(data["assetBundleVer"].GetValue().ToString());
		int minClientVer = int.Parse(data["minClientVer"].GetValue().ToString());
		uint minAssetBundleVer = uint.Parse(data["minAssetBundleVer"].GetValue().ToString());

		m_iClientVer = clientVer;
		// The reported version is raised to the minimum, never lowered: clientVer 5 with
		// minClientVer 7 stores 7, while clientVer 9 stays 9.
		if (m_iClientVer < minClientVer)
			m_iClientVer = minClientVer;

		m_iAssetBundleVer = assetBundleVer;
		if (m_iAssetBundleVer < minAssetBundleVer)
			m_iAssetBundleVer = minAssetBundleVer;
	}

	/// <summary>
	/// Session 키 인증 및 게임 진입
	/// </summary>
	public void ParseLoginData(JsonObjectCollection data, bool isRegist, System.Collections.Generic.Dictionary<string, object> request = null)
	{
		// serverTime arrives in milliseconds and is divided down to seconds before the local UTC
		// value is subtracted, so the field holds an offset. For example, 5,000,000 ms becomes
		// 5,000 s, and a local value of 4,990 stores 10.
		SubUtill.m_iServerTimeStamp = (int)(double.Parse(data["serverTime"].GetValue().ToString()) / 1000)
                                     - SubUtill.DateTimeToSecondTime(DateTime.UtcNow);

		m_strSessionId = data["sessId"].GetValue().ToString();

		JsonObjectCollection user = (JsonObjectCollection)data["user"];

		m_strSrl = user["srl"].GetValue().ToString();

		// The parsed type picks the PlayerPrefs keys written below.
		ChannelType = int.Parse(user["channelType"].GetValue().ToString());
		ChannelId = user["channelRefId"].GetValue().ToString();

		m_iLastCreateTime = int.Parse(user["lastProductTs"].GetValue().ToString());
		m_iLastDesireTime = int.Parse(user["lastDesireTs"].GetValue().ToString());
		
		m_iCreateGoldCount = int.Parse(user["productCnt"].GetValue().ToString());
		
		m_isSkipAdVideo = bool.Parse(user["isSkipAdMovie"].GetValue().ToString());

		MissionManager.GetInst().m_iLastFreeMissionChangeTs = int.Parse(user["lastRefreshMissionTs"].GetValue().ToString());

		InventoryManager.GetInst().m_iNowInventoryLevel = int.Parse(user["inventoryLevel"].GetValue().ToString());

		m_iGuideStep = int.Parse(user["tutorialDepth"].GetValue().ToString());
		m_isGuideClear = int.Parse(user["tutorialReward"].GetValue().ToString()) == 0 ? false : true;

		// Only types 0, 1 and 2 write PlayerPrefs; any other type leaves the saved login keys as
		// they were.
		if (ChannelType == 0)
		{
			PlayerPrefs.SetString("GuestLoginID", ChannelId);
			PlayerPrefs.SetString("LoginType", "GUEST");
		}
		else if (ChannelType == 1)
		{
			PlayerPrefs.SetString("cmgeLoginId", ChannelId);
			PlayerPrefs.SetString("LoginType", "DORSALIO");
		}
		else if (ChannelType == 2)
		{
			PlayerPrefs.SetString("IosLoginId", ChannelId);
			PlayerPrefs.SetString("LoginType", "GAMECENTER");
		}

		m_strNickName = user["name"].GetValue().ToString();
		PlayerPrefs.SetString("NickName", m_strNickName);

		// Currencies go through the setters, so any logic added to them also applies at login.
		SetGold(int.Parse(user["gold"].GetValue().ToString()));
		SetRuby(int.Parse(user["ruby"].GetValue().ToString()));
		SetFuel(int.Parse(user["fuel"].GetValue().ToString()));

		m_iTodayLobbyAdCnt = int.Parse(user["lobbyAdCnt"].GetValue().ToString());
		m_iLastLobbyAdTs = int.Parse(user["lastLobbyAdTs"].GetValue().ToString());

		m_isPvPMatch = bool.Parse(user["isMatchAllow"].GetValue().ToString());
		m_isPvPMatchAlram = !(bool.Parse(user["isMatchAllow"].GetValue().ToString()));
		m_iPvPWin = int.Parse(user["pvpWinCnt"].GetValue().ToString());
		m_iPvPLose = int.Parse(user["pvpLoseCnt"].GetValue().ToString());
		m_iPvPBP = int.Parse(user["bp"].GetValue().ToString());

		// Reports the freshly parsed battle points to the social leaderboard right after parsing.
		SocialManager.GetInst().ReportScore(m_iPvPBP, "Leaderboard_2", null);

		m_iProtectTime = int.Parse(user["expireProtectTs"].GetValue().ToString());

		m_iMissionClearCnt = int.Parse(user["missionClearCnt"].GetValue().ToString());
		m_iShelterUpgradeCnt = int.Parse(user["shelterUpgradeCnt"].GetValue().ToString());

		m_isClearTutorial = int.Parse(user["tutorialProcType"].GetValue().ToString()) == 0 ? false : true;


		m_iLastDailyRewardDay = int.Parse(user["lastProcDailyRewardDay"].GetValue().ToString());

		m_iBanishPoint = int.Parse(user["banishPoint"].GetValue().ToString());

		// A null countryCode is mapped to -1 rather than parsed.
		if (user["countryCode"].GetValue() != null)
			m_iNationCode = int.Parse(user["countryCode"].GetValue().ToString());
		else
			m_iNationCode = -1;

		StorageManager.GetInst().m_iOldStorageCount = 0;

		// Buff counts are optional in the reply and parsed only when present.
		if (user["prepareBuffCntPerId"].GetValue() != null)
			BuffManager.GetInst().ParsePrepareBuff((JsonObjectCollection)user["prepareBuffCntPerId"]);

		//일자별 밤낮 돌파 보상 리스트
		MapManager.GetInst().ParseChallengeReward((JsonArrayCollection)data["challenge"]);

		// Floors must be parsed before the HP loop below, which reads m_lRoomFloorData.
		RoomManager.GetInst().ParseRoomsData((JsonArrayCollection)data["shelterFloors"], RoomManager.GetInst().m_lRoomFloorData);

		int hp = 0;
		// Locked floors add nothing. With three floors where one is locked and the two unlocked
		// levels have HP 100 and 150, the gate HP is 250.
		for(int i = 0; i < RoomManager.GetInst().m_lRoomFloorData.Count; i++)
		{
			if(!RoomManager.GetInst().m_lRoomFloorData[i].m_isLock)
				hp += RoomManager.GetInst().GetRoomLevelDataByLevel(RoomManager.GetInst().m_lRoomFloorData[i].m_iShelterRoomId, RoomManager.GetInst().m_lRoomFloorData[i].m_iLevel).m_iHp;
		}

		m_iGateHP = hp;

		JsonArrayCollection exploreWaitCollection = (JsonArrayCollection)data["autoExplores"];
		MapManager.GetInst().ParseAutoExploresData(exploreWaitCollection);
		/// 캐릭터
		CharacterManager.GetInst().ParseCharacterData(
			(JsonArrayCollection)data["characters"],
			m_lCharacterList,
			m_lExploreWaitList,
			m_lWaitCharacterList,
			RoomManager.GetInst().m_lRoomFloorData
		);
		/// 임무
		MissionManager.GetInst().ParseMissionData((JsonArrayCollection)data["missions"]);
		MapManager.GetInst().ParseMapData((JsonArrayCollection)data["maps"]);

		JsonArrayCollection itemCollection = (JsonArrayCollection)data["items"];
		// A non-zero characterSrl attaches the item to the first owned character with that id and
		// stops searching; if no character matches, the item is not added anywhere. A zero
		// characterSrl puts it in the inventory instead.
		for (int i = 0; i < itemCollection.Count; i++)
		{
			JsonObjectCollection itemColData = (JsonObjectCollection)itemCollection[i];

			if (int.Parse(((JsonObjectCollection)((JsonArrayCollection)itemCollection)[i])["characterSrl"].GetValue().ToString()) != 0)
			{
				for (int j = 0; j < m_lCharacterList.Count; j++)
				{
					// characterSrl is parsed again on each comparison rather than reused from the
					// check above.
					if (m_lCharacterList[j].m_iId == int.Parse(((JsonObjectCollection)((JsonArrayCollection)itemCollection)[i])["characterSrl"].GetValue().ToString()))
					{
						m_lCharacterList[j].AddHaveItem(int.Parse(itemColData["itemId"].GetValue().ToString()),
							int.Parse(itemColData["cnt"].GetValue().ToString()));
						break;
					}
				}
			}
			else
				InventoryManager.GetInst().AddItems(int.Parse(itemColData["itemId"].GetValue().ToString()),
					int.Parse(itemColData["cnt"].GetValue().ToString()));
		}

		/// 레시피 정보
		ItemManager.GetInst().ParseRecipeData((JsonArrayCollection)data["itemRecipeIds"]);

		JsonArrayCollection collectionCollection = (JsonArrayCollection)data["collections"];
		for (int i = 0; i < collectionCollection.Count; i++)
		{
			JsonObjectCollection colData = (JsonObjectCollection)collectionCollection[i];

			int type = int.Parse(colData["type"].GetValue().ToString());
			int refId = int.Parse(colData["refId"].GetValue().ToString());
			// Type 1 marks an item as collected, type 2 a monster as killed and type 3 a named
			// citizen as collected; any other type is ignored. The lookup results are used
			// directly, so an unknown refId is not guarded here.
			if (type == 1)
				ItemManager.GetInst().GetItemData(refId).m_isCollect = true;
			else if (type == 2)
				MonsterManager.GetInst().GetMonsterData(refId).m_isKill = true;
			else if (type == 3)
				CharacterManager.GetInst().GetCitizenNamedData(refId).m_isCollect = true;
		}

		JsonArrayCollection invasionCollection = (JsonArrayCollection)data["occupations"];
		for (int i = 0; i < invasionCollection.Count; i++)
		{
			JsonObjectCollection colData = (JsonObjectCollection)invasionCollection[i];
			int invasionId = int.Parse(colData["areaId"].GetValue().ToString());
			// Each listed areaId marks its occupation data as cleared.
			InvasionManager.GetInst().GetOccupationData(invasionId).m_isClear = true;
		}

		JsonArrayCollection marketCollection = (JsonArrayCollection)data["onceMarketSales"];
		for (int i = 0; i < marketCollection.Count; i++)
		{
			JsonObjectCollection colData = (JsonObjectCollection)marketCollection[i];

			// Restores how many times each one-time sale was bought and when it was registered.
			MarketManager.MarketSaleData saleData = MarketManager.GetInst().GetMarketSaleData(int.Parse(colData["marketSaleId"].GetValue().ToString()));

			saleData.m_iNowBuyCnt = int.Parse(colData["cnt"].GetValue().ToString());
			saleData.m_iRefreshTs = int.Parse(colData["regTs"].GetValue().ToString());
		}

		// These flags are reset on every login, whatever state the previous session left them in.
		m_isShowIgaworksPopup = true;
		m_isLobbySceneRandomEventCheck = true;
		m_isEndExplore = false;
		m_iLastLobbyRandomAdBoxTs = int.Parse(user["lastLobbyRandomAdTs"].GetValue().ToString());

		//Custom event Data
		JsonArrayCollection customCollection = (JsonArrayCollection)data["event"];
		BonusEventManager.Instance.ParseEvent(customCollection);
        SubUtill.ShowLog("Web Request Recv Event: \n" + customCollection);

		JsonArrayCollection collect = (JsonArrayCollection)data["collectionEvent"];
		CollectionEventManager.Instance.ParseEvent(collect);
        SubUtill.ShowLog("Web Request Recv CollectionEvent: \n" + collect);
		
		collect = (JsonArrayCollection)data["collectionReward"];
		CollectionEventManager.Instance.ParseEventCount_Json(collect);
        SubUtill.ShowLog("Web Request Recv CollectionEvent Count: \n" + collect);
		

		// Read near the end but from the same user object as the other PvP values.
		m_pvpSearchCnt = int.Parse(user["pvpSearchCnt"].GetValue().ToString());

		// Analytics are reported only after every part of the reply has been parsed, so any parse
		// failure above skips it.
		AnalyticsManager.GetInst().FirstLoginSuccess();
	}

	public void ParseNationData(JsonObjectCollection data)
	{
	}

	public string GetNickName()
	{
		return m_strNickName;
	}

	/// <summary>
	/// 서버를 갱신하지 않고 채널 정보를 변경
	/// </summary>
	public void ParseUpdateChannel(Dictionary<string, object> request)
	{
		// Expects the channel entry to be a list whose first element is a boxed int type and whose
		// second is the id string; the direct casts throw on other element types.
		List<object> arrs = (List<object>)request["channel"];
		
		ChannelType = (int)arrs[0];
		ChannelId = (string)arrs[1];

		// Only type 1 rewrites PlayerPrefs, and it clears the saved guest ID so the device stops
		// using the guest login.
		if (ChannelType == 1)
		{
			PlayerPrefs.SetString("GuestLoginID", string.Empty);
			PlayerPrefs.SetString("GoogleLoginID", ChannelId);
			PlayerPrefs.SetString("LoginType", "DORSALIO");
		}
	}

	/// <summary>
	/// Sums CharacterManager's AP for grade-2 characters only; an empty list or no such characters
	/// gives 0.
	/// </summary>
	public int GetTotalAp()
	{
		int ap = 0;
		for (int i = 0; i < m_lCharacterList.Count; i++)
		{
			if (m_lCharacterList[i].m_pData.m_iGrade == 2)
				ap += CharacterManager.GetInst().GetCharacterAp(m_lCharacterList[i]);
		}

		return ap;
	}
	
	/// <summary>
	/// Same filter as GetTotalAp, but it adds each character's maximum DP.
	/// </summary>
	public int GetTotalDp()
	{
		int dp = 0;
		for (int i = 0; i < m_lCharacterList.Count; i++)
		{
			if (m_lCharacterList[i].m_pData.m_iGrade == 2)
				dp += CharacterManager.GetInst().GetCharacterMaxDp(m_lCharacterList[i]);
		}
		
		return dp;
	}

	// Store platform sent with a purchase; 1 is the Android market, as in the login request's platformType.
	public enum Type
	{
		GOOGLE_MARKET = 1,
		ONE_STORE
	}

	public class ChannelData
	{
		public int m_iType;
		public string m_strName;
	}

	/// <summary>
	/// Both lists are rebuilt by ParseTotalRankData.
	/// </summary>
	public List<TopRankData> m_lTopRankList, m_lMyRankList;
	public class TopRankData
	{
		public int m_iRank;
		public int m_iValue;
		public string m_strName;
	}

	/// <summary>
	/// The top list is cleared, refilled from top100Ranks and then sorted ascending by rank, so
	/// rows received as ranks 3, 1, 2 end up as 1, 2, 3.
	/// </summary>
	public void ParseTotalRankData(JsonObjectCollection data)
	{
		m_lTopRankList.Clear();

		JsonArrayCollection topCollection = (JsonArrayCollection)data["top100Ranks"];
		for (int i = 0; i < topCollection.Count; i++)
		{
			JsonObjectCollection colData = (JsonObjectCollection)topCollection[i];
			TopRankData dd = new TopRankData();
			dd.m_iRank = int.Parse(colData["rank"].GetValue().ToString());
			dd.m_strName = colData["name"].GetValue().ToString();
			dd.m_iValue = int.Parse(colData["value"].GetValue().ToString());

			m_lTopRankList.Add(dd);
		}

		// List.Sort is not stable, so rows that share a rank can come out in any order.
		m_lTopRankList.Sort(delegate(TopRankData A, TopRankData B)
		{
			if (A.m_iRank > B.m_iRank) return 1;
			if (A.m_iRank < B.m_iRank) return -1;
			return 0;
		});

		// myRanks is read as an object collection but walked by position like an array.
		JsonObjectCollection meCollection = (JsonObjectCollection)data["myRanks"];

		// The rows around the player's own rank, each a row as top100Ranks holds them.
		m_lMyRankList.Clear();
		// Unlike the top list, these rows keep the order the server sent and are not sorted.
		for (int i = 0; i < meCollection.Count; i++)
		{
			JsonObjectCollection colData = (JsonObjectCollection)meCollection[i];
			TopRankData dd = new TopRankData();
			dd.m_iRank = int.Parse(colData["rank"].GetValue().ToString());
			dd.m_strName = colData["name"].GetValue().ToString();
			dd.m_iValue = int.Parse(colData["value"].GetValue().ToString());
			m_lMyRankList.Add(dd);
		}
	}
}
