/*
 * Shows the player's inventory as a list of item rows filtered by the active category toggle,
 * together with capacity and upgrade cost, and lets the player pick counts per row to sell items
 * for gold or turn them into fuel in one batch. OpenPanel records the bundle mode and the panel it
 * was opened from, then UpdatePanel rebuilds the rows and calls PanelStateUpdate, which switches
 * the rows and footer to match m_eType and recomputes the total through UpdateBundleTotal.
 * BundleOkBtn gathers nonzero row counts into m_dBundleList and either sends them at once or first
 * opens a confirm dialog when a chosen item has grade above 1. BundleOk sends that same
 * dictionary, so it depends on BundleOkBtn having filled it. ClosePanel reopens whichever panel
 * m_ePanelState names.
 */
using UnityEngine;
using System.Collections.Generic;

public class LobbyScene_InventoryPanel : MonoBehaviour {

    /// <summary>
    /// Looked up by name in OpenPanel, so UpgradeInventory, BundleFuelBtn, BundleOkBtn, BundleOk
    /// and both close methods need OpenPanel to have run first.
    /// </summary>
    private LobbyScene_Controller m_pLobbyScene = null;

    /// <summary>
    /// Supplies the show type that filters the list in UpdatePanel. It is set only in OpenPanel's
    /// first-open branch or in SelectToggle, so UpdatePanel must not run before one of them has set
    /// it.
    /// </summary>
    private UIToggle m_pCurrentToggle = null;
    
    /// <summary>
    /// Parent table of the item rows; every bundle method walks its children, so the rows present
    /// at call time decide what is counted, sold or charged.
    /// </summary>
    public UITable m_pItemListTable = null;
    /// <summary>
    /// Row prefab, cloned once per listed item.
    /// </summary>
    public GameObject m_pItemListContent = null;
    /// <summary>
    /// Shown in Normal mode; PanelStateUpdate hides it while selling or charging.
    /// </summary>
    public GameObject m_pBundleBtn = null;
    /// <summary>
    /// Footer shown in Sell and Fuel modes; holds the total label, currency sprite and OK button
    /// label.
    /// </summary>
    public GameObject m_pBundleBack = null;

    /// <summary>
    /// Unit value times chosen count, summed over all rows; reset to 0 at the start of every
    /// UpdateBundleTotal.
    /// </summary>
    private int m_iBundleTotalValue = 0;

    /// <summary>
    /// Also decides which unit value UpdateBundleTotal sums and which request BundleOk sends;
    /// Normal sums nothing and sends nothing.
    /// </summary>
    private Type m_eType = Type.Sell;    // bundle 버튼 누를때 state

    /// <summary>
    /// Replaced by a new dictionary on every BundleOkBtn and read again by BundleOk after a confirm
    /// dialog; stays null until the first BundleOkBtn.
    /// </summary>
    [HideInInspector]
    public Dictionary<int, int> m_dBundleList = null; //dictionary<itemId, count>. 판매, 충전할 아이템만 여기에 담겨 있음

    public PanelState m_ePanelState = PanelState.Normal;  // 현재 이 패널이 어떤 패널을 통해 열렸는지. 뒤로가면 열렸던 패널이 열리도록 하기 위함.

    /// <summary>
    /// Normal is plain browsing with the row counters closed; Sell and Fuel open the counters and
    /// the bundle footer.
    /// </summary>
    public enum Type
    {
        Sell,
        Fuel,
        Normal
    }

    /// <summary>
    /// ClosePanel reopens one panel for each value except Normal, which reopens nothing.
    /// </summary>
    public enum PanelState
    {
        Normal,
        ExploreRetrun,
        EquipItem,
        ProductItem,
        OccupationCitizenList,
        OccupationList,
        AutoExpore,
        AutoExploreResurrection,
    }
    
