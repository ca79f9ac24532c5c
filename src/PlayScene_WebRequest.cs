using UnityEngine;
using System.Collections.Generic;
using ChemiJson;

public class PlayScene_WebRequest : MonoBehaviour
{
	public PlayScene_Controller m_pPlayScene;


	public void ExploreExit()
	{
		if(m_pPlayScene.m_pChar.m_pCharacterOwn.m_iHp != 0)
        {
			AnalyticsManager.GetInst().FirstExploreArriveEnd();
        }
		else
        {
			AnalyticsManager.GetInst().FirstExploreDeadEnd();
			AnalyticsManager.GetInst().CharacterDead(MapManager.GetInst().GetNowSelectMap().m_iId,
										m_pPlayScene.GetNowStageNum());
		}

		AnalyticsManager.GetInst().ExploreTimeCheck((int)m_pPlayScene.m_fGameTimer);
		AnalyticsManager.GetInst().ExploreEndGetGold(m_pPlayScene.m_iGetGold);

		Dictionary<string, object> rDict = new Dictionary<string, object>();

		rDict.Add("characterSrl", m_pPlayScene.m_pChar.m_pCharacterOwn.m_iId);
		rDict.Add("hp", m_pPlayScene.m_pChar.m_pCharacterOwn.m_iHp);
		rDict.Add("rp", (int)m_pPlayScene.m_pChar.GetRp());
		rDict.Add("exp", m_pPlayScene.m_iGetExp);
		rDict.Add("isWatchableAd", m_pPlayScene.m_isGetAdBox);
		

		PlayScene_Controller.Stage rStage;

		int iStageClearCnt = 0;
		
		foreach (KeyValuePair<int, PlayScene_Controller.Stage> rData in m_pPlayScene.GetStageMap())
		{
			rStage = rData.Value;
			
			if(rStage.m_isClear)
            {
				iStageClearCnt++;
            }
		}
		
		if(PlayerManager.GetInst().m_isChallengeExplore
			&& m_pPlayScene.m_pChar.GetUnitState() != UnitBase.UnitState.Dead
			&& iStageClearCnt == m_pPlayScene.GetStageMap().Count)
        {
			rDict.Add("challengeTime", (int)m_pPlayScene.m_fGameTimer);
		}
		
		if (m_pPlayScene.m_iGetRuby != 0)
		{
			rDict.Add("pickupRuby", m_pPlayScene.m_iGetRuby);
		}

		if (m_pPlayScene.m_iGetGold != 0)
		{
			int iGetGold = BonusEventManager.Instance.CalcEventApplyValue(BonusEventType.EXPLORE_GOLD, m_pPlayScene.m_iGetGold);
			rDict.Add("pickupGold", iGetGold);
		}
		
		if (MapManager.GetInst().GetNowSelectMap().m_isClear == false)
		{
			rDict.Add("isClear", m_pPlayScene.GetClear());
		}

		if(m_pPlayScene.m_pChar.m_pCharacterOwn.m_iHp != 0)
		{
			// 캐릭터 정보
			List<object> InCharacterList = new List<object>();

			int cnt;
			for (cnt = 0; cnt < m_pPlayScene.m_lGetCharacterList.Count; cnt++)
			{
				Dictionary<string, object> rCharacterDict = new Dictionary<string, object>();

				CharacterManager.TempCharacterOwn rTempCharacter
					= m_pPlayScene.m_lGetCharacterList[cnt].m_pTempCharacterOwn;
				
				rCharacterDict.Add("name", rTempCharacter.m_pData.m_strName);
				rCharacterDict.Add("grade", rTempCharacter.m_pData.m_iGrade);
				rCharacterDict.Add("rareType", rTempCharacter.m_pData.m_iRareType);

				rCharacterDict.Add("sexType", rTempCharacter.m_pData.m_iSexType);
				rCharacterDict.Add("skinColorId", rTempCharacter.m_pData.m_iSkinColorId);
				rCharacterDict.Add("hairId", rTempCharacter.m_pData.m_iHairId);
				rCharacterDict.Add("faceId", rTempCharacter.m_pData.m_iFaceId);

				rCharacterDict.Add("jobId", rTempCharacter.m_pData.m_iJobId);
				rCharacterDict.Add("pollutionLevel", rTempCharacter.m_pData.m_iStartPollutionLevel);
				
				for (int i = 0; i < rTempCharacter.m_lEquipItem.Count; i++)
				{
					if(ItemManager.GetInst().GetItemData(rTempCharacter.m_lEquipItem[i].m_iId).m_iType == 2)
                    {
						rCharacterDict.Add("itemSuitId", rTempCharacter.m_lEquipItem[i].m_iId);
					}

					if(ItemManager.GetInst().GetItemData(rTempCharacter.m_lEquipItem[i].m_iId).m_iType == 3)
					{
						rCharacterDict.Add("itemMaskId", rTempCharacter.m_lEquipItem[i].m_iId);
					}
				}
				
				InCharacterList.Add(rCharacterDict);
			}

			if (InCharacterList.Count != 0)
			{
				rDict.Add("pickupCharacters", InCharacterList);
			}
			
			// 아이템 정보
			List<object> InItemList = new List<object>();

			if (m_pPlayScene.m_dGetItemList.Count != 0)
			{
				foreach (KeyValuePair<int, int> rData in m_pPlayScene.m_dGetItemList)
				{
					Dictionary<string, object> rItemDict = new Dictionary<string, object>();

					rItemDict.Add("itemId", rData.Key);
					rItemDict.Add("cnt", rData.Value);

					InItemList.Add(rItemDict);
				}
			}

			if (InItemList.Count != 0)
			{
				rDict.Add("pickupItems", InItemList);
			}
			
			if(m_pPlayScene.m_lKillMonsterList.Count != 0)
            {
				rDict.Add("killMonsterIds", m_pPlayScene.m_lKillMonsterList);
			}
		}

		WebServer.Instance.StartWebRequest("explore/exit", rDict, true, WebServer.RequestData.Type.Play);
    }

