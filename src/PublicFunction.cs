/*
 * Static helpers that read the game's manager singletons to build reward UI output: the themes
 * where an item can be obtained, the atlas and sprite for a reward icon, a localized reward
 * description, and a character thumbnail sprite name. FindAppearMap reads the MapManager,
 * StageManager and MonsterManager tables. IconSetting relies on GetIconName, and GetItemDesc calls
 * GetRewardName once per reward. No state is kept between calls.
 */
using UnityEngine;
using System.Collections.Generic;

public static class PublicFunction
{
	//아이템 해금된 맵 찾기
	public static List<int> FindAppearMap(int _itemId)
	{
		// Returns theme ids, not map ids: mapList gathers matching map ids first and is reduced to
		// themes at the end. itemList, despite its name, holds ids of monsters whose drop sets
		// contain the item.
		List<int> themaList = new List<int>();
		List<int> mapList = new List<int>();
		List<int> itemList = new List<int>();

		// Holds the current map's own id, which is the value added to mapList.
		int bossId = 0;

		//맵 루프
		MapManager.MapData mapData;

		StageManager.StageData StageData;
		
		//아이템을 드랍하는 몬스터 리스트
		MonsterManager.MonsterData monsterList;
		// First pass: every monster whose drop table lists _itemId in column 0 of any row is
		// recorded once. The other columns are not checked, so any row naming the item counts.
		for (int i = 0; i < MonsterManager.GetInst().m_lMonsterDataList.Count; i++)
		{
			monsterList = MonsterManager.GetInst().m_lMonsterDataList[i];
			for (int k = 0; k < monsterList.li_MonsterDrop.Count; k++)
			{
				for (int a = 0; a < monsterList.li_MonsterDrop[k].m_aMonsterItemSetRate.GetLength(0); a++)
				{
					if (_itemId == monsterList.li_MonsterDrop[k].m_aMonsterItemSetRate[a, 0])
					{
						if (!itemList.Contains(monsterList.m_iId))
						{
							itemList.Add(monsterList.m_iId);
						}
					}
				}
			}
		}
		

		for (int i = 0; i < MapManager.GetInst().m_lMapDataList.Count; i++)
		{
			mapData = MapManager.GetInst().m_lMapDataList[i];
			bossId = mapData.m_iId;
			// The map with id 100 is left out of the search.
			if (bossId == 100)
			{
				continue;
			}

			//스테이지 루프
			for (int k = 0; k < mapData.m_aStageData.Length; k++)
			{
				// A stage matches through its box rewards, its own monster drop set, or any
				// monster set that spawns a monster found in the first pass.
				StageData = StageManager.GetInst().GetStageById(mapData.m_aStageData[k]);

				//스테이지별 상자 보상
				for (int a = 0; a < StageData.m_aBoxItemSetRate.GetLength(0); a++)
				{
					if (_itemId == StageData.m_aBoxItemSetRate[a, 0])
					{
						if (!mapList.Contains(bossId))
						{
							mapList.Add(bossId);
						}
					}
				}

				//스테이지별 가진 몬스터 보상
				for (int a = 0; a < StageData.m_aMonsterItemSetRate.GetLength(0); a++)
				{
					if (_itemId == StageData.m_aMonsterItemSetRate[a, 0])
					{
						if (!mapList.Contains(bossId))
						{
							mapList.Add(bossId);
						}
					}
				}

				//스테이지별 몬스터
				MonsterManager.MonsterSetData setList = null;
				// Column 0 of m_aMonsterSetRate is passed as a monster set id, and column 0 of
				// each set row is compared against the monster ids from the first pass.
				for (int l = 0; l < StageData.m_aMonsterSetRate.GetLength(0); l++)
				{
					setList = MonsterManager.GetInst().GetMonsterSetData(StageData.m_aMonsterSetRate[l, 0]);
					for (int a = 0; a < setList.m_aSet.GetLength(0); a++)
					{
						if (itemList.Contains(setList.m_aSet[a, 0]))
						{
							if (!mapList.Contains(bossId))
							{
								mapList.Add(bossId);
							}
						}
					}
				}
			}

			//보스
			if (mapData.m_iBossRate != 0)
			{
				//체이서 보상
				for (int a = 0; a < mapData.m_aFirstClearItemSetRate.GetLength(0); a++)
				{
					// Clear rewards and the boss's drops are only checked when m_iBossRate is
					// nonzero.
					if (_itemId == mapData.m_aFirstClearItemSetRate[a, 0])
					{
						if (!mapList.Contains(bossId))
						{
							mapList.Add(bossId);
						}
					}
				}

				//리턴 보상
				for (int a = 0; a < mapData.m_aSecondClearItemSetRate.GetLength(0); a++)
				{
					if (_itemId == mapData.m_aSecondClearItemSetRate[a, 0])
					{
						if (!mapList.Contains(bossId))
						{
							mapList.Add(bossId);
						}
					}
				}

				//보스몬스터가 보유한 아이템
				if (itemList.Contains(mapData.m_iBossId))
				{
					// m_iBossId is matched against the monsters found in the first pass.
					if (!mapList.Contains(bossId))
					{
						mapList.Add(bossId);
					}
				}
			}
		}

		//리스트 루프
		int thema;
		// Converts map ids to theme ids, keeping first-seen order without duplicates: maps 3 and 4
		// in theme 1 plus map 7 in theme 2 give [1, 2]. An empty result means no drop table, stage
		// or clear reward lists the item.
		for (int i = 0; i < mapList.Count; i++)
		{
			thema = MapManager.GetInst().GetMapData(mapList[i]).m_iThemaId;
			if (!themaList.Contains(thema))
			{
				themaList.Add(MapManager.GetInst().GetMapData(mapList[i]).m_iThemaId);
			}
		}
		return themaList;
	}

