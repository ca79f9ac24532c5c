/*
 * Shows one storage-box entry and handles its buttons. Init stores the StorageData and picks the
 * title and message from m_iStorageType. It then resets the row to its plain look and relabels
 * OkBtn by type. Finally it calls RewardSetting or SetPvPStorage to fill the icon and count. OkBtn
 * and DeleteBtn read that stored data later, so Init must run before either of them. Most types
 * claim through StorageReward with the entry id, while type 3 replays a PvP match. DeleteBtn
 * removes the entry from StorageManager, queues its id for deletion and redraws the storage panel.
 */
using UnityEngine;
using ChemiJson;

public class LobbyScene_StorageContent : MonoBehaviour
{
    /// <summary>
    /// Null until Init assigns it. OkBtn, ReplayPvPResult, DeleteBtn and SetPvPStorage all
    /// dereference it.
    /// </summary>
    public StorageManager.StorageData m_pStorageData = null;

    //Sprite 용 atlas
    public UIAtlas m_pLobbyAtlas;
    /// <summary>
    /// RewardSetting uses the lobby atlas for most reward icons. For Item rewards it uses
    /// m_pItemAtlas when the item type is 1 and this thumbnail atlas for any other item type.
    /// </summary>
    public UIAtlas m_pThumbnailAtlas;
    public UIAtlas m_pItemAtlas;