    // first 튜토리얼 플래그가 걸려 있으면 전체 보기에서만만 들어옴
    public void OpenPanel(bool isFirst, Type type, PanelState state)
    {
        // Must come first, because the toggle path and every later dialog or request go through
        // this reference.
        m_pLobbyScene = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();

        gameObject.SetActive(true);

        m_eType = type; // bundle type변경을 위해
        m_ePanelState = state;

        if (isFirst)
        {
            // On a first open with the total toggle already on, the list is built here and
            // scrolled to the top.
            if (transform.Find("ShowGrid").Find("TotalBtn").GetComponent<UIToggle>().value)
            {
                m_pCurrentToggle = transform.Find("ShowGrid").Find("TotalBtn").GetComponent<UIToggle>();
                UpdatePanel(true);
            }
            else
            {
                // Only switches the toggle on; this branch builds no list itself.
                transform.Find("ShowGrid").Find("TotalBtn").GetComponent<UIToggle>().value = true;
            }
        }
        else
        {
            // Keeps the toggle chosen earlier and the current scroll position, so m_pCurrentToggle
            // must already hold a toggle from a previous open.
            UpdatePanel(false);
        }
    }

    public void UpdatePanel(bool isTopUp)
    {
        // Resets the footer first; PanelStateUpdate at the end sets it again for the current mode.
        // Because the old rows are destroyed below, counts picked on them are lost with every
        // rebuild.
        m_pBundleBtn.SetActive(true);
        m_pBundleBack.SetActive(false);

        if (InventoryManager.GetInst().m_iNowInventoryLevel < InventoryManager.GetInst().GetMaxLevel()) // (inventory version : 11, 12, 13를 다시 10, 11, 12로 바꾸면서 인벤토리 레벨이 0으로 시작됨)
        {
            transform.Find("UpgradeBtn").Find("Upgrade").gameObject.SetActive(true);
            transform.Find("UpgradeBtn").Find("Max").gameObject.SetActive(false);

            // Below max level the Upgrade group shows the current capacity, the next level's
            // capacity and the ruby cost; at max level only the Max marker shows.
            transform.Find("UpgradeBtn").Find("Upgrade").Find("NowCount").GetComponent<UILabel>().text = InventoryManager.GetInst().GetInventoryData(InventoryManager.GetInst().m_iNowInventoryLevel).m_iCount.ToString();
            transform.Find("UpgradeBtn").Find("Upgrade").Find("NextCount").GetComponent<UILabel>().text = InventoryManager.GetInst().GetInventoryData(InventoryManager.GetInst().m_iNowInventoryLevel + 1).m_iCount.ToString();
            // The cost comes from the current level's entry, the same value UpgradeInventory
            // checks against the player's rubies.
            transform.Find("UpgradeBtn").Find("Upgrade").Find("Ruby").GetComponent<UILabel>().text = InventoryManager.GetInst().GetInventoryData(InventoryManager.GetInst().m_iNowInventoryLevel).m_iUpgrade.ToString();
        }
        else
        {
            transform.Find("UpgradeBtn").Find("Upgrade").gameObject.SetActive(false);
            transform.Find("UpgradeBtn").Find("Max").gameObject.SetActive(true);
        }

        // Shows held count over capacity. For example, 52 held with capacity 50 reads 52/50 and
        // turns red, while 50/50 stays light grey.
        transform.Find("Count").GetComponent<UILabel>().text = InventoryManager.GetInst().GetNowItemCount() + "/" + InventoryManager.GetInst().GetInventoryData(InventoryManager.GetInst().m_iNowInventoryLevel).m_iCount;

        if (InventoryManager.GetInst().GetNowItemCount() > InventoryManager.GetInst().GetInventoryData(InventoryManager.GetInst().m_iNowInventoryLevel).m_iCount)
        {
            transform.Find("Count").GetComponent<UILabel>().color = new Color(0.9f, 0.21f, 0.21f);
        }
        else
        {
            transform.Find("Count").GetComponent<UILabel>().color = new Color(0.94f, 0.94f, 0.94f);
        }

        // 아이템 리스트 초기화
        for (int i = 0, iChildCount = m_pItemListTable.transform.childCount; i < iChildCount; ++i)
        {
            // Always takes child 0, because DestroyImmediate removes it from the hierarchy at once
            // and the next child moves to index 0. The count is cached before the loop because
            // childCount shrinks.
            Transform _item = m_pItemListTable.transform.GetChild(0);
            DestroyImmediate(_item.gameObject);
        }

        // 인벤토리에 있는 아이템을 그릴 리스트에 추가
        List<ItemManager.Item> _tItemList = new List<ItemManager.Item>();

        // The current toggle's show type selects the filter, and row order follows
        // m_lItemInventory. A show type that matches none of these branches leaves the list empty.
        if (m_pCurrentToggle.GetComponent<LobbyScene_ItemListShow>().m_eShowType == LobbyScene_ItemListShow.ShowType.All) // 전체 리스트
        {
            for (int i = 0; i < InventoryManager.GetInst().m_lItemInventory.Count; ++i)
            {
                _tItemList.Add(InventoryManager.GetInst().m_lItemInventory[i]);
            }
        }
        else if (m_pCurrentToggle.GetComponent<LobbyScene_ItemListShow>().m_eShowType == LobbyScene_ItemListShow.ShowType.Weapon) // 무기
        {
            for (int i = 0; i < InventoryManager.GetInst().m_lItemInventory.Count; ++i)
            {
                ItemManager.ItemData _data = ItemManager.GetInst().GetItemData(InventoryManager.GetInst().m_lItemInventory[i].m_iId);

                if (_data.m_iType == 1) // 무기 타입
                {
                    _tItemList.Add(InventoryManager.GetInst().m_lItemInventory[i]);
                }
            }
        }
        else if (m_pCurrentToggle.GetComponent<LobbyScene_ItemListShow>().m_eShowType == LobbyScene_ItemListShow.ShowType.Suit) // 수트
        {
            for (int i = 0; i < InventoryManager.GetInst().m_lItemInventory.Count; ++i)
            {
                ItemManager.ItemData _data = ItemManager.GetInst().GetItemData(InventoryManager.GetInst().m_lItemInventory[i].m_iId);

                if (_data.m_iType == 2) // 수트 타입
                {
                    _tItemList.Add(InventoryManager.GetInst().m_lItemInventory[i]);
                }
            }
        }
        else if (m_pCurrentToggle.GetComponent<LobbyScene_ItemListShow>().m_eShowType == LobbyScene_ItemListShow.ShowType.Mask) // 마스크
        {
            for (int i = 0; i < InventoryManager.GetInst().m_lItemInventory.Count; ++i)
            {
                ItemManager.ItemData _data = ItemManager.GetInst().GetItemData(InventoryManager.GetInst().m_lItemInventory[i].m_iId);

                if (_data.m_iType == 3) // 마스크 타입
                {
                    _tItemList.Add(InventoryManager.GetInst().m_lItemInventory[i]);
                }
            }
        }
        else if (m_pCurrentToggle.GetComponent<LobbyScene_ItemListShow>().m_eShowType == LobbyScene_ItemListShow.ShowType.Bot) // 애완로봇
        {
            for (int i = 0; i < InventoryManager.GetInst().m_lItemInventory.Count; ++i)
            {
                ItemManager.ItemData _data = ItemManager.GetInst().GetItemData(InventoryManager.GetInst().m_lItemInventory[i].m_iId);

                if (_data.m_iType == 4) // 봇 타입
                {
                    _tItemList.Add(InventoryManager.GetInst().m_lItemInventory[i]);
                }
            }
        }

        // 아이템 리스트 그림
        for (int i = 0; i < _tItemList.Count; ++i)
        {
            // Each clone is parented to the table; Reposition below lays out all rows once they
            // have been added.
            GameObject _tItem = NGUITools.AddChild(m_pItemListTable.gameObject, m_pItemListContent);
            _tItem.GetComponent<LobbyScene_ItemListContent>().Init(_tItemList[i], LobbyScene_ItemListContent.State.Inventory, 0); // 현재 count는 의미 없음(0의 의미 ==> default값이라)
        }

        m_pItemListTable.GetComponent<UITable>().Reposition();

        // 인벤 업글시 맨위로 올라가라... 
        if (isTopUp)
        {
            // A drag amount of 0,0 moves the scroll view to its start; only callers that pass
            // isTopUp true get this.
            m_pItemListTable.transform.parent.GetComponent<UIScrollView>().SetDragAmount(0.0f, 0.0f, false);
        }

        // 패널 state update
        PanelStateUpdate();
    }

