/*
 * Fills one character slot of a collection reward theme: portrait layers, name, four ability bars,
 * and either the reward button or the completed button. The owning theme row calls Refresh with
 * the character entry and whether its reward was already received. Refresh looks up the named
 * citizen data, then draws the portrait and stats through CharacterSetting. A block overlay covers
 * characters not yet collected, and the reward click is ignored while the overlay shows. Clicking
 * the portrait opens the lobby's character explanation panel.
 */
using UnityEngine;

public class CollectionRewardCharacterContent : MonoBehaviour
{
    private LobbyScene_Controller lobbyScene;

    private UILabel lb_Name;

    private UISprite sp_CitizenImg;
    private UISprite sp_Body;
    private UISprite sp_Hair;
    private UISprite sp_Suit;
    private UISprite sp_Mask;
    private UISprite sp_Face;

    private UILabel lb_CON;
    private UILabel lb_DEX;
    private UILabel lb_STR;
    private UILabel lb_LUCK;
    private UISprite sp_CON;
    private UISprite sp_DEX;
    private UISprite sp_STR;
    private UISprite sp_LUCK;

    private GameObject go_Progress;
    private GameObject go_Complete;
    private UISprite sp_Reward;
    private UILabel lb_Reward;

    private GameObject go_Block;

    private CollectionRewardManager.CharacterData data;
    private CharacterManager.CitizenNamedData characterData;

    private void Awake()
    {
        lobbyScene = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
        lb_Name = transform.Find("Label_Name").GetComponent<UILabel>();

        sp_CitizenImg = transform.Find("CitizenImg").GetComponent<UISprite>();
        sp_Body = transform.Find("CitizenImg/Body").GetComponent<UISprite>();
        sp_Hair = transform.Find("CitizenImg/Hair").GetComponent<UISprite>();
        sp_Suit = transform.Find("CitizenImg/Suit").GetComponent<UISprite>();
        sp_Mask = transform.Find("CitizenImg/Mask").GetComponent<UISprite>();
        sp_Face = transform.Find("CitizenImg/Face").GetComponent<UISprite>();

        lb_CON = transform.Find("AbilityGrid/Con/Stat").GetComponent<UILabel>();
        lb_DEX = transform.Find("AbilityGrid/Dex/Stat").GetComponent<UILabel>();
        lb_STR = transform.Find("AbilityGrid/Str/Stat").GetComponent<UILabel>();
        lb_LUCK = transform.Find("AbilityGrid/Luck/Stat").GetComponent<UILabel>();
        sp_CON = transform.Find("AbilityGrid/Con/Slider").GetComponent<UISprite>();
        sp_DEX = transform.Find("AbilityGrid/Dex/Slider").GetComponent<UISprite>();
        sp_STR = transform.Find("AbilityGrid/Str/Slider").GetComponent<UISprite>();
        sp_LUCK = transform.Find("AbilityGrid/Luck/Slider").GetComponent<UISprite>();

        go_Progress = transform.Find("Button_Progress").gameObject;
        go_Complete = transform.Find("Button_Complete").gameObject;
        go_Block = transform.Find("Block").gameObject;

        sp_Reward = go_Progress.transform.Find("Sprite").GetComponent<UISprite>();
        lb_Reward = go_Progress.transform.Find("Label").GetComponent<UILabel>();
    }

    public void Refresh(CollectionRewardManager.CharacterData _data, bool _isGetReward)
    {
        data = _data;
        characterData = CharacterManager.GetInst().GetCitizenNamedData(data.characterId);
        // If the character id has no citizen data, the error is logged and the slot keeps what it
        // showed before, including its buttons and block overlay.
        if (characterData == null)
        {
            Debug.LogErrorFormat("존재 하지 않는 캐릭터 정보 : {0}", data.characterId);
            return;
        }

        CharacterSetting();

        // Exactly one of the two buttons is active: progress while the reward is still open,
        // complete once it has been received.
        go_Progress.SetActive(!_isGetReward);
        go_Complete.SetActive(_isGetReward);

        // The reward amount and icon are written only for the open state, because they sit under
        // the progress button.
        if (!_isGetReward)
        {
            lb_Reward.text = data.reward_Ref.ToString();
            sp_Reward.spriteName = PublicFunction.GetIconName(data.reward_Type, data.reward_RefId);
        }

        go_Block.SetActive(!characterData.m_isCollect);
    }