    /// <summary>
    /// Recognized storage types are 1 to 7. For any other number, title and content stay empty, so
    /// the title label reads "[  ]". The OkBtn label also keeps its previous text, and no icon is
    /// chosen.
    /// </summary>
    public void Init(StorageManager.StorageData storageData)
    {
        m_pStorageData = storageData;

        string title = string.Empty;
        string content = string.Empty;

        // Types 1 and 2 show the server memo text as the message without change.
        if (m_pStorageData.m_iStorageType == 1)        // Message
        {
            title = LanguageManager.GetInst().GetText("MESSAGE");
            content = m_pStorageData.m_strMemo;
        }
        else if (m_pStorageData.m_iStorageType == 2)        // Boss Reward
        {
            title = LanguageManager.GetInst().GetText("BOSS_CLEAR_GACHA_BOX");
            content = m_pStorageData.m_strMemo;
        }
        else if (m_pStorageData.m_iStorageType == 3)        // PvP Result
        {
            title = LanguageManager.GetInst().GetText("PVP_RESULT");
            // The "isWin" value is turned into a string and parsed with bool.Parse. Only "true" or
            // "false", in any case, parse; any other text throws FormatException. The sender name
            // is passed as a format argument to the result text.
            if (bool.Parse(m_pStorageData.m_jRef["isWin"].GetValue().ToString()) == true)
            {
                content = LanguageManager.GetInst().GetText("PVP_RESULT_SUCCESS", m_pStorageData.m_strSendUserName);
            }
            else
            {
                content = LanguageManager.GetInst().GetText("PVP_RESULT_FAIL", m_pStorageData.m_strSendUserName);
            }
        }
        else if (m_pStorageData.m_iStorageType == 4)        // DailyReward
        {
            // The "day" value serves twice: as the title's format argument and as the key suffix.
            // For example, day 3 reads "DAILY_REWARD_EXPLAIN_3".
            title = LanguageManager.GetInst().GetText("DAILY_REWARD_TITLE", m_pStorageData.m_jRef["day"].GetValue().ToString());
            content = LanguageManager.GetInst().GetText("DAILY_REWARD_EXPLAIN_" + m_pStorageData.m_jRef["day"].GetValue().ToString());
        }
        else if (m_pStorageData.m_iStorageType == 5)        // InAppBuyProcessFail
        {
            title = LanguageManager.GetInst().GetText("INAPP_FAIL_ITEM_STORAGE");
            // The message is the localized product name, with a key built from marketId, e.g.
            // marketId 12 reads "MARKET_PRODUCT_12".
            content = LanguageManager.GetInst().GetText("MARKET_PRODUCT_" + m_pStorageData.m_jRef["marketId"].GetValue().ToString());
        }
        else if (m_pStorageData.m_iStorageType == 6)    //Coupon
        {
            // Coupon and market entries set no content, so the Message label is cleared to an
            // empty string.
            title = LanguageManager.GetInst().GetText("COUPON_REWARD_STORAGE");
        }
        else if (m_pStorageData.m_iStorageType == 7)    // Market
        {
            title = LanguageManager.GetInst().GetText("MARKET_STORAGE");
        }

        // The title is wrapped in square brackets with a space inside each bracket.
        transform.Find("Title").GetComponent<UILabel>().text = "[ " + title+ " ]";
        transform.Find("Message").GetComponent<UILabel>().text = content;

        // BackGround 
        GetComponent<UISprite>().spriteName = "lobby_content_box_small";
        // ProfileBox 
        transform.Find("ItemImg").GetComponent<UISprite>().spriteName = "lobby_content_profilebox";
        // Image
        transform.Find("ItemImg").Find("Img").gameObject.SetActive(false);
        // Count
        transform.Find("Count").gameObject.SetActive(false);
        // DeleteBtn
        transform.Find("DeleteBtn").gameObject.SetActive(false);
        // SendUser Display
        transform.Find("SendUser").gameObject.SetActive(false);

        // Types 1 and 2 reach RewardSetting under this same condition, types 4 to 7 always reach
        // it, and type 3 sets its own icon. So this line alone decides the icon only for type
        // numbers outside 1 to 7.
        if (m_pStorageData.m_jReward != null)
        {
            transform.Find("ItemImg").Find("Img").gameObject.SetActive(true);
        }

        // StorageType에 따른 각각의 값 세팅
        if (m_pStorageData.m_iStorageType == 1 || m_pStorageData.m_iStorageType == 2)        // 메시지 or 보스 보상
        {
            // "OK" is the default button label for messages. It is replaced by "GET" below when a
            // reward is attached.
            transform.Find("OkBtn/Label").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("OK");

            // The sender line is shown only when the sender name is non-empty. Otherwise it stays
            // hidden from the reset above.
            if (m_pStorageData.m_strSendUserName.Equals(string.Empty) == false)
            {
                // SendUser Display
                transform.Find("SendUser").gameObject.SetActive(true);
                transform.Find("SendUser").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("SEND_USER") + " : " + m_pStorageData.m_strSendUserName;
            }

            if (m_pStorageData.m_jReward != null)
            {
                // 보상 하나가 존재하는 경우
                transform.Find("OkBtn/Label").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("GET");

                // Messages and boss rewards may carry no reward. Only with a reward do they get an
                // icon and count and the "GET" label.
                RewardSetting(m_pStorageData.m_jReward);
            }
        }
        else if (m_pStorageData.m_iStorageType == 3)    // PvP 전적
        {
            // PvP results have no reward to claim. Their button gets its own label, and its click
            // runs the replay path in OkBtn.
            transform.Find("OkBtn/Label").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("PVP_RESULT_OK");

            // SetPvPStorage is the only path that reveals the delete button. All other types keep
            // it hidden from the reset in Init.
            SetPvPStorage();
        }
        else if (m_pStorageData.m_iStorageType == 4)        // 데일리 보상
        {
            transform.Find("OkBtn/Label").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("GET");

            // Types 4 to 7 call RewardSetting with no null check. RewardSetting indexes the
            // collection directly, so these entries are expected to carry m_jReward.
            RewardSetting(m_pStorageData.m_jReward);
        }
        else if (m_pStorageData.m_iStorageType == 5)        // InAppBuyProcessFail
        {
            transform.Find("OkBtn/Label").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("GET");

            RewardSetting(m_pStorageData.m_jReward);
        }
        else if (m_pStorageData.m_iStorageType == 6)    //Coupon
        {
            transform.Find("OkBtn/Label").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("GET");

            RewardSetting(m_pStorageData.m_jReward);
        }
        else if (m_pStorageData.m_iStorageType == 7)    // Market
        {
            transform.Find("OkBtn/Label").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("GET");

            RewardSetting(m_pStorageData.m_jReward);
        }
    }