    public void SelectToggle()
    {
        // UIToggle.current is the toggle whose change raised this call. Only the toggle turning on
        // is handled, so the list is rebuilt once, for the newly active category.
        UIToggle _tCurrentToggle = UIToggle.current;

        if (_tCurrentToggle.value == true)
        {
            m_pCurrentToggle = _tCurrentToggle;

            UpdatePanel(true);
        }
    }

    // 인벤토리 업그레이드
    public void UpgradeInventory()
    {
       // Only the price is checked here; the upgrade itself goes through the OK/Cancel dialog with
       // state InventoryUp. At max level the button does nothing.
       if (InventoryManager.GetInst().m_iNowInventoryLevel < InventoryManager.GetInst().GetMaxLevel())
        {
            int _iRuby = InventoryManager.GetInst().GetInventoryData(InventoryManager.GetInst().m_iNowInventoryLevel).m_iUpgrade;

            // For example, a cost of 30 with 25 rubies shows the lack-of-ruby notice instead of
            // the confirm dialog.
            if (PlayerManager.GetInst().GetRuby() >= _iRuby)
            {
                m_pLobbyScene.OpenOkCancelPanel(LanguageManager.GetInst().GetText("INVENTORY_UP", _iRuby.ToString()), UI_OkCancel.State.InventoryUp, true);
            }
            else
            {
                m_pLobbyScene.OpenOkPanel(LanguageManager.GetInst().GetText("LACK_RUBY"), UI_Ok.State.Normal);
            }
        }
    }

