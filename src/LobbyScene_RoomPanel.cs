/*
 * Fills the panel for the floor selected in LobbyScene_Controller when OpenPanel is called with
 * that floor's type. It writes the title and level, rebuilds the info rows from the row prefab,
 * lists each slot's worker as read from the room's slot objects, and shows the gate, create or
 * cure section. The buttons pass requests to the controller's web request object through
 * m_pLobbyScene, which only OpenPanel sets. ClosePanel hides the panel together with the black
 * background.
 */
using UnityEngine;
using UnityEngine.UI.ReuseGridExtensions;

/// <summary>
/// The panel of the selected open floor: name and level, its info rows, who works in each slot,
/// and the part of its room type (gate HP, gold time, the mutations being cured).
/// </summary>
public class LobbyScene_RoomPanel : MonoBehaviour
{
    // Same numbers as LobbyScene_Room.RoomType.
    public enum PanelState
    {
        /// <summary>
        /// OpenPanel only checks Gate, Create and Cure; Live and Product get only the common parts.
        /// </summary>
        Live = 1,
        Create = 2,
        Gate = 3,
        Product = 4,
        Cure = 5,
    }

    public UIReuseGrid m_pMutationReuseGrid;
    public UIGrid m_pInfoGrid;
    public GameObject m_pRoomInfoContent;

    LobbyScene_Controller m_pLobbyScene;
    PanelState m_ePanelState = PanelState.Live;

    public void OpenPanel(PanelState state)
    {
        // The controller is found by object name each time the panel opens; the button handlers
        // use this stored reference.
        m_pLobbyScene = GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>();
        m_ePanelState = state;
        gameObject.SetActive(true);

        LobbyScene_Room room = m_pLobbyScene.m_pSelectRoom;
        RoomManager.RoomFloorData floorData = room.m_pFloorData;
        RoomManager.RoomLevelData levelData = RoomManager.GetInst().GetRoomNowLevelData(floorData);

        transform.Find("Title").GetComponent<UILabel>().text = LanguageManager.GetInst().GetText("ROOM_NAME_" + floorData.m_iShelterRoomId);
        transform.Find("Level").GetComponent<UILabel>().text = "Lv." + floorData.m_iLevel;

        // Info rows: the slots of every floor, the HP of the gate.
        for (int i = m_pInfoGrid.transform.childCount - 1; i >= 0; i--)
        {
            // Old rows are destroyed immediately, last child first, so Reposition below lays out
            // only the new rows.
            DestroyImmediate(m_pInfoGrid.transform.GetChild(i).gameObject);
        }
        AddInfo(LobbyScene_RoomInfoContent.Type.Slot, levelData.m_iSlotCount);
        if (state == PanelState.Gate)
        {
            AddInfo(LobbyScene_RoomInfoContent.Type.Hp, levelData.m_iHp);
        }
        m_pInfoGrid.Reposition();

        // One line per slot with its worker.
        System.Text.StringBuilder slots = new System.Text.StringBuilder();
        // Reads the room's slot objects rather than the floor data, so it shows what the room last
        // drew. The loop ends at the first index where GetSlot returns null. Two slots give "1 :
        // name" and "2 : " followed by the empty text, on two lines.
        for (int i = 0; room.GetSlot(i) != null; i++)
        {
            // The line break goes only between entries, so the text has no trailing newline.
            if (i != 0)
            {
                slots.AppendLine();
            }
            LobbyScene_RoomSlot slot = room.GetSlot(i);
            slots.Append((i + 1) + " : " + (slot.m_pCharacterOwn != null ? slot.m_pCharacterOwn.m_pData.m_strName : LanguageManager.GetInst().GetText("SLOT_EMPTY")));
        }
        transform.Find("SlotList").GetComponent<UILabel>().text = slots.ToString();

        transform.Find("GateBack").gameObject.SetActive(state == PanelState.Gate);
        transform.Find("CreateBack").gameObject.SetActive(state == PanelState.Create);
        transform.Find("CureBack").gameObject.SetActive(state == PanelState.Cure);

        if (state == PanelState.Gate)
        {
            int nowHp = SceneTransManager.GetInst().GetGateHp();
            // The repair price is the missing HP times GATE_REPAIR_PRICE_PER_HP from the
            // constants. With max 100, now 70 and price 5, it is 150. int.Parse throws if the
            // constant is not an integer.
            int repairGold = (levelData.m_iHp - nowHp) * int.Parse(GlobalManager.GetInst().GetConstValue("GATE_REPAIR_PRICE_PER_HP"));
            transform.Find("GateBack/Hp").GetComponent<UILabel>().text = nowHp + "/" + levelData.m_iHp;
            transform.Find("GateBack/RepairGold").GetComponent<UILabel>().text = repairGold.ToString();
        }
        else if (state == PanelState.Create)
        {
            int remainTime = m_pLobbyScene.GetCreateRemainTime();
            // Uses the same ready rule as LobbyScene_Room.UpdateCreateTime: zero or less shows the
            // ready text.
            transform.Find("CreateBack/Time").GetComponent<UILabel>().text = remainTime > 0 ? SubUtill.GetStringTimeBySecond(remainTime) : LanguageManager.GetInst().GetText("CREATE_GOLD_READY");
            // The gold shown comes from RoomManager's total production amount, not from this
            // floor's level data.
            transform.Find("CreateBack/Gold").GetComponent<UILabel>().text = RoomManager.GetInst().GetTotalProductionAmount().ToString();
        }
        else if (state == PanelState.Cure)
        {
            // The mutations in this floor's slots.
            m_pMutationReuseGrid.ClearItem(false);
            // Only occupied slots become cells. Items are added with false and then drawn together
            // by UpdateAllCellData.
            for (int i = 0; room.GetSlot(i) != null; i++)
            {
                CharacterManager.CharacterOwn mutation = room.GetSlot(i).m_pCharacterOwn;
                if (mutation != null)
                {
                    LobbyScene_MutationListContent.MutationListItemCellData data = new LobbyScene_MutationListContent.MutationListItemCellData();
                    data.m_pCharacterOwn = mutation;
                    m_pMutationReuseGrid.AddItem(data, false);
                }
            }
            m_pMutationReuseGrid.UpdateAllCellData();
        }
    }

    void AddInfo(LobbyScene_RoomInfoContent.Type type, int value)
    {
        // Each row is a new copy of the m_pRoomInfoContent prefab under the grid.
        GameObject row = NGUITools.AddChild(m_pInfoGrid.gameObject, m_pRoomInfoContent);
        row.GetComponent<LobbyScene_RoomInfoContent>().Init(type, value);
    }

    public PanelState GetPanelState()
    {
        return m_ePanelState;
    }

    public void UpgradeBtn()
    {
        // Only sends the request; the panel is not redrawn here.
        m_pLobbyScene.m_pLobbyWebRequest.UpgradeFloor();
    }

    public void RepairBtn()
    {
        m_pLobbyScene.m_pLobbyWebRequest.RepairGateReq();
    }

    public void CreateGoldBtn()
    {
        // Gold is requested only once the timer has run out, the same test that shows the ready
        // text.
        if (m_pLobbyScene.GetCreateRemainTime() <= 0)
        {
            m_pLobbyScene.m_pLobbyWebRequest.CreateGold();
        }
    }

    public void ClosePanel()
    {
        // Looks the controller up again instead of using m_pLobbyScene, so closing works even if
        // OpenPanel never ran.
        GameObject.Find("SceneController").GetComponent<LobbyScene_Controller>().m_pBlackBG.SetActive(false);
        gameObject.SetActive(false);
    }
}
