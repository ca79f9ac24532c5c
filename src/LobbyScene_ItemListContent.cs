using UnityEngine;

/// <summary>
/// A row of an item list: icon, name and owned count. In the inventory's sell or fuel mode it
/// carries a count the player picks (0 up to the owned count) for the bundle; in the other lists
/// it offers what that list does with the item (break it down, equip it).
/// </summary>
public class LobbyScene_ItemListContent : MonoBehaviour
{
    public enum State
    {
        Inventory,
        ExploreReturn,
        Decompose,
        Equip,
    }

    enum CountMode
    {
        None,
        Sell,
        Fuel,
    }

    public ItemManager.Item m_pItemOwn;

    State m_eState = State.Inventory;
    CountMode m_eCountMode = CountMode.None;
    int m_iCount = 0;

    public void Init(ItemManager.Item itemOwn, State state, int count)
    {
        m_pItemOwn = itemOwn;
        m_eState = state;
        m_iCount = count;
        m_eCountMode = CountMode.None;

        LobbyScene_Controller lobbyScene = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
        Transform itemImg = transform.Find("ItemImg");
        PublicFunction.IconSetting((int)RewardManager.Type.Item, itemOwn.m_iId, itemOwn.m_iCount, itemImg.GetComponent<UISprite>(), itemImg.Find("Img").GetComponent<UISprite>(), itemImg.Find("Count").GetComponent<UILabel>(), lobbyScene.m_pItemAtlas, lobbyScene.m_pInvenAtlas, lobbyScene.m_pLobbyAtlas);
        transform.Find("Name").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("ITEM_" + itemOwn.m_iId);

        transform.Find("CountBack").gameObject.SetActive(false);
        transform.Find("FuelEvent").gameObject.SetActive(false);
        transform.Find("DecomposeBtn").gameObject.SetActive(state == State.Decompose);
        transform.Find("EquipBtn").gameObject.SetActive(state == State.Equip);
        BundleItemCountUpdate();
        CountColorUpdate();
    }

    bool IsMaterial()
    {
        return ItemManager.GetInst().GetItemData(m_pItemOwn.m_iId).m_iType == (int)ItemManager.Type.MaterialItem;
    }

    // Sell mode: the count starts at 0; materials cannot be sold.
    public void SellCountOpen()
    {
        OpenCount(CountMode.Sell);
    }

    public void FuelCountOpen()
    {
        OpenCount(CountMode.Fuel);
    }

    void OpenCount(CountMode mode)
    {
        m_eCountMode = mode;
        m_iCount = 0;
        transform.Find("CountBack").gameObject.SetActive(!IsMaterial());
        BundleItemCountUpdate();
        CountColorUpdate();
    }

    public void CountClose()
    {
        m_eCountMode = CountMode.None;
        m_iCount = 0;
        transform.Find("CountBack").gameObject.SetActive(false);
        CountColorUpdate();
    }

    public int GetCount()
    {
        return m_iCount;
    }

    public void SetCount(int count)
    {
        m_iCount = Mathf.Clamp(count, 0, m_pItemOwn.m_iCount);
    }

    // The picked count against the owned count, e.g. "2/5".
    public void BundleItemCountUpdate()
    {
        transform.Find("CountBack/Count").GetComponent<UILabel>().text = m_iCount + "/" + m_pItemOwn.m_iCount;
    }

    // A picked row is marked and its count turns yellow; an unpicked one stays white.
    public void CountColorUpdate()
    {
        bool isPicked = m_iCount != 0 && m_eCountMode != CountMode.None;
        transform.Find("Select").gameObject.SetActive(isPicked);
        transform.Find("CountBack/Count").GetComponent<UILabel>().color = isPicked ? new Color(1f, 0.92f, 0f) : new Color(0.94f, 0.94f, 0.94f);
    }

    // In fuel mode the fuel bonus event of the item's grade is shown on the row.
    public void SetEventObject(bool isFuel, int grade)
    {
        BonusEventType eventType = BonusEventType.FUEL_NORMAL;
        if (grade == 2)
        {
            eventType = BonusEventType.FUEL_RARE;
        }
        else if (grade == 3)
        {
            eventType = BonusEventType.FUEL_UNIQUE;
        }
        BonusEventManager.EventItem eventItem = isFuel ? BonusEventManager.Instance.FindEventItem(eventType) : null;
        GameObject fuelEvent = transform.Find("FuelEvent").gameObject;
        fuelEvent.SetActive(eventItem != null);
        if (eventItem != null)
        {
            fuelEvent.transform.Find("Label").GetComponent<UILabel>().text = string.Format("x {0:#.##}", eventItem.value);
        }
    }

    void ChangeCount(int diff)
    {
        if (m_eCountMode == CountMode.None || IsMaterial())
        {
            return;
        }
        SetCount(m_iCount + diff);
        BundleItemCountUpdate();
        CountColorUpdate();
        GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>().m_pItemListPanel.GetComponent<LobbyScene_InventoryPanel>().UpdateBundleTotal();
    }

    public void PlusBtn()
    {
        ChangeCount(1);
    }

    public void MinusBtn()
    {
        ChangeCount(-1);
    }

    public void MaxBtn()
    {
        ChangeCount(m_pItemOwn.m_iCount);
    }

    public void DecomposeBtn()
    {
        if (m_eState == State.Decompose)
        {
            GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>().m_pLobbyWebRequest.DecomposeItem(m_pItemOwn.m_iId);
        }
    }

    public void EquipBtn()
    {
        if (m_eState == State.Equip)
        {
            GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>().m_pEquipItemListPanel.GetComponent<LobbyScene_EquipItemPanel>().EquipItem(m_pItemOwn);
        }
    }
}