    // Bundle 패널

    // Bundle 가격 update
    public void UpdateBundleTotal()
    {
        m_iBundleTotalValue = 0;
        int _tValue = 0;

        for (int i = 0; i < m_pItemListTable.transform.childCount; ++i)
        {
            LobbyScene_ItemListContent _tItemList = m_pItemListTable.transform.GetChild(i).GetComponent<LobbyScene_ItemListContent>();
            ItemManager.ItemData _tItemData = ItemManager.GetInst().GetItemData(_tItemList.m_pItemOwn.m_iId);

            // Refreshes each row's event marker from the fuel flag and the item grade before
            // counting, in every mode.
            _tItemList.SetEventObject((m_eType == Type.Fuel), _tItemData.m_iGrade);

            // Rows with count 0 add nothing, and in Normal mode nothing is summed, so the total
            // stays 0.
            if (_tItemList.GetCount() != 0 && m_eType != Type.Normal) // count가 0일땐 안함.
            {
                // state별 처리
                if (m_eType == Type.Sell)
                {
                    // Sell uses the grade table's gold price for the item's type, grade and grade
                    // level.
                    _tValue = ItemManager.GetInst().GetItemGrade(_tItemData.m_iType, _tItemData.m_iGrade, _tItemData.m_iGradeLevel).m_iSellGold;
                }
                else if (m_eType == Type.Fuel)
                {
                    _tValue = ItemManager.GetInst().GetItemGrade(_tItemData.m_iType, _tItemData.m_iGrade, _tItemData.m_iGradeLevel).m_iSellFuel;
					// Fuel uses the grade table's fuel price, passed through the bonus-event
					// adjustment for that grade.
					_tValue = BonusEventManager.Instance.CalcEventApplyValue_Grade(_tItemData.m_iGrade, _tValue);
                }

                // For example, a row with count 3 and unit value 20 adds 60.
                m_iBundleTotalValue += _tValue * _tItemList.GetCount();
            }
        }

        // Written in every mode, so Normal mode shows 0.
        m_pBundleBack.transform.Find("Label").GetComponent<UILabel>().text = m_iBundleTotalValue.ToString();
    }

