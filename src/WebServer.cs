/*
 * Sends the game's server calls as JSON POST requests and routes each answer to managers and scene
 * handlers. StartWebRequest packs its arguments into a RequestData and runs SendRequest as a
 * coroutine. SendRequest adds the session id to Play requests and shows the loading panel for
 * loading ones. A network or HTTP error opens an OK dialog. Otherwise a "result" of 0 goes to
 * Complete, which applies goods and then, per url, fills managers and calls the SceneController's
 * handler; any other result goes to Fail. SetServerDomain must run before the first request, since
 * every url is joined to it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using ChemiJson;
using LitJson;

public class WebServer : MonoBehaviour
{
    /// <summary>
    /// One call to send: the url path joined to the server domain, the body fields, whether it
    /// shows the loading panel, and its type.
    /// </summary>
    public class RequestData
    {
        /// <summary>
        /// Only Play changes what is sent: SendRequest adds "sessId" to a Play request's body,
        /// while Open and Auth bodies go out as the caller built them.
        /// </summary>
        public enum Type
        {
            Open,
            Auth,
            Play,
        }

        public string m_strUrl;
        public Dictionary<string, object> m_dData;
        public bool m_isLoading;
        public Type m_eType;
    }

    /// <summary>
    /// Set by Awake or created on first use of Instance, so callers get a working component even
    /// when no scene placed one.
    /// </summary>
    private static WebServer m_Instance = null;
    public static WebServer Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new GameObject("WebServer").AddComponent<WebServer>();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// Base address; each request goes to this value, then "/", then the url path.
    /// </summary>
    private string m_strServerDomain;
    /// <summary>
    /// Number of requests sent with isLoading that have not been answered yet; GetIsRequesting
    /// reports whether it is above zero.
    /// </summary>
    private int m_iLoadingRequestCount;

    private void Awake()
    {
        // Keeps the object across scene loads, so a coroutine started in one scene still receives
        // its answer after AutoFade loads another; an object placed in a scene also takes over the
        // instance slot here.
        DontDestroyOnLoad(this);
        m_Instance = this;
    }

    /// <summary>
    /// The setting GAME_SERVER_URL, when set, points the game at another server than the one the code names.
    /// </summary>
    public void SetServerDomain(string domain)
    {
        // The environment variable wins over the argument whenever it holds any text; a null or
        // empty value falls back to the domain passed in.
        string setting = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
        // Trailing slashes are cut only from the setting, so "host/" becomes "host" and the joined
        // url reads "host/login" rather than "host//login"; a domain passed in is stored as given.
        m_strServerDomain = string.IsNullOrEmpty(setting) ? domain : setting.TrimEnd('/');
    }

    public bool GetIsRequesting()
    {
        // Requests sent without isLoading never count here, so this stays false while only they
        // run.
        return m_iLoadingRequestCount > 0;
    }

    public void StartWebRequest(string url, Dictionary<string, object> data, bool isLoading, RequestData.Type type)
    {
        // Returns at once; the answer is handled later by the SendRequest coroutine, and the
        // caller hears of it only through the scene handlers that Complete and Fail call.
        RequestData request = new RequestData();
        request.m_strUrl = url;
        request.m_dData = data;
        request.m_isLoading = isLoading;
        request.m_eType = type;
        StartCoroutine(SendRequest(request));
    }

    private IEnumerator SendRequest(RequestData request)
    {
        // Works on a copy, so adding "sessId" leaves the caller's dictionary untouched; Complete
        // and Fail receive that original as the request and read echoed fields such as "id",
        // "isDirect" or "type" from it. The data argument must not be null, as the copy
        // constructor needs a source.
        Dictionary<string, object> body = new Dictionary<string, object>(request.m_dData);
        if (request.m_eType == RequestData.Type.Play)
        {
            // The session id is read when the request is sent, not when its answer comes back.
            body["sessId"] = PlayerManager.GetInst().m_strSessionId;
        }

        if (request.m_isLoading)
        {
            // The count rises before the panel opens and falls as soon as the answer arrives,
            // before any handler runs, whether the call failed or not.
            m_iLoadingRequestCount++;
            OpenLoadingPanel();
        }

        // The body goes out as UTF-8 JSON written by LitJson's JsonMapper, while the answer is
        // read with ChemiJson's parser below.
        UnityWebRequest www = new UnityWebRequest(m_strServerDomain + "/" + request.m_strUrl, "POST");
        www.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(JsonMapper.ToJson(body)));
        www.downloadHandler = new DownloadHandlerBuffer();
        www.SetRequestHeader("Content-Type", "application/json");
        // The coroutine pauses here until the request finishes, with or without an error.
        yield return www.SendWebRequest();

        if (request.m_isLoading)
        {
            m_iLoadingRequestCount--;
            CloseLoadingPanel();
        }

        // Transport and HTTP errors show the url and the error text in an OK dialog; neither
        // Complete nor Fail runs for them, so no scene handler hears of the failure.
        if (www.isNetworkError || www.isHttpError)
        {
            OpenOkPanel(request.m_strUrl + "\n" + www.error);
        }
        else
        {
            // The answer must parse to a JSON object carrying "result" as integer text; a body
            // that parses to anything else fails the cast.
            JsonObjectCollection answer = (JsonObjectCollection)new JsonTextParser().Parse(www.downloadHandler.text);
            int result = int.Parse(answer["result"].GetValue().ToString());
            // Zero means success; any other value is a failure code, so a result of 7 on a url
            // with no Fail case shows the text WEB_SERVER_ERROR_7.
            if (result == 0)
            {
                Complete(request.m_strUrl, request.m_dData, answer);
            }
            else
            {
                Fail(request.m_strUrl, request.m_dData, result);
            }
        }
        // Releases the request and its handlers once the answer has been handed on.
        www.Dispose();
    }

    /// <summary>
    /// Hands the answer's data to the managers the url's job reads, then calls the url's Complete handler on
    /// the scene's web request component.
    /// </summary>
    private void Complete(string url, Dictionary<string, object> request, JsonObjectCollection data)
    {
        // Components the SceneController lacks come back null; branches for urls sent from two
        // scenes test login or play for null to find which scene holds the handler.
        GameObject sceneController = GameObject.Find("SceneController");
        LoginScene_WebRequest login = sceneController.GetComponent<LoginScene_WebRequest>();
        LobbyScene_WebRequest lobby = sceneController.GetComponent<LobbyScene_WebRequest>();
        PlayScene_WebRequest play = sceneController.GetComponent<PlayScene_WebRequest>();

        // Runs for every successful answer before the url's own branch, so each handler already
        // sees the new gold, ruby, fuel and banish points.
        ParseGoods(data);

        switch (url)
        {
            // Login scene
            case "getClientSync":
                PlayerManager.GetInst().ParseAssetBundleVer(data);
                login.GetAssetBundleVerComplete();
                break;
            case "downAssetBundle":
                CsvManager.GetInst().LoadCsvData();
                login.DownAssetBundleComplete();
                break;
            case "login":
            case "regist":
                // Login and registration share one parser; the flag tells it which of the two
                // answered, and the request's own fields go along with the answer.
                PlayerManager.GetInst().ParseLoginData(data, url == "regist", request);
                // The collection reward records, named from CollectionRewardManager.list_ServerData.
                CollectionRewardManager.Instance.ParseEvent((JsonArrayCollection)data["serverData"]);
                if (url == "login")
                {
                    login.LoginComplete();
                }
                else
                {
                    login.RegistComplete();
                }
                break;
            case "getCountryCode":
                PlayerManager.GetInst().ParseNationData(data);
                login.GetNationCodeComplete();
                break;
            case "user/updateCountryCode":
                // The country code comes from what the request sent, not from the answer.
                PlayerManager.GetInst().m_iNationCode = ToInt(request["countryCode"]);
                // This url is sent from the login scene and from the lobby; when the login
                // component is absent, the lobby's handler is called.
                if (login != null)
                {
                    login.SetNationCodeComplete();
                }
                else
                {
                    lobby.SetNationCodeComplete();
                }
                break;

            // Play scene
            case "explore/exit":
                // The run's outcome, as in the login answer: the explorer back and the citizens it rescued,
                // what it carries, the maps; none when the player has dropped out.
                if (data["characters"] != null)
                {
                    ParseCharacters(data);
                    ParseItems(data);
                    MapManager.GetInst().ParseMapData((JsonArrayCollection)data["maps"]);
                }
                // isAllClear named from the member, isDropout as the handler names it
                PlayerManager.GetInst().m_isAllClear = data["isAllClear"] != null && ToBool(data["isAllClear"].GetValue());
                // A missing "isDropout" is passed as false; the value goes through bool.Parse, so
                // "true" or "True" give true and a number would throw.
                play.ExploreExitComplete(data["isDropout"] != null && ToBool(data["isDropout"].GetValue()));
                break;
            case "explore/resurrection":
                play.ExploreResurrectionComplete();
                break;
            case "character/cureHpRp":
                play.InGameBuffCubeComplete();
                break;
            case "user/updateTutorialProcType":
                // Tutorial completion is reported from the play scene or the lobby; only the lobby
                // handler is told whether the request was sent with isOnGoing.
                if (play != null)
                {
                    play.ClearTutorialComplete();
                }
                else
                {
                    lobby.ClearTutorialComplete(ToBool(request["isOnGoing"]));
                }
                break;
            case "lobby/buyMarketSale":
                // Rewards, with any characters and items they bring, are parsed before either
                // scene's handler runs.
                ParseRewards(data);
                if (play != null)
                {
                    // The play scene gets the request's "id" and whether an in-app payment object
                    // was sent; the lobby handler gets the whole request.
                    play.MarketBuyComplete(ToInt(request["id"]), request.ContainsKey("inAppPaidObj"));
                }
                else
                {
                    lobby.MarketBuyComplete(request);
                }
                break;

            // Lobby scene
            case "character/equipItem":
                ParseCharacters(data);
                ParseItems(data);
                lobby.EquipItemComplete();
                break;
            case "item/decompose":
                ParseItems(data);
                lobby.DecomposeItemComplete();
                break;
            case "lobby/createFuels":
                ParseItems(data);
                lobby.FuelItemsComplete();
                break;
            case "item/sells":
                ParseItems(data);
                // A "characterSrl" in the request routes to the character handler, otherwise to
                // the inventory handler; both get the "items" list the request sent.
                if (request.ContainsKey("characterSrl"))
                {
                    lobby.CharacterSellsItemComplete((List<object>)request["items"]);
                }
                else
                {
                    lobby.InventorySellsItemComplete((List<object>)request["items"]);
                }
                break;
            case "shelterFloor/procFactorySetItemRecipe":
                ParseCharacters(data);
                ParseItems(data);
                lobby.ProductItemStartComplete();
                break;
            case "shelterFloor/procFactoryCreateItem":
                ParseCharacters(data);
                ParseItems(data);
                lobby.ProductItemComplete(ToInt(request["itemRecipeId"]));
                break;
            case "shelterFloor/procProduction":
                // The answer's "lastProductTs" becomes PlayerManager's last creation time;
                // character/desireReset sets it the same way.
                PlayerManager.GetInst().SetLastCreateTime(ToInt(data["lastProductTs"].GetValue()));
                lobby.CreateGoldComplete();
                break;
            // In these four branches the characters come from the answer, while the flag passed to
            // the handler is echoed from the request.
            case "shelterFloor/procCure":
                ParseCharacters(data);
                lobby.CureMutationComplete(ToBool(request["isDirect"]));
                break;
            case "shelterFloor/procCureOkAndExit":
                ParseCharacters(data);
                lobby.ChangeMutationComplete(ToBool(request["isDirect"]));
                break;
            case "shelterFloor/exit":
                ParseCharacters(data);
                lobby.RoomSlotExitComplete(ToBool(request["isDirect"]));
                break;
            case "shelterFloor/entry":
                ParseCharacters(data);
                lobby.RoomSlotEntryComplete(ToBool(request["isSelectSlot"]));
                break;
            case "character/convertInside":
                ParseCharacters(data);
                lobby.CitizenConvertInsideComplete(request);
                break;
            case "character/remove":
                ParseCharacters(data);
                // Field name from the member (m_iPlusBanishPoint), as the first commit names none.
                PlayerManager.GetInst().m_iPlusBanishPoint = data.GetInt("plusBanishPoint", 0);
                // The removal type sent with the request picks the handler, after the characters
                // and the banish points gained are stored.
                CompleteRemoveCharacter(lobby, request);
                break;
            case "character/reportExplore":
                ParseCharacters(data);
                ParseItems(data);
                // The new recipe ids are read after the characters and items, so the handler sees
                // all three updated.
                ItemManager.GetInst().ParseNewRecipeData((JsonArrayCollection)data["itemRecipeIds"]);
                lobby.ExploreReturnComplete(request);
                break;
            case "shelterFloor/upgrade":
                // The floors are parsed into RoomManager's own floor list, the same list
                // ParseCharacters hands to CharacterManager.
                RoomManager.GetInst().ParseRoomsData((JsonArrayCollection)data["shelterFloors"], RoomManager.GetInst().m_lRoomFloorData);
                lobby.UpgradeFloorComplete();
                break;
            case "shelterFloor/unlock":
                RoomManager.GetInst().ParseRoomsData((JsonArrayCollection)data["shelterFloors"], RoomManager.GetInst().m_lRoomFloorData);
                ParseItems(data);
                lobby.UnlockFloorComplete();
                break;
            case "explore/unlockMap":
                MapManager.GetInst().ParseMapData((JsonArrayCollection)data["maps"]);
                lobby.UnlockMapComplete(request);
                break;
            case "explore/start":
                // The explorer is the lobby's selected character, read before its handler runs;
                // GoToPlayScene then stores it with the whole answer and loads PlayScene, which
                // reads both back through GetPlayCharacter and GetExploreData.
                CharacterManager.CharacterOwn explorer = lobby.m_pLobbyScene.m_pSelectCharacter;
                lobby.ExploreStartComplete();
                SceneTransManager.GetInst().GoToPlayScene(explorer, data);
                break;
            case "post/gets":
                // Field name from the member (m_lStorageDataList), as the first commit names none.
                StorageManager.GetInst().ParseStorageData((JsonArrayCollection)data["storageDataList"]);
                lobby.StorageGetComplete();
                break;
            case "post/reward":
                // The post is dropped by the "srl" the request sent before the rewards are parsed,
                // and RemoveStorageData resets the post count to the list's size.
                StorageManager.GetInst().RemoveStorageData(ToInt(request["srl"]));
                ParseRewards(data);
                lobby.StorageRewardComplete();
                break;
            case "post/removes":
                // The marked ids are cleared only once the server confirms the deletion; after a
                // failure they stay marked.
                StorageManager.GetInst().m_lDeleteStorageIdList.Clear();
                lobby.StorageDeleteComplete();
                break;
            case "lobby/rewardAd":
                ParseRewards(data);
                lobby.RewardAdExploreEndComplete(ToInt(request["adType"]));
                break;
            case "mission/change":
                MissionManager.GetInst().ParseMissionData((JsonArrayCollection)data["missions"]);
                lobby.MissionChangeComplete();
                break;
            case "mission/updates":
                // Missions are replaced from "missions" and the clear count from "missionClearCnt"
                // before the handler gets the request.
                MissionManager.GetInst().ParseMissionData((JsonArrayCollection)data["missions"]);
                PlayerManager.GetInst().m_iMissionClearCnt = ToInt(data["missionClearCnt"].GetValue());
                lobby.MissionCompleteComplete(request);
                break;
            case "lobby/upgradeInventory":
                InventoryManager.GetInst().m_iNowInventoryLevel = ToInt(data["inventoryLevel"].GetValue());
                lobby.InventoryLevelUpComlete();
                break;
            case "lobby/rewardRandomEvent":
                // named from the member
                PlayerManager.GetInst().m_iRandomEventGold = ToInt(data["randomEventGold"].GetValue());
                lobby.RandomEventComplete();
                break;
            case "shelterFloor/repairGateHp":
                // named from the member
                PlayerManager.GetInst().m_iGateHP = ToInt(data["gateHp"].GetValue());
                // The repaired HP is also given to SceneTransManager, so its GetGateHp reads the
                // same value as PlayerManager.
                SceneTransManager.GetInst().SetGateHp(PlayerManager.GetInst().m_iGateHP);
                lobby.RepairGateHpComplete();
                break;
            case "character/cureRp":
                ParseCharacters(data);
                lobby.RpCureComplete(request);
                break;
            case "user/dropout":
                lobby.DropOutComplete();
                break;
            case "character/updateName":
                // The new name is taken from the request and written to the lobby's selected
                // character; nothing from the answer is read here.
                lobby.m_pLobbyScene.m_pSelectCharacter.m_pData.m_strName = request["name"].ToString();
                lobby.ChangeCharacterNameComplete();
                break;
            case "character/desireReset":
                PlayerManager.GetInst().SetLastCreateTime(ToInt(data["lastProductTs"].GetValue()));
                lobby.DesireClearComplete();
                break;
            case "event/promoUwOpenWithChemi":
                lobby.PromoWithChemiComplete();
                break;
            case "user/getNameByChannel":
                // named from the member
                PlayerManager.GetInst().m_strTempNickName = data["tempNickName"].GetValue().ToString();
                lobby.GetUserComplete();
                break;
            case "user/updateChannel":
                PlayerManager.GetInst().ParseUpdateChannel(request);
                lobby.UpdateChannelComplete();
                break;
            case "shelterFloor/procExpUp":
                ParseCharacters(data);
                lobby.UpdateExpComplete(request);
                break;
            case "lobby/refreshRandomAdTs":
                PlayerManager.GetInst().m_iLastLobbyRandomAdBoxTs = ToInt(data["lastLobbyRandomAdTs"].GetValue());
                lobby.LobbyRandomAdReNewComplete();
                break;
            case "character/cureAllRp":
                ParseCharacters(data);
                lobby.AllCitizenRpCureComplete(request);
                break;
            case "occupation/captureStart":
                lobby.InvasionStartComplete();
                break;
            case "character/lvUpByGold":
                ParseCharacters(data);
                // named from the member
                PlayerManager.GetInst().m_iLevelUpFailCount = ToInt(data["levelUpFailCount"].GetValue());
                lobby.GoldLevelUpComplete(request);
                break;
            case "pvp/match":
                // The PvP match and battle-start answers only fill PvPManager here, with no
                // handler called; Fail has no case for either, so their failures show the
                // WEB_SERVER_ERROR_ text.
                PvPManager.GetInst().ParseMatchData(data);
                break;
            case "pvp/battleStart":
                PvPManager.GetInst().ParseBattleStartData(data, lobby.m_pLobbyScene.m_pSelectCharacterList);
                break;
            case "pvp/getWeeklyRank":
                PvPManager.GetInst().ParseWeeklyRankData(data);
                lobby.GetPvPRankComplete();
                break;
            case "user/setIdPw":
                lobby.MappingRegistComplete();
                break;
            case "user/findAccount":
                lobby.MappingGetComplete(data, request);
                break;
            case "user/changeAccount":
                lobby.MappingLoginComplete();
                break;
            case "lobby/rewardAdPick":
                // Both pick rewards replace the prepared buff counts from "prepareBuffCntPerId";
                // the coin pick also hands the whole answer to its handler.
                BuffManager.GetInst().ParsePrepareBuff((JsonObjectCollection)data["prepareBuffCntPerId"]);
                lobby.AdRewardPrepareBuffComplete();
                break;
            case "lobby/rewardBanish":
                ParseRewards(data);
                lobby.BanishPointGachaComplete();
                break;
            case "user/getNameByChannels":
                // One answer feeds both the nickname table and PlayerManager's total rank before
                // the handler gets the request back.
                SocialManager.GetInst().ParseUserNameByChannels(data);
                PlayerManager.GetInst().ParseTotalRankData(data);
                lobby.GetUserNameByChannelIdComplete(request);
                break;
            case "autoExplore/start":
                // Each auto-explore answer replaces MapManager's auto-explore data from
                // "autoExplores" before its handler runs; check also hands the whole answer to its
                // handler.
                MapManager.GetInst().ParseAutoExploresData((JsonArrayCollection)data["autoExplores"]);
                lobby.AutoExploreStartComplete(request);
                break;
            case "autoExplore/check":
                MapManager.GetInst().ParseAutoExploresData((JsonArrayCollection)data["autoExplores"]);
                lobby.AutoExploreUpdateComplete(data, request);
                break;
            case "autoExplore/return":
                MapManager.GetInst().ParseAutoExploresData((JsonArrayCollection)data["autoExplores"]);
                lobby.AutoExploreReturnStartComplete();
                break;
            case "autoExplore/reExplore":
                MapManager.GetInst().ParseAutoExploresData((JsonArrayCollection)data["autoExplores"]);
                lobby.AutoExploreReExploreComplete();
                break;
            case "autoExplore/end":
                MapManager.GetInst().ParseAutoExploresData((JsonArrayCollection)data["autoExplores"]);
                lobby.AutoExploreReturnEndComplete(request);
                break;
            case "autoExplore/fastReturn":
                MapManager.GetInst().ParseAutoExploresData((JsonArrayCollection)data["autoExplores"]);
                lobby.AutoExploreFastReturnEndComplete(request);
                break;
            case "autoExplore/resurrection":
                MapManager.GetInst().ParseAutoExploresData((JsonArrayCollection)data["autoExplores"]);
                lobby.AutoExploreRevivalComplete();
                break;
            case "autoExplore/giveup":
                MapManager.GetInst().ParseAutoExploresData((JsonArrayCollection)data["autoExplores"]);
                lobby.AutoExploreGiveUpComplete(request);
                break;
            case "lobby/rewardChallenge":
                ParseRewards(data);
                lobby.ChallengeRewardGetComplete();
                break;
            case "lobby/rePayment":
                lobby.RemainInAppProductGetComplete(request);
                break;
            case "lobby/rewardTutorial":
                ParseRewards(data);
                // "tutorialDepth" becomes the guide step, and any nonzero "tutorialReward" marks
                // the guide as cleared, while 0 leaves it open.
                PlayerManager.GetInst().m_iGuideStep = ToInt(data["tutorialDepth"].GetValue());
                PlayerManager.GetInst().m_isGuideClear = ToInt(data["tutorialReward"].GetValue()) != 0;
                lobby.GetGuideMissionRewardComplete(request);
                break;
            case "lobby/rewardCoupon":
                lobby.CouponInputComplete();
                break;
            case "lobby/rewardCoinPick":
                BuffManager.GetInst().ParsePrepareBuff((JsonObjectCollection)data["prepareBuffCntPerId"]);
                lobby.RewardCoinPickComplete(data);
                break;
            case "lobby/postCounter":
                // The server's "postCnt" replaces the count, which may then differ from the size
                // of the post list last received.
                StorageManager.GetInst().m_iNowStorageCount = ToInt(data["postCnt"].GetValue());
                lobby.PostCntUpdateComplete(data);
                break;
            case "lobby/rewardCollection":
                // The new claim count, named as the login's collectionReward rows name it.
                CollectionEventManager.Instance.ParseCollectionReward(ToInt(request["eventSrl"]), ToInt(data["eventCounter"].GetValue()));
                RewardManager.GetInst().ParseGetRewardData((JsonArrayCollection)data["rewards"]);
                lobby.GetCollectionRewardSuccess();
                break;
            // These answers carry the theme's record (srl, id, rewardComplete, characterReward) at their top.
            case "lobby/rewardCharacter":
                CollectionRewardManager.Instance.ParseEventOne(data);
                RewardManager.GetInst().ParseGetRewardData((JsonArrayCollection)data["rewards"]);
                lobby.GetCharacterRewardSuccess();
                break;
            case "lobby/rewardSetCharacter":
                CollectionRewardManager.Instance.ParseEventOne(data);
                RewardManager.GetInst().ParseGetRewardData((JsonArrayCollection)data["rewards"]);
                lobby.GetSetCharacterRewardSuccess();
                break;
        }
    }

    // character/remove: the type the request carries (UI_BanishOkCancel's codes) names the list the
    // characters leave and so the handler.
    private void CompleteRemoveCharacter(LobbyScene_WebRequest lobby, Dictionary<string, object> request)
    {
        // Types 1 to 6 each reach one handler, and only some of those get the request; any other
        // type calls no handler after the characters have been stored.
        switch (ToInt(request["type"]))
        {
            case 1:
                lobby.RemoveInsideCitizenListComplete(request);
                break;
            case 2:
                lobby.RemoveWaitCitizenListComplete(request);
                break;
            case 3:
                lobby.RemoveWaitMutationListComplete(request);
                break;
            case 4:
                lobby.RemoveRescueMutationComplete();
                break;
            case 5:
                lobby.RemoveInsideCitizenInfoComplete(request);
                break;
            case 6:
                lobby.RemoveChangeCitizenInfoComplete();
                break;
        }
    }

    /// <summary>
    /// Calls the url's Fail handler with the answer's result, or shows the WEB_SERVER_ERROR_ text where the
    /// url has none.
    /// </summary>
    private void Fail(string url, Dictionary<string, object> request, int failType)
    {
        GameObject sceneController = GameObject.Find("SceneController");
        LoginScene_WebRequest login = sceneController.GetComponent<LoginScene_WebRequest>();
        LobbyScene_WebRequest lobby = sceneController.GetComponent<LobbyScene_WebRequest>();
        PlayScene_WebRequest play = sceneController.GetComponent<PlayScene_WebRequest>();

        // Each url here reaches its scene's Fail handler with the code; urls with no case, such as
        // downAssetBundle, shelterFloor/repairGateHp, pvp/match and pvp/battleStart, fall to the
        // default text.
        switch (url)
        {
            case "getClientSync":
                login.GetAssetBundleVerFail(failType);
                break;
            case "login":
                login.LoginFail(failType);
                break;
            case "regist":
                login.RegistFail(failType);
                break;
            case "getCountryCode":
                login.GetNationCodeFail(failType);
                break;
            case "user/updateCountryCode":
                if (login != null)
                {
                    login.SetNationCodeFail(failType);
                }
                else
                {
                    lobby.SetNationCodeFail(failType);
                }
                break;
            case "explore/exit":
                play.ExploreExitFail(failType);
                break;
            case "explore/resurrection":
                play.ExploreResurrectionFail(failType);
                break;
            case "character/cureHpRp":
                play.InGameBuffCubeFail(failType);
                break;
            case "user/updateTutorialProcType":
                if (play != null)
                {
                    play.ClearTutorialFail(failType);
                }
                else
                {
                    lobby.ClearTutorialFail(failType);
                }
                break;
            case "lobby/buyMarketSale":
                // Both scenes' purchase failure handlers get the request back along with the code.
                if (play != null)
                {
                    play.MarketBuyFail(failType, request);
                }
                else
                {
                    lobby.MarketBuyFail(failType, request);
                }
                break;
            case "character/equipItem":
                lobby.EquipItemFail(failType);
                break;
            case "item/decompose":
                lobby.DecomposeItemFail(failType);
                break;
            case "lobby/createFuels":
                lobby.FuelItemsFail(failType);
                break;
            case "item/sells":
                // One Fail handler serves both selling paths, while success splits into two
                // handlers.
                lobby.SellItemsFail(failType);
                break;
            case "shelterFloor/procFactorySetItemRecipe":
                lobby.ProductItemStartFail(failType);
                break;
            case "shelterFloor/procFactoryCreateItem":
                lobby.ProductItemFail(failType);
                break;
            case "shelterFloor/procProduction":
                lobby.CreateGoldFail(failType);
                break;
            case "shelterFloor/procCure":
                lobby.CureMutationFail(failType);
                break;
            case "shelterFloor/procCureOkAndExit":
                lobby.ChangeMutationFail(failType);
                break;
            case "shelterFloor/exit":
                lobby.RoomSlotExitFail(failType);
                break;
            case "shelterFloor/entry":
                lobby.RoomSlotEntryFail(failType);
                break;
            case "character/convertInside":
                lobby.CitizenConvertInsideFail(failType);
                break;
            case "character/remove":
                lobby.RemoveCharacterFail(failType);
                break;
            case "character/reportExplore":
                lobby.ExploreReturnFail(failType);
                break;
            case "shelterFloor/upgrade":
                lobby.UpgradeFloorFail(failType);
                break;
            case "shelterFloor/unlock":
                lobby.UnlockFloorFail(failType);
                break;
            case "explore/unlockMap":
                lobby.UnlockMapFail(failType);
                break;
            case "explore/start":
                lobby.ExploreStartFail(failType);
                break;
            case "post/gets":
                lobby.StorageGetFail(failType);
                break;
            case "post/reward":
                lobby.StorageRewardFail(failType);
                break;
            case "post/removes":
                lobby.StorageDeleteFail(failType);
                break;
            case "lobby/rewardAd":
                lobby.RewardAdFail(failType);
                break;
            case "mission/change":
                lobby.MissionChangeFail(failType);
                break;
            case "mission/updates":
                lobby.MissionCompleteFail(failType);
                break;
            case "lobby/upgradeInventory":
                lobby.InventoryLevelUpFail(failType);
                break;
            case "lobby/rewardRandomEvent":
                lobby.RandomEventFail(failType);
                break;
            case "character/cureRp":
                lobby.RpCureFail(failType);
                break;
            case "user/dropout":
                lobby.DropOutFail(failType);
                break;
            case "character/updateName":
                lobby.ChangeCharacterNameFail(failType);
                break;
            case "character/desireReset":
                lobby.DesireClearFail(failType);
                break;
            case "event/promoUwOpenWithChemi":
                lobby.PromoWithChemiFail(failType);
                break;
            case "user/getNameByChannel":
                lobby.GetUserFail(failType);
                break;
            case "user/updateChannel":
                lobby.UpdateChannelFail(failType);
                break;
            case "shelterFloor/procExpUp":
                lobby.UpdateExpFail(failType);
                break;
            case "lobby/refreshRandomAdTs":
                lobby.LobbyRandomAdReNewFail(failType);
                break;
            case "character/cureAllRp":
                lobby.AllCitizenRpCureFail(failType);
                break;
            case "occupation/captureStart":
                lobby.InvasionStartFail(failType);
                break;
            case "character/lvUpByGold":
                lobby.GoldLevelUpFail(failType);
                break;
            case "pvp/getWeeklyRank":
                lobby.GetPvPRankFail(failType);
                break;
            case "user/setIdPw":
                lobby.MappingRegistFail(failType);
                break;
            case "user/findAccount":
                lobby.MappingGetFail(failType);
                break;
            case "user/changeAccount":
                lobby.MappingLoginFail(failType);
                break;
            case "lobby/rewardAdPick":
                lobby.AdRewardPrepareBuffFail(failType);
                break;
            case "lobby/rewardBanish":
                lobby.BanishPointGachaFail(failType);
                break;
            case "user/getNameByChannels":
                lobby.GetUserNameByChannelIdFail(failType);
                break;
            case "autoExplore/start":
                lobby.AutoExploreStartFail(failType);
                break;
            case "autoExplore/check":
                lobby.AutoExploreUpdateFail(failType);
                break;
            case "autoExplore/return":
                lobby.AutoExploreReturnStartFail(failType);
                break;
            case "autoExplore/reExplore":
                lobby.AutoExploreReExploreFail(failType);
                break;
            case "autoExplore/end":
                lobby.AutoExploreReturnEndFail(failType);
                break;
            case "autoExplore/fastReturn":
                lobby.AutoExploreFastReturnEndFail(failType);
                break;
            case "autoExplore/resurrection":
                lobby.AutoExploreRevivalFail(failType);
                break;
            case "autoExplore/giveup":
                lobby.AutoExploreGiveUpFail(failType);
                break;
            case "lobby/rewardChallenge":
                lobby.ChallengeRewardGetFail(failType);
                break;
            case "lobby/rePayment":
                lobby.RemainInAppProductGetFail(failType);
                break;
            case "lobby/rewardTutorial":
                lobby.GetGuideMissionRewardFail(failType);
                break;
            case "lobby/rewardCoupon":
                lobby.CouponInputFail(failType);
                break;
            case "lobby/rewardCoinPick":
                lobby.RewardCoinPickFail(failType);
                break;
            case "lobby/postCounter":
                lobby.PostCntUpdateFail(failType);
                break;
            case "lobby/rewardCollection":
                lobby.GetCollectionRewardFail(failType);
                break;
            case "lobby/rewardCharacter":
                lobby.GetCharacterRewardFail(failType);
                break;
            case "lobby/rewardSetCharacter":
                lobby.GetSetCharacterRewardFail(failType);
                break;
            default:
                // The text key is built from the code, so failType 12 looks up
                // "WEB_SERVER_ERROR_12" in LanguageManager.
                OpenOkPanel(LanguageManager.GetInst().GetText("WEB_SERVER_ERROR_" + failType));
                break;
        }
    }

    // "characters" as in the login answer: every character, inside, waiting outside and back from exploring.
    private static void ParseCharacters(JsonObjectCollection data)
    {
        PlayerManager player = PlayerManager.GetInst();
        // Passes the array with PlayerManager's three character lists and RoomManager's floor list
        // to CharacterManager's parser in one call.
        CharacterManager.GetInst().ParseCharacterData((JsonArrayCollection)data["characters"], player.m_lCharacterList, player.m_lExploreWaitList, player.m_lWaitCharacterList, RoomManager.GetInst().m_lRoomFloorData);
    }

    // "items" as in the login answer: the inventory, and by characterSrl what each character carries.
    private static void ParseItems(JsonObjectCollection data)
    {
        // The inventory is parsed from the array first; then each owned character's carried items
        // are cleared and rebuilt from the same rows.
        JsonArrayCollection items = (JsonArrayCollection)data["items"];
        InventoryManager.GetInst().ParseItemData(items);
        List<CharacterManager.CharacterOwn> characters = PlayerManager.GetInst().m_lCharacterList;
        for (int i = 0; i < characters.Count; i++)
        {
            // Clearing before rebuilding keeps an item that no longer belongs to a character in
            // this answer from staying in its list.
            characters[i].m_lHaveItem.Clear();
        }
        for (int i = 0; i < items.Count; i++)
        {
            JsonObjectCollection item = (JsonObjectCollection)items[i];
            // A row lands on a character only when GetCharacter finds its "characterSrl". For
            // example, {characterSrl 15, itemId 3, cnt 2} adds 2 of item 3 to character 15, while
            // a row without the field looks up 0.
            CharacterManager.CharacterOwn character = PlayerManager.GetInst().GetCharacter(item.GetInt("characterSrl", 0));
            if (character != null)
            {
                character.AddHaveItem(item.GetInt("itemId", 0), item.GetInt("cnt", 0));
            }
        }
    }

    // A reward answer: the rewards the result panel shows, and the characters and items they brought when it
    // carries them.
    private static void ParseRewards(JsonObjectCollection data)
    {
        // "rewards" is read in every case, while "characters" and "items" are parsed only when the
        // answer carries them.
        RewardManager.GetInst().ParseGetRewardData((JsonArrayCollection)data["rewards"]);
        if (data["characters"] != null)
        {
            ParseCharacters(data);
        }
        if (data["items"] != null)
        {
            ParseItems(data);
        }
    }

    // Goods the answer carries replace the player's (named as PlayerManager's members without the prefix).
    private void ParseGoods(JsonObjectCollection data)
    {
        // Only the fields present replace PlayerManager's values; an answer with just "gold": 500
        // sets gold to 500 and leaves ruby, fuel and banish points as they were.
        if (data["gold"] != null)
        {
            PlayerManager.GetInst().SetGold(ToInt(data["gold"].GetValue()));
        }
        if (data["ruby"] != null)
        {
            PlayerManager.GetInst().SetRuby(ToInt(data["ruby"].GetValue()));
        }
        if (data["fuel"] != null)
        {
            PlayerManager.GetInst().SetFuel(ToInt(data["fuel"].GetValue()));
        }
        if (data["banishPoint"] != null)
        {
            PlayerManager.GetInst().SetBanishPoint(ToInt(data["banishPoint"].GetValue()));
        }
    }

    private static int ToInt(object value)
    {
        // Parses the value's text, so "12" gives 12, text such as "12.5" throws FormatException,
        // and a null value throws before parsing.
        return int.Parse(value.ToString());
    }

    private static bool ToBool(object value)
    {
        // bool.Parse accepts "true" or "false" in any letter case and throws on other text such as
        // "1".
        return bool.Parse(value.ToString());
    }

    private void OpenOkPanel(string text)
    {
        // With no SceneController the message is dropped; otherwise the first of the login, lobby
        // and play controllers found opens it in Normal state, whose OK only closes the dialog.
        GameObject sceneController = GameObject.Find("SceneController");
        if (sceneController == null)
        {
            return;
        }
        if (sceneController.GetComponent<LoginScene_Controller>() != null)
        {
            sceneController.GetComponent<LoginScene_Controller>().OpenOkPanel(text, UI_Ok.State.Normal);
        }
        else if (sceneController.GetComponent<LobbyScene_Controller>() != null)
        {
            sceneController.GetComponent<LobbyScene_Controller>().OpenOkPanel(text, UI_Ok.State.Normal);
        }
        else if (sceneController.GetComponent<PlayScene_Controller>() != null)
        {
            sceneController.GetComponent<PlayScene_Controller>().OpenOkPanel(text, UI_Ok.State.Normal);
        }
    }

    // The scene controller's loading panel, while a request with isLoading runs.
    private void OpenLoadingPanel()
    {
        GameObject sceneController = GameObject.Find("SceneController");
        if (sceneController != null)
        {
            // SendMessage reaches any component on the SceneController with an OpenLoadingPanel
            // method taking the text, whichever scene controller that is.
            sceneController.SendMessage("OpenLoadingPanel", LanguageManager.GetInst().GetText("LOADING"));
        }
    }

    private void CloseLoadingPanel()
    {
        GameObject sceneController = GameObject.Find("SceneController");
        if (sceneController != null)
        {
            // Closing takes the same message route and is skipped when no SceneController exists.
            sceneController.SendMessage("CloseLoadingPanel");
        }
    }
}
