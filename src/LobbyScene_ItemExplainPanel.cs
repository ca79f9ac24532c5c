/*
 * Fills a popup with one row per required item for three sources: the unlock conditions of a room
 * floor, the ingredients of a crafting recipe and the items needed for a collection event. Each
 * Open method shows the panel, sets the description text and destroys the old rows. It then adds a
 * row per item with its id, required amount and the maps returned by PublicFunction.FindAppearMap,
 * sizes the background to fit and repositions the grid.
 */
using UnityEngine;
using System.Collections.Generic;

public class LobbyScene_ItemExplainPanel : MonoBehaviour
{
    /// <summary>
    /// Row prefab that all three Open methods clone into gr_Item.
    /// </summary>
    [SerializeField]
    GameObject go_ItemConditionThemaContent;
    [SerializeField]
    GameObject go_LabelContent;

    [SerializeField]
    UIGrid gr_Item;

    [SerializeField]
    UILabel lb_Desc;

    /// <summary>
    /// Its height is set to 250 plus 200 for each row.
    /// </summary>
    [SerializeField]
    UISprite sp_BG;

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void OpenRoomItemExplain(RoomManager.RoomFloorData _RoomFloorData)
    {
        Show();

        lb_Desc.text = LanguageManager.GetInst().GetText("UNLOCK_ROOM_ITEM_EXPLAIN");

        //gr_Item 하위 오브젝트 삭제
        for (int i = 0, iChildCount = gr_Item.transform.childCount; i < iChildCount; ++i)
        {
            // Always takes child 0, because DestroyImmediate removes it at once and the next child
            // moves to index 0; the count is cached before the loop.
            Transform _tItemExplain = gr_Item.transform.GetChild(0);
            DestroyImmediate(_tItemExplain.gameObject);
        }

        int _iItemCount = 0;

        for (int i = 0; i < _RoomFloorData.m_aUnlockConditionId.Length; i++)
        {
            RoomManager.FloorUnlockCondition _FloorUnlockCondition = RoomManager.GetInst().GetFloorUnlockCondition(_RoomFloorData.m_aUnlockConditionId[i]);

            // Only item-type conditions get a row and are counted, so the background height
            // matches the rows actually made.
            if (_FloorUnlockCondition.m_iType == (int)RoomManager.eUnlockConditionType.Item)
            {
                GameObject _item = NGUITools.AddChild(gr_Item.gameObject, go_ItemConditionThemaContent);
                LobbyScene_UnlockFloorItemContent _ItemConttent = _item.GetComponent<LobbyScene_UnlockFloorItemContent>();

                List<int> mapList = PublicFunction.FindAppearMap(_FloorUnlockCondition.m_iRefId);
                _ItemConttent.Init(_FloorUnlockCondition.m_iRefId, _FloorUnlockCondition.m_iRef, mapList);

                _iItemCount++;
            }
        }

        // For example, two item conditions give 250 + 200 * 2 = 650.
        sp_BG.height = 250 + 200 * _iItemCount;
        gr_Item.Reposition();
    }

    public void OpenCreftItemExplain(ItemManager.ItemRecipeData _itemRecipeData)
    {
        Show();

        lb_Desc.text = LanguageManager.GetInst().GetText("CREFT_ITEM_EXPLAIN");

        //gr_Item 하위 오브젝트 삭제
        for (int i = 0, iChildCount = gr_Item.transform.childCount; i < iChildCount; ++i)
        {
            Transform _tItemExplain = gr_Item.transform.GetChild(0);
            DestroyImmediate(_tItemExplain.gameObject);
        }

        // m_aNeedItems is a two-dimensional array with the item id in column 0 and the amount in
        // column 1; GetLength(0) is the number of ingredients.
        for (int i = 0; i < _itemRecipeData.m_aNeedItems.GetLength(0); i++ )
        {
            GameObject _item = NGUITools.AddChild(gr_Item.gameObject, go_ItemConditionThemaContent);
            LobbyScene_UnlockFloorItemContent _ItemConttent = _item.GetComponent<LobbyScene_UnlockFloorItemContent>();

            List<int> mapList = PublicFunction.FindAppearMap(_itemRecipeData.m_aNeedItems[i, 0]);
            _ItemConttent.Init(_itemRecipeData.m_aNeedItems[i, 0], _itemRecipeData.m_aNeedItems[i, 1], mapList);
        }

        sp_BG.height = 250 + 200 * _itemRecipeData.m_aNeedItems.GetLength(0);
        gr_Item.Reposition();
    }

    public void OpenCollectionEventExplain(CollectionEventManager.EventItem _data)
    {
        Show();

        lb_Desc.text = LanguageManager.GetInst().GetText("COLLECTION_EVENT_ITEM_EXPLAIN");

        //gr_Item 하위 오브젝트 삭제
        for (int i = 0, iChildCount = gr_Item.transform.childCount; i < iChildCount; ++i)
        {
            Transform _tItemExplain = gr_Item.transform.GetChild(0);
            DestroyImmediate(_tItemExplain.gameObject);
        }

        for (int i = 0; i < _data.li_NeedItem.Count; i++)
        {
            GameObject _item = NGUITools.AddChild(gr_Item.gameObject, go_ItemConditionThemaContent);
            LobbyScene_UnlockFloorItemContent _ItemConttent = _item.GetComponent<LobbyScene_UnlockFloorItemContent>();

            List<int> mapList = PublicFunction.FindAppearMap(_data.li_NeedItem[i].id);
            // Each entry supplies its own id and count; with an empty list the background is 250
            // high and the grid is empty.
            _ItemConttent.Init(_data.li_NeedItem[i].id, _data.li_NeedItem[i].count, mapList);
        }

        sp_BG.height = 250 + 200 * _data.li_NeedItem.Count;
        gr_Item.Reposition();
    }
}