	//InvenInfoPanel, LobbyScene_LevelUpPanel 코드의 중복 해소.
	public static void IconSetting(int _type, int _refId, int _ref, UISprite _bg, UISprite _icon, UILabel _lb, UIAtlas _itemAtlas, UIAtlas _invenAtlas, UIAtlas _lobbyAtlas)
	{
		// The label always shows _ref as given. Background and atlas start at lobby defaults, and
		// only Item rewards change them.
		_lb.text = _ref.ToString();

		_bg.spriteName = "lobby_content_profilebox";
		_icon.atlas = _lobbyAtlas;

		switch ((RewardManager.Type)_type)
		{

			case RewardManager.Type.Item:


				ItemManager.ItemData itemData = (ItemManager.GetInst().GetItemData(_refId));
				// Grades other than 1 to 3 keep the default background set above.
				switch (itemData.m_iGrade)
				{
					case 1: _bg.spriteName = "lobby_content_profilebox"; break;
					case 2: _bg.spriteName = "lobby_content_profilebox_rare"; break;
					case 3: _bg.spriteName = "lobby_content_profilebox_uniq"; break;
					default: break;

				}
				//아이템 타입 1이면 교체장치
				if (itemData.m_iType == 1)
				{
					//교체장치
					_icon.atlas = _itemAtlas;
				}
				else
				{
					_icon.atlas = _invenAtlas;
				}

				_icon.spriteName = GetIconName(_type, _refId);
				break;


			default:
				_icon.spriteName = GetIconName(_type, _refId);
				break;
		}
		// Runs after both the atlas and the sprite name are assigned, so the icon is sized to the
		// final sprite.
		_icon.MakePixelPerfect();
	}

	public static string GetIconName(int _type, int _refId)
	{
		// Returns string.Empty for any type without a case, and for PrepareBuff or Item inputs
		// that match no branch below.
		RewardManager.Type rewardType = (RewardManager.Type)_type;

		switch (rewardType)
		{

			case RewardManager.Type.Gold:
				return "lobby_icon_gold";


			case RewardManager.Type.Ruby:
				return "lobby_icon_ruby";


			case RewardManager.Type.PrepareBuff:
				// Only refIds 1 to 4 have a sprite. Others break out and end with an empty string.
				if (_refId == 1)
				{
					//오념
					return "lobby_start_item_radioactivity";
				}
				else if (_refId == 2)
				{
					//집중
					return "lobby_start_item_concentration";
				}
				else if (_refId == 3)
				{
					//염력
					return "lobby_start_item_psychokinesis";
				}
				else if (_refId == 4)
				{
					//마스터키
					return "lobby_start_item_masterkey";
				}
				break;



			case RewardManager.Type.Package:
				return "lobby_icon_packagebox";


			case RewardManager.Type.Gacha:
				return "lobby_icon_randombox";


			case RewardManager.Type.CitizenGacha:
				return "lobby_icon_list_cha";


			case RewardManager.Type.Item:

				ItemManager.ItemData itemData = (ItemManager.GetInst().GetItemData(_refId));

				// The prefix follows the item type and is joined to m_strResName, so type 3 with
				// res name "a" gives "inven_mask_a". Types other than 1 to 4 end with an empty
				// string.
				if (itemData.m_iType == 1)
				{
					//교체장치
					return "item_" + itemData.m_strResName;
				}
				else if (itemData.m_iType == 2)
				{
					//슈트
					return "inven_" + itemData.m_strResName;
				}
				else if (itemData.m_iType == 3)
				{
					//마스크
					return "inven_mask_" + itemData.m_strResName;
				}
				else if (itemData.m_iType == 4)
				{
					//봇
					return "inven_pet_" + itemData.m_strResName;
				}
				break;


			case RewardManager.Type.MutationGacha:
				return "lobby_icon_list_mu";


			case RewardManager.Type.NamedCitizenGacha:
				return "lobby_icon_list_cha";


			case RewardManager.Type.Entity:
				// Only refId 3 gets the shield icon; every other Entity refId gets the skip icon.
				if (_refId == 3)
				{
					return "lobby_icon_shield";
				}
				else
				{
					return "lobby_icon_skip";
				}


			case RewardManager.Type.Fuel:
				return "lobby_icon_fuel";
		}

		return string.Empty;
	}