    /// <summary>
    /// Reads "type", "refId" and "ref" by converting each value to a string and calling int.Parse.
    /// Non-numeric text throws FormatException. The count label shows "ref" as the amount. For
    /// example, a Gold reward with ref 500 shows "500" beside lobby_icon_gold. The icon is then
    /// chosen by reward type.
    /// </summary>
    private void RewardSetting(JsonObjectCollection rewardStorageRef)
    {
        int type = int.Parse(rewardStorageRef["type"].GetValue().ToString());
        int refId = int.Parse(rewardStorageRef["refId"].GetValue().ToString());
        int value = int.Parse(rewardStorageRef["ref"].GetValue().ToString());

        // Count
        transform.Find("Count").gameObject.SetActive(true);
        transform.Find("Count").GetComponent<UILabel>().text = value.ToString();

        transform.Find("ItemImg").Find("Img").gameObject.SetActive(true);
        // The int is cast to RewardManager.Type. A number matching no listed case falls to default
        // and leaves the image's atlas and sprite unchanged.
        switch ((RewardManager.Type)type)
        {
            case RewardManager.Type.Gold:
                {
                    transform.Find("ItemImg").Find("Img").GetComponent<UISprite>().atlas = m_pLobbyAtlas;
                    transform.Find("ItemImg").Find("Img").GetComponent<UISprite>().spriteName = "lobby_icon_gold";
                }
                break;
            case RewardManager.Type.Ruby:
                {
                    transform.Find("ItemImg").Find("Img").GetComponent<UISprite>().atlas = m_pLobbyAtlas;
                    transform.Find("ItemImg").Find("Img").GetComponent<UISprite>().spriteName = "lobby_icon_ruby";
                }
                break;
            case RewardManager.Type.PrepareBuff:
                {
                    transform.Find("ItemImg").Find("Img").GetComponent<UISprite>().atlas = m_pLobbyAtlas;

                    // Only refIds 1 to 4 pick a buff sprite. Any other refId switches to the lobby
                    // atlas but keeps the previous sprite name.
                    if (refId == 1) // id == 1 일반 방사능
                    {
                        transform.Find("ItemImg").Find("Img").GetComponent<UISprite>().spriteName = "lobby_start_item_radioactivity";
                    }
                    else if (refId == 2) // id == 2 집중 방사능
                    {
                        transform.Find("ItemImg").Find("Img").GetComponent<UISprite>().spriteName = "lobby_start_item_concentration";
                    }
                    else if (refId == 3) // id == 3 염력
                    {
                        transform.Find("ItemImg").Find("Img").GetComponent<UISprite>().spriteName = "lobby_start_item_psychokinesis";
                    }
                    else if (refId == 4) // id == 4 마스터 키
                    {
                        transform.Find("ItemImg").Find("Img").GetComponent<UISprite>().spriteName = "lobby_start_item_masterkey";
                    }
                }
                break;
            case RewardManager.Type.Package:
                {
                    transform.Find("ItemImg").Find("Img").GetComponent<UISprite>().atlas = m_pLobbyAtlas;
                    transform.Find("ItemImg").Find("Img").GetComponent<UISprite>().spriteName = "lobby_icon_packagebox";
                }
                break;
            case RewardManager.Type.Gacha:
                {
                    transform.Find("ItemImg").Find("Img").GetComponent<UISprite>().atlas = m_pLobbyAtlas;
                    transform.Find("ItemImg").Find("Img").GetComponent<UISprite>().spriteName = "lobby_icon_randombox";
                }
                break;
            case RewardManager.Type.CitizenGacha:
                {
                    transform.Find("ItemImg").Find("Img").GetComponent<UISprite>().atlas = m_pLobbyAtlas;
                    transform.Find("ItemImg").Find("Img").GetComponent<UISprite>().spriteName = "lobby_icon_list_cha";
                }
                break;
            case RewardManager.Type.Item:
                {
                    // Item rewards take atlas, prefix and frame from the item's data. For example,
                    // an item of type 3 gets the thumbnail atlas and the sprite "inven_mask_" plus
                    // its resource name. Grades 2 and 3 also swap the background box and profile
                    // box to rare or unique sprites. Any other grade keeps the plain ones set in
                    // Init. Item types above 4 get an atlas but no new sprite name.
                    ItemManager.ItemData itemData = ItemManager.GetInst().GetItemData(refId);

                    if (itemData.m_iType == 1)
                    {
                        transform.Find("ItemImg").Find("Img").GetComponent<UISprite>().atlas = m_pItemAtlas;
                    }
                    else
                    {
                        transform.Find("ItemImg").Find("Img").GetComponent<UISprite>().atlas = m_pThumbnailAtlas;
                    }

                    if (itemData.m_iGrade == 2)
                        {
                            GetComponent<UISprite>().spriteName = "lobby_content_box_small_rare";

                            transform.Find("ItemImg").GetComponent<UISprite>().spriteName = "lobby_content_profilebox_rare";
                        }
                        else if (itemData.m_iGrade == 3)
                        {
                            GetComponent<UISprite>().spriteName = "lobby_content_box_small_uniq";

                            transform.Find("ItemImg").GetComponent<UISprite>().spriteName = "lobby_content_profilebox_uniq";
                        }
                    
                    if (itemData.m_iType == 1)
                    {
                        transform.Find("ItemImg").Find("Img").GetComponent<UISprite>().spriteName = "item_" + itemData.m_strResName;
                    }
                    else if (itemData.m_iType == 2)
                    {
                        transform.Find("ItemImg").Find("Img").GetComponent<UISprite>().spriteName = "inven_" + itemData.m_strResName;
                    }
                    else if (itemData.m_iType == 3)
                    {
                        transform.Find("ItemImg").Find("Img").GetComponent<UISprite>().spriteName = "inven_mask_" + itemData.m_strResName;
                    }
                    else if (itemData.m_iType == 4)
                    {
                        transform.Find("ItemImg").Find("Img").GetComponent<UISprite>().spriteName = "inven_pet_" + itemData.m_strResName;
                    }
                }
                break;
            case RewardManager.Type.MutationGacha:
                {
                    transform.Find("ItemImg").Find("Img").GetComponent<UISprite>().atlas = m_pLobbyAtlas;
                    transform.Find("ItemImg").Find("Img").GetComponent<UISprite>().spriteName = "lobby_icon_list_mu";
                }
                break;
            case RewardManager.Type.NamedCitizenGacha:
                {
                    transform.Find("ItemImg").Find("Img").GetComponent<UISprite>().atlas = m_pLobbyAtlas;
                    transform.Find("ItemImg").Find("Img").GetComponent<UISprite>().spriteName = "lobby_icon_list_cha";
                }
                break;
            // Entity and Fuel rewards set no icon. The image stays active with whatever atlas and
            // sprite it already had.
            case RewardManager.Type.Entity:
                break;
            case RewardManager.Type.Fuel:
                break;
            case RewardManager.Type.NamedCitizen:
                {
                    transform.Find("ItemImg").Find("Img").GetComponent<UISprite>().atlas = m_pLobbyAtlas;
                    transform.Find("ItemImg").Find("Img").GetComponent<UISprite>().spriteName = "lobby_icon_list_cha";
                }
                break;
            default:
                break;
        }

        // Resizes the image to the native size of the sprite just chosen, so icons of different
        // sizes fit.
        transform.Find("ItemImg").Find("Img").GetComponent<UISprite>().MakePixelPerfect();
    }

