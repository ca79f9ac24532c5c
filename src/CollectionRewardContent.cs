/*
 * Shows one collection theme: its translated title with a collected count, up to four character
 * slots, the theme's reward item and a receive button. Refresh matches the theme to the player's
 * server record by id. It then counts how many of the theme's characters appear in that record's
 * reward list, and that count sets the title colour and whether the receive click goes through.
 * The receive click checks the same record. When every character is counted and the reward is not
 * marked complete, it sends a request for the theme reward.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollectionRewardContent : MonoBehaviour
{
    private LobbyScene_Controller lobbyScene;
    private CollectionRewardPanel parent;

    private UILabel lb_Title;

    private UISprite sp_BG;
    private UISprite sp_itemBG;
    private UISprite sp_itemIcon;
    private UILabel lb_itemCount;
    private UILabel lb_itemDesc;

    private UIGrid gr_Character;

    [SerializeField]
    private UIAtlas m_pLobbyAtlas;

    [SerializeField]
    private UIAtlas m_pInvenAtlas;

    [SerializeField]
    private UIAtlas m_pItemAtlas;

    private UILabel lb_Recive;

    [HideInInspector]
    public CollectionRewardManager.ThemaData data;
    private CollectionRewardManager.CharacterCollectionData findServerData;

    [SerializeField]
    private GameObject go_Content;

    private int getRewardCount = 0;

    private List<CollectionRewardCharacterContent> li_Content = new List<CollectionRewardCharacterContent>();

    private void Awake()
    {
        lb_Title = transform.Find("Title/Label_Title").GetComponent<UILabel>();
        sp_BG = transform.Find("BG").GetComponent<UISprite>();
        sp_itemBG = sp_BG.transform.Find("ItemImg").GetComponent<UISprite>();
        sp_itemIcon = sp_BG.transform.Find("ItemImg/Img").GetComponent<UISprite>();
        lb_itemCount = sp_BG.transform.Find("ItemImg/Count").GetComponent<UILabel>();
        lb_itemDesc = sp_BG.transform.Find("ItemDesc").GetComponent<UILabel>();
        lb_Recive = sp_BG.transform.Find("ResiveButton/Label").GetComponent<UILabel>();

        gr_Character = sp_BG.transform.Find("Grid").GetComponent<UIGrid>();

        lobbyScene = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();

        // Exactly four character slots are made from the serialized prefab, so a theme with more
        // characters shows only its first four.
        for(int i = 0; i < 4; ++i)
        {
            var item = Instantiate(go_Content, gr_Character.transform).GetComponent<CollectionRewardCharacterContent>();
            li_Content.Add(item);
        }
    }

    public void Refresh(CollectionRewardManager.ThemaData _data)
    {
        data = _data;

        findServerData = CollectionRewardManager.Instance.list_ServerData.Find(r => r.id == data.id);

        // The count must come after findServerData is set, because IsGetCharacter reads that
        // field.
        getRewardCount = data.list_Character.FindAll(r => IsGetCharacter(r.characterId)).Count;

        for(int i = 0; i < li_Content.Count; ++i)
        {
            if(i < data.list_Character.Count)
            {
                li_Content[i].gameObject.SetActive(true);
                li_Content[i].Refresh(data.list_Character[i], IsGetCharacter(data.list_Character[i].characterId));
            }
            else
            {
                li_Content[i].gameObject.SetActive(false);
            }
        }

        // 타이틀 갯수 정보
        var isComplete = getRewardCount >= data.list_Character.Count;
        // Until the theme is complete, the count is coloured red with an NGUI colour tag. For
        // example, 2 of 3 collected shows (2/3) in red, while 3 of 3 shows it plain.
        if(isComplete)
        {
            lb_Title.text = string.Format("{0}  ({1}/{2})", LanguageManager.GetInst().GetText(string.Format("COLLECTION_REWARD_{0}", _data.id)), getRewardCount, data.list_Character.Count);
        }
        else
        {
            lb_Title.text = string.Format("{0}  [FF0000]({1}/{2})[-]", LanguageManager.GetInst().GetText(string.Format("COLLECTION_REWARD_{0}", _data.id)), getRewardCount, data.list_Character.Count);
        }

        // With no server record, or with rewardComplete 0, the button reads GET; any other value
        // reads COMPLETE.
        if(findServerData == null || findServerData.rewardComplete == 0)
        {
            lb_Recive.text = LanguageManager.GetInst().GetText("GET");
        }
        else
        {
            lb_Recive.text = LanguageManager.GetInst().GetText("COMPLETE");
        }

        // Themes with more than two characters get the taller background. The grid is repositioned
        // after the slots have been shown or hidden.
        if (data.list_Character.Count > 2)
            sp_BG.height = 546;
        else
            sp_BG.height = 350;

        gr_Character.Reposition();


        PublicFunction.IconSetting(data.reward_Type, data.reward_RefId, data.reward_Ref, sp_itemBG, sp_itemIcon, lb_itemCount, m_pItemAtlas, m_pInvenAtlas, m_pLobbyAtlas);
        lb_itemDesc.text = PublicFunction.GetItemDesc(data.reward_Type, data.reward_RefId, data.reward_Ref);
    }

    public void OnClick_Recive()
    {
        if (findServerData == null || getRewardCount < data.list_Character.Count)
        {
            // 아직 보상이 없는데요
            lobbyScene.OpenOkPanel(LanguageManager.GetInst().GetText("CHARACTER_REWARD_NOT_CONDITION"), UI_Ok.State.Normal);
            return;
        }

        // This check is reached only when every character is counted, so it separates a theme
        // already claimed from one ready to claim.
        if(findServerData.rewardComplete == 1)
        {
            // 보상 받았음
            lobbyScene.OpenOkPanel(LanguageManager.GetInst().GetText("CHARACTER_REWARD_ALLREADY_GET_REWARD"), UI_Ok.State.Normal);
            return;
        }

        lobbyScene.m_pLobbyWebRequest.GetSetCharacterReward(data.id);
    }

    private bool IsGetCharacter(int _characterId)
    {
        // With no server record, no character of this theme counts as collected.
        if (findServerData == null)
            return false;

        if(findServerData.characterReward.Exists(r=> r == _characterId))
        {
            return true;
        }

        return false;
    }
}