	public void ExploreExitComplete(bool isDropout)
	{
		SoundManager.Instance.Stop("uw_snd_heartbeat");

		if (isDropout)
        {
			m_pPlayScene.OpenOkPanel(LanguageManager.GetInst().GetText("EXPLORE_EXIT_ERROR_9"), UI_Ok.State.GameExit);
        }
		else if (PlayerManager.GetInst().m_isAllClear)
		{
			AutoFade.LoadLevel("EndingScene");
		}
		else
		{
			AutoFade.LoadLevel("LobbyScene");
		}
	}

	public void ExploreExitFail(int failType)
	{
		string text = LanguageManager.GetInst().GetText("EXPLORE_EXIT_ERROR_" + failType);
		m_pPlayScene.OpenOkPanel(text, UI_Ok.State.Normal);
	}

	public void ExploreResurrection(bool isDiscount)
	{
		AnalyticsManager.GetInst().CharacterRevival(MapManager.GetInst().GetNowSelectMap().m_iId, m_pPlayScene.GetNowStageNum());

		Dictionary<string, object> rDict = new Dictionary<string, object>();

		rDict.Add("characterSrl", m_pPlayScene.m_pChar.m_pCharacterOwn.m_iId);
		rDict.Add("stageId", m_pPlayScene.GetNowStage().m_iId);
		rDict.Add("isDiscount", isDiscount);

		WebServer.Instance.StartWebRequest("explore/resurrection", rDict, true, WebServer.RequestData.Type.Play);
	}

	public void ExploreResurrectionComplete()
	{
		m_pPlayScene.m_pResultPanel.SetActive(false);
		m_pPlayScene.m_pChar.StartRevival(m_pPlayScene.m_pChar.GetMaxHp(), m_pPlayScene.m_pChar.GetMaxRp());
	}

	public void ExploreResurrectionFail(int failType)
	{
	}
	
	public void MarketBuy(int marketId)
	{
		AnalyticsManager.GetInst().MarketBuy(marketId);

		Dictionary<string, object> rDict = new Dictionary<string, object>();

		rDict.Add("id", marketId);

		WebServer.Instance.StartWebRequest("lobby/buyMarketSale", rDict, true, WebServer.RequestData.Type.Play);
	}

	public void MarketBuy(int marketId, string verify)
	{
		Dictionary<string, object> rDict = new Dictionary<string, object>();

		rDict.Add("id", marketId);
		rDict.Add("inAppPaidObj", verify);

		int platformType = 0;

#if UNITY_IOS
		platformType = 1;
#elif UNITY_ANDROID
		platformType = 2;
#endif

		rDict.Add("platformType", platformType);

		WebServer.Instance.StartWebRequest("lobby/buyMarketSale", rDict, true, WebServer.RequestData.Type.Play);
	}