    /// <summary>
    /// Shows the delete button and a win or lose icon from the lobby atlas. The icon depends on the
    /// same "isWin" value that Init used for the message text.
    /// </summary>
    private void SetPvPStorage()
    {
        // DeleteBtn        
        transform.Find("DeleteBtn").gameObject.SetActive(true);
        
        transform.Find("ItemImg").Find("Img").gameObject.SetActive(true);
        transform.Find("ItemImg").Find("Img").GetComponent<UISprite>().atlas = m_pLobbyAtlas;
        JsonObjectCollection json = m_pStorageData.m_jRef;

        if (bool.Parse(json["isWin"].GetValue().ToString()) == true)
        {
            // win
            transform.Find("ItemImg").Find("Img").GetComponent<UISprite>().spriteName = "lobby_icon_win";
        }
        else
        {
            // lose (Loss)
            transform.Find("ItemImg").Find("Img").GetComponent<UISprite>().spriteName = "lobby_icon_lose";
        }

        transform.Find("ItemImg").Find("Img").GetComponent<UISprite>().MakePixelPerfect();
    }

    /// <summary>
    /// Looks up SceneController by name on every click. Types 1, 2 and 4 to 7 all send the same
    /// StorageReward request with the entry id. Type 3 replays instead, and other type numbers do
    /// nothing.
    /// </summary>
    public void OkBtn()
    {
        LobbyScene_Controller controller = GameObject.Find("SceneController").GetComponent< LobbyScene_Controller>();
        if (m_pStorageData.m_iStorageType == 1)        // Message
        {
            controller.m_pLobbyWebRequest.StorageReward(m_pStorageData.m_iId);
        }
        else if (m_pStorageData.m_iStorageType == 2)        // BossClearReward
        {
            controller.m_pLobbyWebRequest.StorageReward(m_pStorageData.m_iId);
        }
        else if (m_pStorageData.m_iStorageType == 3)    // PvPResult
        {
            // Replay
            ReplayPvPResult();
        }
        else if (m_pStorageData.m_iStorageType == 4)        // dailyReward
        {
            controller.m_pLobbyWebRequest.StorageReward(m_pStorageData.m_iId);
        }
        else if (m_pStorageData.m_iStorageType == 5)        // InAppFail Reward
        {
            controller.m_pLobbyWebRequest.StorageReward(m_pStorageData.m_iId);
        }
        else if (m_pStorageData.m_iStorageType == 6)    // Coupon
        {
            controller.m_pLobbyWebRequest.StorageReward(m_pStorageData.m_iId);
        }
        else if (m_pStorageData.m_iStorageType == 7)    // Market
        {
            controller.m_pLobbyWebRequest.StorageReward(m_pStorageData.m_iId);
        }
    }

