/*
 * Fills one character card from a CharacterManager.TempCharacterOwn. It sets frame sprites by
 * rarity, builds a layered portrait from body, hair, face, suit and mask, and writes the name and
 * job labels. It also adds one pollution cell per starting pollution level. Sprite names are built
 * from the resource names in the character and item tables.
 */
using UnityEngine;

public class PlayScene_CharacterContent : MonoBehaviour
{
    public UIGrid m_pPollutionLevelGrid;
    public GameObject m_pPollutionLevel;

    public void Init(CharacterManager.TempCharacterOwn character)
    {
        // The default frame sprites are set first and then replaced only for Elite or Legend
        // rarity; every other rarity keeps the defaults.
        transform.GetComponent<UISprite>().spriteName = "lobby_content_box_small";
        transform.Find("CitizenImg").GetComponent<UISprite>().spriteName = "lobby_content_profilebox";

        if (character.m_pData.m_iRareType == (int)GlobalDefine.RareType.Elite)
        {
            transform.GetComponent<UISprite>().spriteName = "lobby_content_box_small_rare";
            transform.Find("CitizenImg").GetComponent<UISprite>().spriteName = "lobby_content_profilebox_rare";
        }
        else if(character.m_pData.m_iRareType == (int)GlobalDefine.RareType.Legend)
        {
            transform.GetComponent<UISprite>().spriteName = "lobby_content_box_small_uniq";
            transform.Find("CitizenImg").GetComponent<UISprite>().spriteName = "lobby_content_profilebox_uniq";
        }

        string genderName = string.Empty;
        // Female adds the "_w" suffix, which only suit sprites not shared between sexes use; male
        // and any other value leave it empty.
        switch (character.m_pData.m_iSexType)
        {
            case (int)GlobalDefine.GenderType.Male:
                break;
            case (int)GlobalDefine.GenderType.Female:
                genderName = "_w";
                break;
        }

        transform.Find("CitizenImg").Find("Body").GetComponent<UISprite>().spriteName = PublicFunction.GetCharacterSkinName(character.m_pData.m_iSkinColorId, character.m_pData.m_iSexType, 1);

        // Hair stays hidden when the hair id is 0 and is shown with its mutation sprite for any
        // other id.
        transform.Find("CitizenImg").Find("Hair").gameObject.SetActive(false);
        if (character.m_pData.m_iHairId != 0)
        {
            transform.Find("CitizenImg").Find("Hair").gameObject.SetActive(true);
            transform.Find("CitizenImg").Find("Hair").GetComponent<UISprite>().spriteName = "thumbnail_mu_hair_" + CharacterManager.GetInst().GetHairData(character.m_pData.m_iHairId).m_strMutationResName;
        }

        transform.Find("CitizenImg").Find("Face").GetComponent<UISprite>().spriteName = "thumbnail_mu_" + CharacterManager.GetInst().GetFaceData(character.m_pData.m_iFaceId).m_strMutationResName + "_happy";

        // Suit and mask start hidden and are shown only when an equipped item of that type is
        // found; if several items match, the last one in m_lEquipItem sets the sprite.
        transform.Find("CitizenImg").Find("Suit").gameObject.SetActive(false);
        transform.Find("CitizenImg").Find("Mask").gameObject.SetActive(false);

        for (int i = 0; i < character.m_lEquipItem.Count; i++)
        {
            if (ItemManager.GetInst().GetItemData(character.m_lEquipItem[i].m_iId).m_iType == (int)GlobalDefine.ItemType.Suit)
            {
                transform.Find("CitizenImg").Find("Suit").gameObject.SetActive(true);
                if (!ItemManager.GetInst().GetSuitItemDataByItemId(character.m_lEquipItem[i].m_iId).m_isSexSharing)
                {
                    transform.Find("CitizenImg").Find("Suit").GetComponent<UISprite>().spriteName = "thumbnail_" + ItemManager.GetInst().GetItemData(character.m_lEquipItem[i].m_iId).m_strResName + genderName;
                }
                else
                {
                    transform.Find("CitizenImg").Find("Suit").GetComponent<UISprite>().spriteName = "thumbnail_" + ItemManager.GetInst().GetItemData(character.m_lEquipItem[i].m_iId).m_strResName;
                }
            }
            else if(ItemManager.GetInst().GetItemData(character.m_lEquipItem[i].m_iId).m_iType == (int)GlobalDefine.ItemType.Mask)
            {
                transform.Find("CitizenImg").Find("Mask").gameObject.SetActive(true);
                transform.Find("CitizenImg").Find("Mask").GetComponent<UISprite>().spriteName = "thumbnail_mu_mask_" + ItemManager.GetInst().GetItemData(character.m_lEquipItem[i].m_iId).m_strResName;
            }
        }

        transform.Find("Name").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("NAME") + " : " + character.m_pData.m_strName;
        transform.Find("Job").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("JOB") + " : " + LanguageManager.GetInst().GetText("JOB_" + character.m_pData.m_iJobId);
        transform.Find("JobIcon").GetComponent<UISprite>().spriteName = "lobby_icon_facilities_" + character.m_pData.m_iJobId;

        // The label shows the starting pollution level on both sides of the slash, for example "3
        // / 3".
        transform.Find("PollutionLabel").GetComponent<UILabel>().text = character.m_pData.m_iStartPollutionLevel + " / " + character.m_pData.m_iStartPollutionLevel;

        // Removes every existing cell. DestroyImmediate removes a child at once, so child 0 is a
        // different object on each pass, and childCount passes clear them all.
        int childCount = m_pPollutionLevelGrid.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Transform arrangeCell = m_pPollutionLevelGrid.transform.GetChild(0);
            DestroyImmediate(arrangeCell.gameObject);
        }

        // Adds one copy of the cell prefab per starting pollution level, so a level of 3 gives
        // three cells, and Reposition then lays them out in the grid.
        for (int i = 0; i < character.m_pData.m_iStartPollutionLevel; ++i)
        {
            NGUITools.AddChild(m_pPollutionLevelGrid.gameObject, m_pPollutionLevel);
        }

        m_pPollutionLevelGrid.GetComponent<UIGrid>().Reposition();
    }
}
