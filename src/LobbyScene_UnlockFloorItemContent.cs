/*
 * Fills one required-item slot for unlocking a floor. It shows owned count against required count
 * in green or red and picks the frame and icon from the item's data. It can also list the maps
 * where the item is found. IsHaveItem returns the result of the most recent Init.
 */
using UnityEngine;

public class LobbyScene_UnlockFloorItemContent : MonoBehaviour
{
    public UIAtlas m_pItemAtlas = null;
    public UIAtlas m_pInvenAtlas = null;

    // Event 제약 표시용 GameObject
    [SerializeField]
    private GameObject go_EventLimited = null;

    [SerializeField]
    private UILabel lb_Desc = null;

    [SerializeField]
    private UIScrollView sc_View = null;

    /// <summary>
    /// False until Init runs; then true only when the owned count meets the required count.
    /// </summary>
    private bool isHaveItem = false;

    public bool IsHaveItem()
    {
        return this.isHaveItem;
    }

    /// <summary>
    /// When _mapID is null, the description is hidden. An empty list shows the red "impossible"
    /// text. Otherwise it shows one map theme name per line, e.g. [2, 5] gives the texts for
    /// MAP_THEMA_NAME_2 and MAP_THEMA_NAME_5 on two lines.
    /// </summary>
    public void Init(int _id, int _count, System.Collections.Generic.List<int> _mapID = null)
    {
        if (lb_Desc != null)
        {
            if (_mapID == null)
            {
                lb_Desc.gameObject.SetActive(false);
            }
            else
            {
                lb_Desc.gameObject.SetActive(true);

                System.Text.StringBuilder strb = new System.Text.StringBuilder();

                if (_mapID.Count == 0)
                {
                    strb.Append(string.Format("{0}{1}[-]", SubUtill.GetHexColor(ColorPreset.Red), LanguageManager.GetInst().GetText("EXPLORE_GET_IMPOSSIBLE")));
                }
                else
                {
                    for (int i = 0; i < _mapID.Count; ++i)
                    {
                        if (i != 0)
                        {
                            strb.AppendLine();
                        }
                        strb.Append(LanguageManager.GetInst().GetText("MAP_THEMA_NAME_" + _mapID[i]));
                    }
                }
                lb_Desc.text = strb.ToString();
                // The scroll view is reset after the text changes. When lb_Desc is assigned and
                // _mapID is non-null, sc_View must be assigned too.
                sc_View.ResetPosition();
            }
        }
        

        int itemCount = 0;

        // Takes the count of the first inventory entry with this id. If the item is not owned, the
        // count stays 0.
        for (int i = 0; i < InventoryManager.GetInst().m_lItemInventory.Count; i++)
        {
            if (InventoryManager.GetInst().m_lItemInventory[i].m_iId == _id)
            {
                itemCount = InventoryManager.GetInst().m_lItemInventory[i].m_iCount;
                break;
            }
        }

        //count
        string countString = itemCount + "/" + _count;
        // For example, owning 3 of a required 5 shows "3/5" in red and sets isHaveItem false. A
        // requirement of 0 is always met.
        isHaveItem = (itemCount >= _count);

        if (itemCount >= _count)
        {
            transform.Find("Count").GetComponent<UILabel>().color = new Color(0, 1, 0);
        }
        else
        {
            transform.Find("Count").GetComponent<UILabel>().color = new Color(1, 0, 0);
        }

        transform.Find("Count").GetComponent<UILabel>().text = countString;

        ItemManager.ItemData itemData = ItemManager.GetInst().GetItemData(_id);

        // The plain frame is set first, so grades other than 2 and 3 keep it.
        GetComponent<UISprite>().spriteName = "lobby_content_profilebox";
        {
            if (itemData.m_iGrade == 2)
            {
                GetComponent<UISprite>().spriteName = "lobby_content_profilebox_rare";
            }
            else if (itemData.m_iGrade == 3)
            {
                GetComponent<UISprite>().spriteName = "lobby_content_profilebox_uniq";
            }
        }

        // Item type 1 uses the item atlas and every other type uses the inventory atlas. Types
        // above 4 get an atlas but no sprite name.
        if (itemData.m_iType == 1)
        {
            transform.Find("Sprite").GetComponent<UISprite>().atlas = m_pItemAtlas;
        }
        else
        {
            transform.Find("Sprite").GetComponent<UISprite>().atlas = m_pInvenAtlas;
        }
        
        //sprite
        if (itemData.m_iType == 1)
        {
            transform.Find("Sprite").GetComponent<UISprite>().spriteName = "item_" + itemData.m_strResName;
        }
        else if (itemData.m_iType == 2)
        {
            transform.Find("Sprite").GetComponent<UISprite>().spriteName = "inven_" + itemData.m_strResName;
        }
        else if (itemData.m_iType == 3)
        {
            transform.Find("Sprite").GetComponent<UISprite>().spriteName = "inven_mask_" + itemData.m_strResName;
        }
        else if (itemData.m_iType == 4)
        {
            transform.Find("Sprite").GetComponent<UISprite>().spriteName = "inven_pet_" + itemData.m_strResName;
        }

        // The event badge is optional. When present, it is shown only for items flagged as event
        // items.
        if (go_EventLimited != null)
        {
            go_EventLimited.SetActive(itemData.m_isEvent);
        }
    }
}