	public void MarketBuyComplete(int marketId, bool isInApp)
	{
		MarketManager.MarketSaleData rMarketData = MarketManager.GetInst().GetMarketSaleData(marketId);

		if (isInApp)
		{
			InAppManager.Instance.ConfirmPendingPurchase(rMarketData.m_strInAppName);
		}

		m_pPlayScene.CloseMarketPanel();

		LobbyScene_RewardResultPanel.BoxType eRewardBoxType;

		if ((RewardManager.Type)rMarketData.m_iRewardType == RewardManager.Type.Package)
		{
			if (rMarketData.m_iRewardRefId == 1)
			{
				eRewardBoxType = LobbyScene_RewardResultPanel.BoxType.Starter1;
			}
			else
			{
				eRewardBoxType = LobbyScene_RewardResultPanel.BoxType.Starter2;
			}
		}
		else if ((RewardManager.Type)rMarketData.m_iRewardType == RewardManager.Type.Gacha)
		{
			if (rMarketData.m_iGrade == 1)
			{
				eRewardBoxType = LobbyScene_RewardResultPanel.BoxType.Normal;
			}
			else if (rMarketData.m_iGrade == 2)
			{
				eRewardBoxType = LobbyScene_RewardResultPanel.BoxType.Rare;
			}
			else
			{
				eRewardBoxType = LobbyScene_RewardResultPanel.BoxType.Uniq;
			}
		}
		else if ((RewardManager.Type)rMarketData.m_iRewardType == RewardManager.Type.Gold)
		{
			eRewardBoxType = LobbyScene_RewardResultPanel.BoxType.Gold;
		}
		else if ((RewardManager.Type)rMarketData.m_iRewardType == RewardManager.Type.Ruby)
		{
			eRewardBoxType = LobbyScene_RewardResultPanel.BoxType.Ruby;
		}
		else
		{
			eRewardBoxType = LobbyScene_RewardResultPanel.BoxType.Default;
		}

		m_pPlayScene.m_pResultPanel.transform.Find("NowGoods/GoldLabel").GetComponent<UILabel>().text = PlayerManager.GetInst().GetGold().ToString();
		m_pPlayScene.m_pResultPanel.transform.Find("NowGoods/RubyLabel").GetComponent<UILabel>().text = PlayerManager.GetInst().GetRuby().ToString();

		m_pPlayScene.OpenRewardResultPanel(LobbyScene_RewardResultPanel.PanelState.PlayMarket, eRewardBoxType);
	}

	public void MarketBuyFail(int failType, Dictionary<string, object> request)
	{
		string text = LanguageManager.GetInst().GetText("MARKET_BUY_ERROR_" + failType);
		m_pPlayScene.OpenOkPanel(text, UI_Ok.State.Normal);

		if(failType == 2)
        {
			MarketManager.MarketSaleData rMarketData = MarketManager.GetInst().GetMarketSaleData(int.Parse(request["id"].ToString()));
			InAppManager.Instance.ConfirmPendingPurchase(rMarketData.m_strInAppName);
		}
	}
	
	public void ClearTutorial(bool isSkip)
	{
		Dictionary<string, object> rDict = new Dictionary<string, object>();
		rDict.Add("tutorialProcType", isSkip ? 1 : 2);

		WebServer.Instance.StartWebRequest("user/updateTutorialProcType", rDict, true, WebServer.RequestData.Type.Play);
	}

	public void ClearTutorialComplete()
    {
		TutorialManager.Instance.SkipTutorial();
    }

	public void ClearTutorialFail(int failType)
    {

    }

	public void InGameBuffCube()
	{
		PlayScene_Controller rContoller = GameObject.Find("SceneController").GetComponent<PlayScene_Controller>();

		if (PlayerManager.GetInst().GetRuby() < int.Parse(GlobalManager.GetInst().GetConstValue("INGAME_BUFF_MACHINE_RUBY")))
		{
			rContoller.OpenOkPanel(LanguageManager.GetInst().GetText("LACK_RUBY"), UI_Ok.State.IngameBuffCube);
			return;
		}
		
		Dictionary<string, object> rDict = new Dictionary<string, object>();

		rDict.Add("srl", m_pPlayScene.m_pChar.m_pCharacterOwn.m_iId);

		WebServer.Instance.StartWebRequest("character/cureHpRp", rDict, true, WebServer.RequestData.Type.Play);
	}

	public void InGameBuffCubeComplete()
	{
		PlayScene_Controller rContoller = GameObject.Find("SceneController").GetComponent<PlayScene_Controller>();

		Time.timeScale = 1;
		rContoller.m_pChar.SetNowSpeed(rContoller.m_pChar.GetMoveSpeed());

		rContoller.m_pChar.GetBuffPack(rContoller.m_pChar.GetNowAdBox().m_iAdBuffPackId);

		rContoller.m_pChar.GetNowAdBox().CloseBox();
		rContoller.m_pChar.SetNowAdBox(null);
	}

	public void InGameBuffCubeFail(int failType)
	{
		string text = LanguageManager.GetInst().GetText("INGAMEBUFF_CUBE_FAIL_" + failType);
		m_pPlayScene.OpenOkPanel(text, UI_Ok.State.Normal);
	}
}