	public static string GetItemDesc(int _type, int _refId, int _ref)
	{
		// Type 4 is expanded into its package components, one name per line. Each component's
		// m_strRef must parse as an int, or int.Parse throws FormatException.
		if (_type == 4)
		{
			System.Text.StringBuilder rStr = new System.Text.StringBuilder();

			List<RewardManager.RewardData> lPackageData = RewardManager.GetInst().GetRewardPackgeComponent(_refId);
			for (int i = 0; i < lPackageData.Count; i++)
			{
				if (i != 0)
                {
					rStr.AppendLine();
				}
				
				rStr.Append(GetRewardName(lPackageData[i].m_eType, lPackageData[i].m_iRefId, int.Parse(lPackageData[i].m_strRef)));
			}
			return rStr.ToString();
		}
		// Every other type, including values outside the enum, goes straight to GetRewardName.
		return GetRewardName((RewardManager.Type)_type, _refId, _ref);
	}

	static string GetRewardName(RewardManager.Type _type, int _refID, int _ref)
	{
		// Types whose case only breaks return "NONE", and values with no case return "???".
		// Counted rewards read as a text plus " x " plus the amount, so Gold with _ref 500 becomes
		// the NORMAL_GOODS text followed by " x 500".
		string desc = "NONE";
		switch (_type)
		{
			case RewardManager.Type.Gold:
				desc = LanguageManager.GetInst().GetText("NORMAL_GOODS") + " x " + _ref;
				break;
			case RewardManager.Type.Ruby:
				desc = LanguageManager.GetInst().GetText("SPECIAL_GOODS") + " x " + _ref;
				break;
			case RewardManager.Type.PrepareBuff:
                break;
			case RewardManager.Type.Package:
                break;
			case RewardManager.Type.Gacha:
				desc = LanguageManager.GetInst().GetText("REWARD_GACHA_NAME_" + _refID);
				break;
			case RewardManager.Type.Character:
                break;
			case RewardManager.Type.Item:
				ItemManager.ItemData rItemData = ItemManager.GetInst().GetItemData(_refID);
				string name = LanguageManager.GetInst().GetText("ITEM_" + rItemData.m_iId);
				// 봇은 이름 뒤에 붙이기
				if (rItemData.m_iType == 4)
				{
					name = name + " " + LanguageManager.GetInst().GetText("BOT");
				}
				desc = name + " x " + _ref;
				break;
			case RewardManager.Type.MutationGacha:
				break;
			case RewardManager.Type.CitizenGacha:
				break;
			case RewardManager.Type.NamedCitizenGacha:
				break;
			case RewardManager.Type.Entity:
				break;
			case RewardManager.Type.Fuel:
				desc = LanguageManager.GetInst().GetText("FUEL") + " x " + _ref;
				break;
			default:
				desc = "???";
				break;
		}

		return desc;
	}

	/// <summary>
	/// characterResName 말고 스킨, 성별, 돌연변이 여부로 리소스 이름 반환하는 함수
	/// </summary>
	/// <param name="_skin"></param> 캐릭터 스킨
	/// <param name="_sex"></param> 캐릭터 성별
	/// <param name="_mutant"></param> 돌연변이 여부 1이면 돌연변이 리소스
	/// <returns></returns>
	public static string GetCharacterSkinName(int _skin, int _sex, int _mutant = 2)
	{
		// Builds "thumbnail" + mutant + nation + gender, where each part may be empty. Skin 1, sex
		// 1 and the default _mutant give "thumbnail_caucasian"; skin 4 with sex 2 gives
		// "thumbnail_mu_asian_w". An unknown skin adds no nation part.
		string nation = string.Empty;
		switch (_skin)
		{
			case 1:
				nation = "_caucasian";
				break;
			case 2:
				nation = "_asian";
				break;
			case 3:
				nation = "_african";
				break;

			case 4:
				// 돌연변이 경우 스킨은 아시안이다
				nation = "_asian";
				break;

			default:
				break;
		}

		string gender = string.Empty;
		// Only sex 2 adds a suffix; any other value adds none.
		if (_sex == 2)
		{
			gender = "_w";
		}

		string mutant = string.Empty;
		// Skin 4 forces the mutant part even when _mutant is left at its default of 2.
		if (_mutant == 1 || _skin == 4) //돌연변이면
        {
			mutant = "_mu";
        }

		string appearanceName = string.Format("thumbnail{0}{1}{2}", mutant, nation, gender);

		return appearanceName;
	}
}
