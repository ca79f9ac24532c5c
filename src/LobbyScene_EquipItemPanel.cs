/*
 * Shows the selected citizen's equipped item of one item type and a row for each inventory item of
 * that type, and sends equip and unequip requests to the server. OpenPanel has to run first: it
 * caches the scene controller and the panel's type, which GetEquippedItem, EquipItem and
 * UnEquipBtn all read. Both requests go through the lobby web request with the citizen id, the
 * type number and an item id. The last argument is false when equipping and true when unequipping.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The selected citizen's equipment of one item type: what it wears, and the inventory items of
/// that type to put on instead.
/// </summary>
public class LobbyScene_EquipItemPanel : MonoBehaviour
{
    // Item type numbers as the item table writes them.
    public enum PanelState
    {
        Weapon = 1,
        Suit = 2,
        Mask = 3,
        Bot = 4,
    }

    public UITable m_pItemListTable;
    public GameObject m_pItemListContent;

    LobbyScene_Controller m_pLobbyScene;
    PanelState m_ePanelState = PanelState.Weapon;

    public void OpenPanel(PanelState state)
    {
        m_pLobbyScene = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
        m_ePanelState = state;
        gameObject.SetActive(true);

        ItemManager.Item equipped = GetEquippedItem();
        // The label text is looked up under "ITEM_" plus the item id (item 12 gives "ITEM_12"), or
        // under EQUIP_NONE when nothing of this type is worn.
        transform.Find("Equipped").GetComponent<UILabel>().text = equipped != null ? LanguageManager.GetInst().GetText("ITEM_" + equipped.m_iId) : LanguageManager.GetInst().GetText("EQUIP_NONE");
        transform.Find("UnEquipBtn").gameObject.SetActive(equipped != null);

        // Old rows are destroyed immediately, so Reposition below lays out only the new ones. The
        // loop counts down so child indices stay valid as children are removed.
        for (int i = m_pItemListTable.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(m_pItemListTable.transform.GetChild(i).gameObject);
        }
        List<ItemManager.Item> inventory = InventoryManager.GetInst().m_lItemInventory;
        for (int i = 0; i < inventory.Count; i++)
        {
            // Only items whose table type equals the panel's enum number get a row; Suit (2) keeps
            // items of type 2.
            if (ItemManager.GetInst().GetItemData(inventory[i].m_iId).m_iType == (int)state)
            {
                GameObject row = NGUITools.AddChild(m_pItemListTable.gameObject, m_pItemListContent);
                row.GetComponent<LobbyScene_ItemListContent>().Init(inventory[i], LobbyScene_ItemListContent.State.Equip, 0);
            }
        }
        m_pItemListTable.Reposition();
        // Scrolls the list back to its start on every open.
        m_pItemListTable.transform.parent.GetComponent<UIScrollView>().SetDragAmount(0f, 0f, false);
    }

    /// <summary>
    /// Returns the first equipped item of the panel's type, or null when the citizen has no
    /// equipment list or none of that type.
    /// </summary>
    ItemManager.Item GetEquippedItem()
    {
        List<ItemManager.Item> equipList = m_pLobbyScene.m_pSelectCharacter.m_lEquipItem;
        if (equipList == null)
        {
            return null;
        }
        for (int i = 0; i < equipList.Count; i++)
        {
            if (ItemManager.GetInst().GetItemData(equipList[i].m_iId).m_iType == (int)m_ePanelState)
            {
                return equipList[i];
            }
        }
        return null;
    }

    public PanelState GetPanelState()
    {
        return m_ePanelState;
    }

    public void EquipItem(ItemManager.Item item)
    {
        m_pLobbyScene.m_pLobbyWebRequest.EquipItem(m_pLobbyScene.m_pSelectCharacter.m_iId, (int)m_ePanelState, item.m_iId, false);
    }

    public void UnEquipBtn()
    {
        ItemManager.Item equipped = GetEquippedItem();
        if (equipped != null)
        {
            m_pLobbyScene.m_pLobbyWebRequest.EquipItem(m_pLobbyScene.m_pSelectCharacter.m_iId, (int)m_ePanelState, equipped.m_iId, true);
        }
    }

    // The whole inventory, coming back here when it is closed.
    public void InventoryBtn()
    {
        gameObject.SetActive(false);
        // The panel hides itself first; the inventory opens in its EquipItem state.
        m_pLobbyScene.OpenItemListPanel(true, LobbyScene_InventoryPanel.Type.Normal, LobbyScene_InventoryPanel.PanelState.EquipItem);
    }

    // Back to the citizen the equipment belongs to.
    public void ClosePanel()
    {
        LobbyScene_Controller lobbyScene = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
        lobbyScene.m_pBlackBG.SetActive(false);
        gameObject.SetActive(false);
        // Reopens the citizen info panel in the state that panel last had.
        lobbyScene.OpenCitizenInfoPanel(lobbyScene.m_pCitizenInfoPanel.GetComponent<LobbyScene_CitizenInfoPanel>().GetPanelState());
    }
}