    // 패널 state에 따른 패널 UI 업데이트
    void PanelStateUpdate()
    {
        // 값 초기화 및 state에 따른 UI 변화
        switch (m_eType)
        {
            // Each case sets the footer, switches every row into the matching mode and then
            // recomputes the total, so the label always matches the rows.
            case Type.Normal: // 기본 보기 상태
                m_pBundleBtn.SetActive(true);
                m_pBundleBack.SetActive(false);

                for (int i = 0; i < m_pItemListTable.transform.childCount; ++i)
                {
                    m_pItemListTable.transform.GetChild(i).GetComponent<LobbyScene_ItemListContent>().CountClose();
                }

                UpdateBundleTotal();

                break;
            // Sell and Fuel differ only in the OK label, the currency icon and the row method
            // called.
            case Type.Sell: // 판매 상태
                m_pBundleBtn.SetActive(false);
                m_pBundleBack.SetActive(true);
                
                m_pBundleBack.transform.Find("OkBtn/Label").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("SELL");
                m_pBundleBack.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "lobby_icon_gold";

                for (int i = 0; i < m_pItemListTable.transform.childCount; ++i)
                {
                    m_pItemListTable.transform.GetChild(i).GetComponent<LobbyScene_ItemListContent>().SellCountOpen();
                }

                UpdateBundleTotal();

                break;
            case Type.Fuel: // 충전 상태
                m_pBundleBtn.SetActive(false);
                m_pBundleBack.SetActive(true);
                
                m_pBundleBack.transform.Find("OkBtn/Label").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("CHARGE");
                m_pBundleBack.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "lobby_icon_fuel";

                for (int i = 0; i < m_pItemListTable.transform.childCount; ++i)
                {
                    m_pItemListTable.transform.GetChild(i).GetComponent<LobbyScene_ItemListContent>().FuelCountOpen();
                }

                UpdateBundleTotal();

                break;
        }
    }

    // bundle 버튼
    public void BundleSellBtn()
    {
        // Selling needs no unlock check, unlike fuel.
        m_eType = Type.Sell;

        PanelStateUpdate();
    }

    public void BundleFuelBtn()
    {
		// The unlock map id comes from a constant and is parsed with int.Parse, which throws if
		// the value is not an integer.
		int _iMapId = int.Parse(GlobalManager.GetInst().GetConstValue("INVASION_UNLOCK_MAP_ID"));

        if (MapManager.GetInst().GetMapData(_iMapId).m_isLock == false)
        {
            m_eType = Type.Fuel;
        
            PanelStateUpdate();
        }
        else
        {
            // While the map is locked the mode stays unchanged, and the warning names the map
            // through its MAP_ text key.
            m_pLobbyScene.OpenOkPanel(LanguageManager.GetInst().GetText("FUEL_UNLOCK_WARNING", LanguageManager.GetInst().GetText("MAP_" + _iMapId)), UI_Ok.State.Normal);
        }
    }

    public void BundleOkBtn()
    {
        // A new dictionary each time, so counts from an earlier attempt do not carry over.
        m_dBundleList = new Dictionary<int, int>();

        for (int i = 0; i < m_pItemListTable.transform.childCount; ++i)
        {
            LobbyScene_ItemListContent _tItemList = m_pItemListTable.transform.GetChild(i).GetComponent<LobbyScene_ItemListContent>();

            if (_tItemList.GetCount() != 0)
            {
                // Dictionary.Add throws on a duplicate key, so each item id must appear on at most
                // one row.
                m_dBundleList.Add(_tItemList.m_pItemOwn.m_iId, _tItemList.GetCount());
            }
        }

        bool _isSpecialItem = false;

        // With nothing selected the button does nothing.
        if (m_dBundleList.Count != 0) // 선택한 아이템이 있다면
        {
            foreach (KeyValuePair<int, int> _item in m_dBundleList)
            {
                // A grade above 1 marks the batch as special; the first such item ends the scan.
                if (ItemManager.GetInst().GetItemData(_item.Key).m_iGrade > 1)
                {
                    _isSpecialItem = true;

                    break;
                }
            }

            // In Normal mode neither branch runs and nothing is sent.
            if (m_eType == Type.Sell) // 판매
            {
                if (_isSpecialItem)
                {
                    // 경고창
                    m_pLobbyScene.OpenOkCancelPanel(LanguageManager.GetInst().GetText("RARE_ITEM_SELL_WARNING"), UI_OkCancel.State.RareSell, true); 
                }
                else
                {
                    // 판매 string 만들어서 w3request로
                    m_pLobbyScene.m_pLobbyWebRequest.SellItems(m_dBundleList, 0);
                }
            }
            else if (m_eType == Type.Fuel) // 충전
            {
                if (_isSpecialItem)
                {
                    // 경고창
                    m_pLobbyScene.OpenOkCancelPanel(LanguageManager.GetInst().GetText("RARE_ITEM_FUEL_WARNING"), UI_OkCancel.State.RareFuel, true);
                }
                else
                {
                    // 충전 string 만들어서 w3request로
                    m_pLobbyScene.m_pLobbyWebRequest.FuelItmes(m_dBundleList, 0);
                }
            }
        }
    }