    /// <summary>
    /// The replay runs only when SceneController has a LobbyScene_WebRequest component. The stored
    /// reference JSON is passed unchanged to PvPController's PvPReplayByPostMsg.
    /// </summary>
    public void ReplayPvPResult()
    {
        if (GameObject.Find("SceneController").GetComponent<LobbyScene_WebRequest>() != null)
        {
            GameObject.Find("PvPController").GetComponent<LobbyScene_PvPControl>().PvPReplayByPostMsg(m_pStorageData.m_jRef);
        }
    }

    /// <summary>
    /// Searches StorageManager's list for the first entry with this id. The break stops the loop
    /// right after RemoveAt, since later entries shift down one index. If no entry matches, no id
    /// is queued, but the panel is still redrawn.
    /// </summary>
    public void DeleteBtn()
    {
        LobbyScene_Controller controller = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();

        for (int i = 0; i < StorageManager.GetInst().m_lStorageDataList.Count; i++)
        {
            if (StorageManager.GetInst().m_lStorageDataList[i].m_iId == m_pStorageData.m_iId)
            {
                // 삭제 리스트에 Add
                StorageManager.GetInst().m_lDeleteStorageIdList.Add(m_pStorageData.m_iId);

                // 리스트에서 삭제
                StorageManager.GetInst().m_lStorageDataList.RemoveAt(i);
                break;
            }
        }

        // 보관함 리스트 다시 그리기
        controller.OpenStorageListPanel();
    }
}
