/*
 * Shows a notice for newly learned item recipes one at a time. OpenPanel takes the first entry of
 * ItemManager's m_lNewItemRecipeDataList and shows the produced item's name, grade frame, icon and
 * non-zero stats, then removes that entry. ClosePanel is the advance step: while entries remain it
 * calls OpenPanel for the next one, and it hides the panel and background only once the list is
 * empty.
 */
using UnityEngine;

public class LobbyScene_ItemRecipeGetPanel : MonoBehaviour
{
    private LobbyScene_Controller m_pLobbyScene = null;

    public void OpenPanel()
    {
        m_pLobbyScene = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();

        gameObject.SetActive(true);

        // Reads index 0 without a check, so the list must be non-empty when this runs; List
        // indexing throws on an empty list.
        ItemManager.ItemData _tItemData = ItemManager.GetInst().GetItemData(ItemManager.GetInst().m_lNewItemRecipeDataList[0].m_iProductItemId);
        transform.Find("Label").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("ITEM_RECIPE_GET", LanguageManager.GetInst().GetText("ITEM_" + _tItemData.m_iId));

        // The plain frame is set first so that a lower-grade item does not keep the rare or unique
        // frame from the previous notice.
        transform.Find("ItemImg").GetComponent<UISprite>().spriteName = "lobby_content_profilebox";

        if (_tItemData.m_iGrade == 2) // rare
        {
            transform.Find("ItemImg").GetComponent<UISprite>().spriteName = "lobby_content_profilebox_rare";
        }
        else if(_tItemData.m_iGrade == 3) // unique
        {
            transform.Find("ItemImg").GetComponent<UISprite>().spriteName = "lobby_content_profilebox_uniq";
        }

        // Item-type entries use the item atlas with an item_ prefix; the other types use the
        // inventory atlas with a prefix chosen per type.
        if (_tItemData.m_iType == (int)ItemManager.Type.Item)
        {
            transform.Find("ItemImg/Img").GetComponent<UISprite>().atlas = m_pLobbyScene.m_pItemAtlas;
            transform.Find("ItemImg/Img").GetComponent<UISprite>().spriteName = "item_" + _tItemData.m_strResName;
        }
        else
        {
            transform.Find("ItemImg/Img").GetComponent<UISprite>().atlas = m_pLobbyScene.m_pInvenAtlas;

            if(_tItemData.m_iType == (int)ItemManager.Type.Suit)
            {
                transform.Find("ItemImg/Img").GetComponent<UISprite>().spriteName = "inven_" + _tItemData.m_strResName;
            }
            else if(_tItemData.m_iType == (int)ItemManager.Type.Mask)
            {
                transform.Find("ItemImg/Img").GetComponent<UISprite>().spriteName = "inven_mask_" + _tItemData.m_strResName;
            }
            else if (_tItemData.m_iType == (int)ItemManager.Type.Bot)
            {
                transform.Find("ItemImg/Img").GetComponent<UISprite>().spriteName = "inven_pet_" + _tItemData.m_strResName;
            }
        }

        // Two columns are built side by side, with one line per non-zero stat in each. For
        // example, a suit with Con 5 and Luck 0 gives "Con\n" and ": 5\n"; types other than suit,
        // mask and bot leave both empty.
        string _tAbilityNameText = string.Empty;
        string _tAbilityValueText = string.Empty;

        if (_tItemData.m_iType == (int)ItemManager.Type.Suit)
        {
            ItemManager.ItemSuitData _tItemSuit = ItemManager.GetInst().GetSuitItemDataByItemId(_tItemData.m_iId);

            if (_tItemSuit.m_iCon != 0)
            {
                _tAbilityNameText += "Con\n";
                _tAbilityValueText += ": " + _tItemSuit.m_iCon + "\n";
            }
            if (_tItemSuit.m_iDex != 0)
            {
                _tAbilityNameText += "Dex\n";
                _tAbilityValueText += ": " + _tItemSuit.m_iDex + "\n";
            }
            if (_tItemSuit.m_iStr != 0)
            {
                _tAbilityNameText += "Str\n";
                _tAbilityValueText += ": " + _tItemSuit.m_iStr + "\n";
            }
            if (_tItemSuit.m_iLuck != 0)
            {
                _tAbilityNameText += "Luck\n";
                _tAbilityValueText += ": " + _tItemSuit.m_iLuck + "\n";
            }
            if (_tItemSuit.m_iPlusSpeed != 0)
            {
                _tAbilityNameText += "Speed\n";
                _tAbilityValueText += ": " + _tItemSuit.m_iPlusSpeed + "\n";
            }
            if (_tItemSuit.m_iPlusRp != 0)
            {
                _tAbilityNameText += "Rp\n";
                _tAbilityValueText += ": " + _tItemSuit.m_iPlusRp + "\n";
            }
        }
        else if (_tItemData.m_iType == (int)ItemManager.Type.Mask)
        {
            ItemManager.ItemMaskData _tItemMask = ItemManager.GetInst().GetMaskItemDataByItemId(_tItemData.m_iId);

            if (_tItemMask.m_iCon != 0)
            {
                _tAbilityNameText += "Con\n";
                _tAbilityValueText += ": " + _tItemMask.m_iCon + "\n";
            }
            if (_tItemMask.m_iDex != 0)
            {
                _tAbilityNameText += "Dex\n";
                _tAbilityValueText += ": " + _tItemMask.m_iDex + "\n";
            }
            if (_tItemMask.m_iStr != 0)
            {
                _tAbilityNameText += "Str\n";
                _tAbilityValueText += ": " + _tItemMask.m_iStr + "\n";
            }
            if (_tItemMask.m_iLuck != 0)
            {
                _tAbilityNameText += "Luck\n";
                _tAbilityValueText += ": " + _tItemMask.m_iLuck + "\n";
            }
            if (_tItemMask.m_iPlusSpeed != 0)
            {
                _tAbilityNameText += "Speed\n";
                _tAbilityValueText += ": " + _tItemMask.m_iPlusSpeed + "\n";
            }
            if (_tItemMask.m_iPlusRp != 0)
            {
                _tAbilityNameText += "Rp\n";
                _tAbilityValueText += ": " + _tItemMask.m_iPlusRp + "\n";
            }
        }
        else if (_tItemData.m_iType == (int)ItemManager.Type.Bot)
        {
            ItemManager.ItemBotData _tItemBot = ItemManager.GetInst().GetBotItemDataByItemId(_tItemData.m_iId);

            // Bot stats use localized names rather than fixed English labels.
            if (_tItemBot.m_iAttackDamage != 0)
            {
                _tAbilityNameText += LanguageManager.GetInst().GetText("ATTACK_DAMAGE") + "\n";
                _tAbilityValueText += ": " + _tItemBot.m_iAttackDamage + "\n";
            }
            if (_tItemBot.m_fAttackDelay != 0)
            {
                _tAbilityNameText += LanguageManager.GetInst().GetText("ATTACK_DELAY") + "\n";
                _tAbilityValueText += ": " + _tItemBot.m_fAttackDelay + "\n";
            }
            if (_tItemBot.m_fDetectRagne != 0)
            {
                _tAbilityNameText += LanguageManager.GetInst().GetText("DETECT_RANGE") + "\n";
                _tAbilityValueText += ": " + _tItemBot.m_fDetectRagne + "\n";
            }
        }

        transform.Find("AbilityName").GetComponent<UILabel>().text = _tAbilityNameText;
        transform.Find("AbilityValue").GetComponent<UILabel>().text = _tAbilityValueText;
        
        // Removed only after display, so ClosePanel's count check sees what is still waiting.
        ItemManager.GetInst().m_lNewItemRecipeDataList.RemoveAt(0);
    }

    public void ClosePanel()
    {
        // Each close either ends the sequence or shows the next recipe, so the player steps
        // through every queued entry.
        if(ItemManager.GetInst().m_lNewItemRecipeDataList.Count == 0)
        {
            m_pLobbyScene.m_pBlackBG.SetActive(false);           
            gameObject.SetActive(false);
        }
        else
        {
            OpenPanel();
        }
    }
}
