/*
 * Lists the items the selected citizen carries with their total sell value, names the grade 1
 * characters on the wait list, and sends sell, fuel, banish and return requests through the lobby
 * web request. OpenPanel caches the scene controller and the state, and the buttons rely on both.
 * Sell and fuel send the carried items merged into an id-to-count map together with the citizen
 * id. The state decides whether closing goes back to the citizen list.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// What a citizen brought back from exploring: its items, to sell or turn into fuel on the spot,
/// and the report that brings the rest into the inventory and the citizen inside.
/// </summary>
public class LobbyScene_ExploreReturnPanel : MonoBehaviour
{
    public enum Type
    {
        Normal,
    }

    public enum PanelState
    {
        CitizenList,    // opened from the list of citizens back from exploring
        Direct,         // opened by tapping the citizen at the door
    }

    public UITable m_pItemListTable;
    public GameObject m_pItemListContent;

    LobbyScene_Controller m_pLobbyScene;
    PanelState m_ePanelState = PanelState.Direct;

    public void OpenPanel(bool isFirst, Type type, PanelState state)
    {
        m_pLobbyScene = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
        m_ePanelState = state;
        gameObject.SetActive(true);

        CharacterManager.CharacterOwn character = m_pLobbyScene.m_pSelectCharacter;
        transform.Find("Name").GetComponent<UILabel>().text = character.m_pData.m_strName;

        // Old rows are destroyed immediately, counting down so child indices stay valid, so that
        // Reposition lays out only the new rows.
        for (int i = m_pItemListTable.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(m_pItemListTable.transform.GetChild(i).gameObject);
        }
        List<ItemManager.Item> haveItems = character.m_lHaveItem;
        int sellGold = 0;
        for (int i = 0; i < haveItems.Count; i++)
        {
            GameObject row = NGUITools.AddChild(m_pItemListTable.gameObject, m_pItemListContent);
            row.GetComponent<LobbyScene_ItemListContent>().Init(haveItems[i], LobbyScene_ItemListContent.State.ExploreReturn, haveItems[i].m_iCount);
            ItemManager.ItemData itemData = ItemManager.GetInst().GetItemData(haveItems[i].m_iId);
            // The total adds the grade's sell gold times the stack count; two of a 15-gold item
            // plus one of a 40-gold item give 70.
            sellGold += ItemManager.GetInst().GetItemGrade(itemData.m_iType, itemData.m_iGrade, itemData.m_iGradeLevel).m_iSellGold * haveItems[i].m_iCount;
        }
        m_pItemListTable.Reposition();
        // The scroll position is reset only on a first open, so reopening after a sale keeps the
        // list where it was.
        if (isFirst)
        {
            m_pItemListTable.transform.parent.GetComponent<UIScrollView>().SetDragAmount(0f, 0f, false);
        }
        // With nothing carried, the Empty marker shows and the sell total is hidden.
        transform.Find("Empty").gameObject.SetActive(haveItems.Count == 0);
        transform.Find("SellsBack").gameObject.SetActive(haveItems.Count != 0);
        transform.Find("SellsBack/Label").GetComponent<UILabel>().text = sellGold.ToString();

        // The mutations rescued from exploring wait outside; each can be banished from here.
        System.Text.StringBuilder mutations = new System.Text.StringBuilder();
        List<CharacterManager.CharacterOwn> waitList = PlayerManager.GetInst().m_lWaitCharacterList;
        for (int i = 0; i < waitList.Count; i++)
        {
            // Only waiting characters of grade 1 are named.
            if (waitList[i].m_pData.m_iGrade != 1)
            {
                continue;
            }
            // A line break goes before every name but the first, so the label has no trailing
            // blank line.
            if (mutations.Length != 0)
            {
                mutations.AppendLine();
            }
            mutations.Append(waitList[i].m_pData.m_strName);
        }
        transform.Find("Mutations").GetComponent<UILabel>().text = mutations.ToString();
    }

    public PanelState GetPanelState()
    {
        return m_ePanelState;
    }

    /// <summary>
    /// Merges stacks that share an item id: id 7 with count 3 and id 7 with count 2 become {7: 5}.
    /// </summary>
    Dictionary<int, int> GetHaveItems()
    {
        Dictionary<int, int> items = new Dictionary<int, int>();
        List<ItemManager.Item> haveItems = m_pLobbyScene.m_pSelectCharacter.m_lHaveItem;
        for (int i = 0; i < haveItems.Count; i++)
        {
            if (items.ContainsKey(haveItems[i].m_iId))
            {
                items[haveItems[i].m_iId] += haveItems[i].m_iCount;
            }
            else
            {
                items.Add(haveItems[i].m_iId, haveItems[i].m_iCount);
            }
        }
        return items;
    }

    public void SellAllBtn()
    {
        Dictionary<int, int> items = GetHaveItems();
        // No request is sent when the citizen carries nothing.
        if (items.Count != 0)
        {
            m_pLobbyScene.m_pLobbyWebRequest.SellItems(items, m_pLobbyScene.m_pSelectCharacter.m_iId);
        }
    }

    // Fuel opens with the map named by INVASION_UNLOCK_MAP_ID, as in the inventory.
    public void FuelAllBtn()
    {
        // int.Parse throws if the constant is not an integer.
        int mapId = int.Parse(GlobalManager.GetInst().GetConstValue("INVASION_UNLOCK_MAP_ID"));
        // While that map is locked, a warning naming it (text key "MAP_" plus the id) is shown and
        // no request is sent.
        if (MapManager.GetInst().GetMapData(mapId).m_isLock)
        {
            m_pLobbyScene.OpenOkPanel(LanguageManager.GetInst().GetText("FUEL_UNLOCK_WARNING", LanguageManager.GetInst().GetText("MAP_" + mapId)), UI_Ok.State.Normal);
            return;
        }
        Dictionary<int, int> items = GetHaveItems();
        if (items.Count != 0)
        {
            m_pLobbyScene.m_pLobbyWebRequest.FuelItmes(items, m_pLobbyScene.m_pSelectCharacter.m_iId);
        }
    }

    public void BanishMutationBtn(int characterSrl)
    {
        // The server call takes a list, so the one serial is wrapped in a single-element list.
        m_pLobbyScene.m_pLobbyWebRequest.RemoveCharacter(new List<int> { characterSrl }, 4);
    }

    public void ReturnBtn()
    {
        m_pLobbyScene.m_pLobbyWebRequest.ExploreReturn();
    }

    public void BoxBtn()
    {
        m_pLobbyScene.m_pBoxRewardInfoPanel.GetComponent<LobbyScene_BoxRewardInfoPanel>().OpenPanel(2);
    }

    public void InventoryBtn()
    {
        gameObject.SetActive(false);
        // The panel hides itself before the inventory opens in its ExploreRetrun state.
        m_pLobbyScene.OpenItemListPanel(true, LobbyScene_InventoryPanel.Type.Normal, LobbyScene_InventoryPanel.PanelState.ExploreRetrun);
    }

    public void OnlyClosePanel()
    {
        GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>().m_pBlackBG.SetActive(false);
        gameObject.SetActive(false);
    }

    public void ClosePanel()
    {
        OnlyClosePanel();
        // Only a panel opened from the citizen list returns to that list, in its ExploreWait
        // state; a Direct panel just closes.
        if (m_ePanelState == PanelState.CitizenList)
        {
            m_pLobbyScene.OpenCitizenListPanel(LobbyScene_CitizenListPanel.PanelState.ExploreWait);
        }
    }
}