    /// <summary>
    /// Called after the player confirms a rare-item dialog; it sends m_dBundleList exactly as the
    /// last BundleOkBtn built it, with the same second argument 0.
    /// </summary>
    public void BundleOk()
    {
        if (m_eType == Type.Sell) // 판매
        {
            m_pLobbyScene.m_pLobbyWebRequest.SellItems(m_dBundleList, 0);
        }
        else if (m_eType == Type.Fuel) // 충전
        {
            m_pLobbyScene.m_pLobbyWebRequest.FuelItmes(m_dBundleList, 0);
        }
    }
    
    /// <summary>
    /// Sets every non-material row to its full owned count and refreshes its count label and color;
    /// material rows keep their count. The total is recomputed after each changed row.
    /// </summary>
    public void AllSelectBtn()
    {
        for (int i = 0; i < m_pItemListTable.transform.childCount; ++i)
        {
            LobbyScene_ItemListContent _tItemList = m_pItemListTable.transform.GetChild(i).GetComponent<LobbyScene_ItemListContent>();

            ItemManager.ItemData _tItemData = ItemManager.GetInst().GetItemData(_tItemList.m_pItemOwn.m_iId);

            if (_tItemData.m_iType != (int)ItemManager.Type.MaterialItem)
            {
                _tItemList.SetCount(_tItemList.m_pItemOwn.m_iCount);
                _tItemList.BundleItemCountUpdate();
                _tItemList.CountColorUpdate();

                UpdateBundleTotal();
            }
        }
    }

    public void BundleCancelBtn()
    {
        // Returns to browsing: PanelStateUpdate closes every row counter and sets the total back
        // to 0.
        m_eType = Type.Normal;

        PanelStateUpdate();
    }

    /// <summary>
    /// Hides the background and this panel without reopening the panel it came from.
    /// </summary>
    public void CloseOnlyPanel()
    {
        m_pLobbyScene.m_pBlackBG.SetActive(false);        
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides the background and this panel, then reopens the origin panel given by m_ePanelState,
    /// passing each panel its own saved state from GetPanelState where it has one.
    /// </summary>
    public void ClosePanel()
    {
        m_pLobbyScene.m_pBlackBG.SetActive(false);
        gameObject.SetActive(false);

        if(m_ePanelState == PanelState.OccupationCitizenList)
        {
            m_pLobbyScene.OpenOccuatpionCitizenListPanel(m_pLobbyScene.m_pOccupationCitizenListPanel.GetComponent<LobbyScene_OccuaptionCitizenPanel>().GetPanelState());
        }
        else if(m_ePanelState == PanelState.OccupationList)
        {
            m_pLobbyScene.OpenOccupationPanel();
        }
        else if (m_ePanelState == PanelState.ExploreRetrun)
        {
            m_pLobbyScene.OpenExploreFindListPanel(true, LobbyScene_ExploreReturnPanel.Type.Normal, m_pLobbyScene.m_pExploreReturnPanel.GetComponent<LobbyScene_ExploreReturnPanel>().GetPanelState());
        }
		else if (m_ePanelState == PanelState.EquipItem)
		{
            m_pLobbyScene.OpenEquipItemListPanel(m_pLobbyScene.m_pEquipItemListPanel.GetComponent<LobbyScene_EquipItemPanel>().GetPanelState());
        }
        else if (m_ePanelState == PanelState.ProductItem)
        {
            m_pLobbyScene.OpenRoomPanel(m_pLobbyScene.m_pRoomPanel.GetComponent<LobbyScene_RoomPanel>().GetPanelState());
        }
        else if(m_ePanelState == PanelState.AutoExpore)
        {
            m_pLobbyScene.OpenCitizenInfoPanel(LobbyScene_CitizenInfoPanel.PanelState.AutoExpore);
        }
        else if(m_ePanelState == PanelState.AutoExploreResurrection)
        {
            m_pLobbyScene.OpenAutoExplorePanel(LobbyScene_AutoExploreInfoPanel.PanelState.List, m_pLobbyScene.autoExploreResurrectionThema);
        }
	}
}
