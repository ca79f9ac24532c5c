/*
 * Drives one row of the collection event list. Awake finds the child widgets and creates four
 * required-item slots under the grid. Refresh must run before either click handler, because both
 * read the data field it sets. Refresh shows one slot per required item, then RewardSetting picks
 * the reward icon and background, and SetDescLabel writes the reward text through GetRewardName.
 * OnClick_Recive checks the claim cap and, through isHaveAllItem, that every shown slot reports
 * the item is held, then sends the reward request for the event's srl; OnClick_FindGet opens the
 * explain panel for the same event.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollectionEventContent : MonoBehaviour
{
	private LobbyScene_Controller lobbyScene;

	private UISprite sp_itemBG;
	private UISprite sp_itemIcon;
	private UILabel lb_itemCount;
	private UILabel lb_itemDesc;
	private UILabel lb_ReciveBtn;
	private UIGrid gr_NeedItem;

	[SerializeField]
	private GameObject go_ItemContent;

	/// <summary>
	/// Slot pool filled once in Awake and reused by every Refresh; its size caps how many required
	/// items a row can show.
	/// </summary>
	private List<LobbyScene_UnlockFloorItemContent> li_Content = new List<LobbyScene_UnlockFloorItemContent>();

	[SerializeField]
	private UIAtlas m_pLobbyAtlas;
	[SerializeField]
	private UIAtlas m_pInvenAtlas;
	[SerializeField]
	private UIAtlas m_pItemAtlas;

	[HideInInspector]
	public CollectionEventManager.EventItem data;

	void Awake()
	{
		sp_itemBG = transform.Find("ItemImg").GetComponent<UISprite>();
		sp_itemIcon = transform.Find("ItemImg/Img").GetComponent<UISprite>();
		lb_itemCount = transform.Find("ItemImg/Count").GetComponent<UILabel>();
		lb_itemDesc = transform.Find("ItemDesc").GetComponent<UILabel>();
		lb_ReciveBtn = transform.Find("ResiveButton/Label").GetComponent<UILabel>();
		gr_NeedItem = transform.Find("Grid").GetComponent<UIGrid>();

		// The scene controller is found by object name, so a row only works in a scene that has an
		// object named SceneController.
		lobbyScene = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();

		LobbyScene_UnlockFloorItemContent tContent;
		// Four slots are made up front, and Refresh hides the surplus instead of creating or
		// destroying slots, so a fifth or later required item gets no slot.
		for (int i = 0; i < 4; i++)
		{
			tContent = Object.Instantiate(go_ItemContent, gr_NeedItem.transform).GetComponent<LobbyScene_UnlockFloorItemContent>();
			
			li_Content.Add(tContent);
		}
	}

	public void Refresh(CollectionEventManager.EventItem _data)
	{
		data = _data;

		// Example: with two required items, slots 0 and 1 are shown and filled while slots 2 and 3
		// are hidden, which also keeps them out of isHaveAllItem.
		for (int i = 0; i < li_Content.Count; i++)
		{
			if (i < data.li_NeedItem.Count)
			{
				li_Content[i].gameObject.SetActive(true);
				li_Content[i].Init(data.li_NeedItem[i].id, data.li_NeedItem[i].count, null);
			}
			else
			{
				li_Content[i].gameObject.SetActive(false);
			}
		}

		gr_NeedItem.Reposition();

		RewardSetting();

		SetDescLabel();

		
		// A maxCount of 0 means no claim limit, so only the caption is shown; otherwise
		// currentCount 1 and maxCount 3 give the caption, a line break and 1 / 3.
		if (data.maxCount == 0)
		{
			lb_ReciveBtn.text = LanguageManager.GetInst().GetText("GET");
		}
		else
		{
			lb_ReciveBtn.text = string.Format("{0}\n{1} / {2}",
			    LanguageManager.GetInst().GetText("GET"),
			    data.currentCount,
			    data.maxCount);		
		}
	}

	public void OnClick_Recive()
	{
		// Blocks a capped event once the counter reaches the cap, for example 3 of 3; a maxCount
		// of 0 never blocks here.
		if (data.currentCount >= data.maxCount && data.maxCount != 0)
		{
			Debug.LogError("ERROR : Compensation already received ");
			return;
		}
		
		if (!isHaveAllItem()) return;

		// Nothing on this row changes here; the shown counter stays as it is until Refresh runs
		// again with updated data.
		lobbyScene.m_pLobbyWebRequest.GetCollectionReward(data.srl);
	}

	public void OnClick_FindGet()
	{
		lobbyScene.itemExplainPanel.OpenCollectionEventExplain(data);
	}

	private void RewardSetting()
	{
		var rewardType = data.rewardType;
		var refID = data.rewardRefID; 
		var rewardRef = data.rewardRef;

		lb_itemCount.text = rewardRef.ToString();

		// The background is reset first because rows are reused; only the Item case below swaps it
		// for a grade-specific one.
		sp_itemBG.spriteName = "lobby_content_profilebox";

		// The stored int is cast to the enum. A value with no case, and the Entity case, leave the
		// icon atlas and sprite as an earlier Refresh set them.
		switch ((RewardManager.Type)rewardType)
		{
		case RewardManager.Type.Gold:
			sp_itemIcon.atlas = m_pLobbyAtlas;
			sp_itemIcon.spriteName = "lobby_icon_gold";
			break;
		case RewardManager.Type.Ruby:
			sp_itemIcon.atlas = m_pLobbyAtlas;
			sp_itemIcon.spriteName = "lobby_icon_ruby";
			break;
		case RewardManager.Type.PrepareBuff:
			sp_itemIcon.atlas = m_pLobbyAtlas;
			if (refID == 1)
			{
				sp_itemIcon.spriteName = "lobby_start_item_radioactivity";
			}
			else if (refID == 2)
			{
				sp_itemIcon.spriteName = "lobby_start_item_concentration";
			}
			else if (refID == 3)
			{
				sp_itemIcon.spriteName = "lobby_start_item_psychokinesis";
			}
			else if (refID == 4)
			{
				sp_itemIcon.spriteName = "lobby_start_item_masterkey";
			}
			break;
		case RewardManager.Type.Package:
			sp_itemIcon.atlas = m_pLobbyAtlas;
			sp_itemIcon.spriteName = "lobby_icon_packagebox";
			break;
		case RewardManager.Type.Gacha:
			sp_itemIcon.atlas = m_pLobbyAtlas;
			sp_itemIcon.spriteName = "lobby_icon_randombox";
			break;
        case RewardManager.Type.CitizenGacha:
			sp_itemIcon.atlas = m_pLobbyAtlas;
			sp_itemIcon.spriteName = "lobby_icon_list_cha";
			break;
		case RewardManager.Type.Item:
			var item = ItemManager.GetInst().GetItemData(refID);
			// Grades 1 to 3 choose the background; any other grade keeps the default set above.
			switch (item.m_iGrade)
			{
				case 1:
					sp_itemBG.spriteName = "lobby_content_profilebox";
					break;
				case 2:
					sp_itemBG.spriteName = "lobby_content_profilebox_rare";
					break;
				case 3:
					sp_itemBG.spriteName = "lobby_content_profilebox_uniq";
					break;
				default:
					break;
			}
			// Type 1 icons come from the item atlas and types 2 to 4 from the inventory atlas,
			// each with its own sprite prefix; other types get the inventory atlas but keep the
			// old sprite name.
			if (item.m_iType == 1)
			{
				sp_itemIcon.atlas = m_pItemAtlas;
			}
			else
			{
				sp_itemIcon.atlas = m_pInvenAtlas;
			}

			switch (item.m_iType)
			{
				case 1:
					sp_itemIcon.spriteName = "item_" + item.m_strResName;
					break;
				case 2:
					sp_itemIcon.spriteName = "inven_" + item.m_strResName;
					break;
				case 3:
					sp_itemIcon.spriteName = "inven_mask_" + item.m_strResName;
					break;
				case 4:
					sp_itemIcon.spriteName = "inven_pet_" + item.m_strResName;
					break;
				default:
					break;
			}
			break;
        case RewardManager.Type.MutationGacha:
			sp_itemIcon.atlas = m_pLobbyAtlas;
			sp_itemIcon.spriteName = "lobby_icon_list_mu";
			break;
        case RewardManager.Type.NamedCitizenGacha:
			sp_itemIcon.atlas = m_pLobbyAtlas;
			sp_itemIcon.spriteName = "lobby_icon_list_cha";
			break;
		case RewardManager.Type.Entity:
			break;
		case RewardManager.Type.Fuel:
			sp_itemIcon.atlas = m_pLobbyAtlas;
			sp_itemIcon.spriteName = "lobby_icon_fuel";
			break;
		default:
			break;
		}

		sp_itemIcon.MakePixelPerfect();
	}

	private void SetDescLabel()
	{
		var rewardType = data.rewardType;
		var refID = data.rewardRefID; 
		var rewardRef = data.rewardRef;

		// Type 4 is expanded into its component rewards from RewardManager, one per line; every
		// other type becomes a single name from GetRewardName.
		if (rewardType != 4)
		{
			lb_itemDesc.text = GetRewardName((RewardManager.Type)rewardType, refID, rewardRef);
		}
		else
		{
			System.Text.StringBuilder tStr = new System.Text.StringBuilder();

			List<RewardManager.RewardData> tList = RewardManager.GetInst().GetRewardPackgeComponent(refID);
			for (int i = 0; i < tList.Count; i++)
			{
				if(i != 0)
				{
					tStr.AppendLine();
				}
				// m_strRef is text here, and int.Parse throws if it is not an integer, which stops
				// the whole label from being set.
				tStr.Append(GetRewardName(tList[i].m_eType, tList[i].m_iRefId, int.Parse(tList[i].m_strRef)));
			}
			lb_itemDesc.text = tStr.ToString();
		}
	}

	private string GetRewardName(RewardManager.Type _type, int _refID, int _ref)
	{
		// Types that have a case but set no text return NONE, while types with no case at all
		// return ???.
		string returnStr = "NONE";

		switch (_type)
		{
		case RewardManager.Type.Gold:
			returnStr = LanguageManager.GetInst().GetText("NORMAL_GOODS") + " x " + _ref;
			break;
		case RewardManager.Type.Ruby:
			returnStr = LanguageManager.GetInst().GetText("SPECIAL_GOODS") + " x " + _ref;
			break;
		case RewardManager.Type.PrepareBuff:
			break;
		case RewardManager.Type.Package:
			break;
		case RewardManager.Type.Gacha:
			returnStr = LanguageManager.GetInst().GetText("REWARD_GACHA_NAME_" + _refID);
			break;  	
		case RewardManager.Type.Character:
			break;
		case RewardManager.Type.Item:
			ItemManager.ItemData itemData = ItemManager.GetInst().GetItemData(_refID);
			var refName = LanguageManager.GetInst().GetText("ITEM_" + itemData.m_iId);
			if (itemData.m_iType == 4)
			{
				refName += " " + LanguageManager.GetInst().GetText("BOT");
			}

			returnStr = refName + " x " + _ref;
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
			returnStr = LanguageManager.GetInst().GetText("FUEL") + " x " + _ref;
			break;
		default:
			returnStr = "???";
			break;
		}

		return returnStr;
	}

	private bool isHaveAllItem()
	{
		for (int i = 0; i < li_Content.Count; i++)
		{
			// Hidden slots belong to no required item, so they are skipped; with no required items
			// this returns true.
			if (!li_Content[i].gameObject.activeSelf) continue;

			if (!li_Content[i].IsHaveItem())
			{
				return false;
			}
		}
		return true;
	}
}