    private void CharacterSetting()
    {
        lb_Name.text = characterData.m_strName;

        // Rare type 2 picks the rare frame, 3 the unique frame, and every other value the plain
        // frame.
        switch (characterData.m_iRareType)
        {
            case 2: //희귀등급
                sp_CitizenImg.spriteName = "lobby_content_profilebox_rare";
                break;
            case 3:
                sp_CitizenImg.spriteName = "lobby_content_profilebox_uniq";
                break;
            default: //일반
                sp_CitizenImg.spriteName = "lobby_content_profilebox";
                break;
        }

        sp_Face.spriteName = "thumbnail_" + CharacterManager.GetInst().GetFaceData(characterData.m_iFaceId).m_strCitizenResName + "_happy";


        // The woman suffix applies only to suits that are not shared between sexes. Men, and suits
        // shared by both sexes, use the bare resource name.
        string sexType = string.Empty;
        if (characterData.m_iSexType == (int)GlobalDefine.eCITIZEN_SEX_TYPE.WOMAN)
        {
            sexType = "_w";
        }

        sp_Body.spriteName = PublicFunction.GetCharacterSkinName(characterData.m_iSkinColorId, characterData.m_iSexType, (int)GlobalDefine.eCITIZEN_GRADE_TYPE.LOBBY);

        // Hair, suit and mask are hidden first so a slot refreshed for another character does not
        // keep the previous character's parts.
        sp_Hair.gameObject.SetActive(false);
        if (characterData.m_iHairId != (int)GlobalDefine.ITEM_HAIR.None)
        {
            sp_Hair.gameObject.SetActive(true);
            sp_Hair.spriteName = "thumbnail_hair_" + CharacterManager.GetInst().GetHairData(characterData.m_iHairId).m_strCitizenResName;
        }

        sp_Suit.gameObject.SetActive(false);
        sp_Mask.gameObject.SetActive(false);
        // A suit id of 0 means no suit. A nonzero id whose item is not of the suit type also
        // leaves the suit hidden. The mask check below works the same way with the mask type.
        if (characterData.m_iSuitItemId != 0 && 
            ItemManager.GetInst().GetItemData(characterData.m_iSuitItemId).m_iType == (int)GlobalDefine.eITEM_TYPE.SUIT)
        {
            sp_Suit.gameObject.SetActive(true);

            if (ItemManager.GetInst().GetSuitItemDataByItemId(characterData.m_iSuitItemId).m_isSexSharing == false)
            {
                sp_Suit.spriteName = "thumbnail_" + ItemManager.GetInst().GetItemData(characterData.m_iSuitItemId).m_strResName + sexType;
            }
            else
            {
                sp_Suit.spriteName = "thumbnail_" + ItemManager.GetInst().GetItemData(characterData.m_iSuitItemId).m_strResName;
            }
        }
        if (characterData.m_iMaskItemId != 0 && 
            ItemManager.GetInst().GetItemData(characterData.m_iMaskItemId).m_iType == (int)GlobalDefine.eITEM_TYPE.MASK)
        {
            sp_Mask.gameObject.SetActive(true);
            sp_Mask.spriteName = "thumbnail_mask_" + ItemManager.GetInst().GetItemData(characterData.m_iMaskItemId).m_strResName;
        }

        // MakePixelPerfect resizes each sprite to its new image's native size. It also runs on
        // hair, suit or mask sprites that stay hidden.
        sp_Body.MakePixelPerfect();
        sp_Hair.MakePixelPerfect();
        sp_Suit.MakePixelPerfect();
        sp_Mask.MakePixelPerfect();

        // The max values are string constants shown as they are. The bars below parse them to
        // float, so a constant of 100 with m_iCon 25 gives a fill of 0.25.
        lb_CON.text = string.Format("{0} / {1}", characterData.m_iCon, GlobalManager.GetInst().GetConstValue("ABILITY_CON_MAX"));
        lb_DEX.text = string.Format("{0} / {1}", characterData.m_iDex, GlobalManager.GetInst().GetConstValue("ABILITY_DEX_MAX"));
        lb_STR.text = string.Format("{0} / {1}", characterData.m_iStr, GlobalManager.GetInst().GetConstValue("ABILITY_STR_MAX"));
        lb_LUCK.text = string.Format("{0} / {1}", characterData.m_iLuck, GlobalManager.GetInst().GetConstValue("ABILITY_LUCK_MAX"));

        sp_CON.fillAmount = characterData.m_iCon / float.Parse(GlobalManager.GetInst().GetConstValue("ABILITY_CON_MAX"));
        sp_DEX.fillAmount = characterData.m_iDex / float.Parse(GlobalManager.GetInst().GetConstValue("ABILITY_DEX_MAX"));
        sp_STR.fillAmount = characterData.m_iStr / float.Parse(GlobalManager.GetInst().GetConstValue("ABILITY_STR_MAX"));
        sp_LUCK.fillAmount = characterData.m_iLuck / float.Parse(GlobalManager.GetInst().GetConstValue("ABILITY_LUCK_MAX"));

    }

    public void OnClick_Priview()
    {
        lobbyScene.characterExplainPanel.Show(data.characterId);
    }

    public void OnClick_Reward()
    {
        // The block overlay marks a character that is not yet collected, so no reward request is
        // sent for it.
        if (go_Block.activeSelf == true)
            return;

        lobbyScene.m_pLobbyWebRequest.GetCharacterReward(data.characterId, data.id);
    }
}
