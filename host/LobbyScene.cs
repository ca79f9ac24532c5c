/*
 * Builds the lobby scene entirely in code. It loads or creates the atlases, adds the scene
 * controller and its linked web-request component, the camera, the shelter roots and the templates
 * the controller instantiates, and then fills the UI root panel by panel. Each Lobby helper
 * creates one panel or row template and assigns references on the controller or on the panel's
 * component. Private fields are set through LobbySerialize, the way the inspector would set them.
 * Row templates are made before the panels that take them, and the dialogs come last. Object names
 * are the ones path lookups, such as the host's show, input and toggle commands, walk.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI.ReuseGridExtensions;

public static partial class Scenes
{
    /// <summary>
    /// The lobby: SceneController (LobbyScene_Controller, LobbyScene_WebRequest), the camera, the
    /// floors' root and the elevator, the PvP controller, and under the UI root the goods and alarm
    /// bar, the black background, every lobby panel (closed) and the dialogs. The rooms and the
    /// citizens are made by the controller's Start from the prefabs registered here.
    /// </summary>
    static void BuildLobbyScene()
    {
        // Each call either returns an atlas already loaded from Resources or creates one on a new
        // prefab at that path. The thumbnail atlas is only passed on to the mail rows.
        UIAtlas itemAtlas = LobbyAtlas("Atlas/ItemAtlas");
        UIAtlas invenAtlas = LobbyAtlas("Atlas/InvenAtlas");
        UIAtlas lobbyAtlas = LobbyAtlas("Atlas/LobbyAtlas");
        UIAtlas thumbnailAtlas = LobbyAtlas("Atlas/ThumbnailAtlas");

        GameObject sceneController = Node("SceneController");
        LobbyScene_Controller controller = sceneController.AddComponent<LobbyScene_Controller>();
        LobbyScene_WebRequest webRequest = sceneController.AddComponent<LobbyScene_WebRequest>();
        // The controller and the web-request component sit on the same object and hold references
        // to each other.
        webRequest.m_pLobbyScene = controller;
        controller.m_pLobbyWebRequest = webRequest;
        controller.m_pItemAtlas = itemAtlas;
        controller.m_pInvenAtlas = invenAtlas;
        controller.m_pLobbyAtlas = lobbyAtlas;

        // An orthographic size of 5 is half the view height, so the camera shows 10 world units
        // vertically.
        Node<Camera>("Main Camera").orthographicSize = 5f;

        // The shelter: the floors are made under Rooms by the controller.
        controller.m_pRooms = Node("Rooms");
        LobbyScene_Elevator elevator = Node<LobbyScene_Elevator>("Elevator");
        elevator.m_pCar = Node("Car", elevator.gameObject);
        controller.m_pLobbyElevator = elevator;

        // The room and citizen templates are built here, and the controller's Start instantiates
        // them under Rooms.
        controller.m_pRoomRes = LobbyRoomPrefab();
        controller.m_pCharacterUnitRes = LobbyCharacterUnitPrefab();
        controller.m_pLobbyRandomAdBoxRes = Prefab("Obj/Lobby/RandomAdBox");
        controller.m_pLobbyRandomAdBoxRes.AddComponent<UISprite>().spriteName = "lobby_adbox";
        GameObject cureEffect = Prefab("Effect/CureEffect");
        cureEffect.AddComponent<UISprite>().spriteName = "effect_cure";

        GameObject uiRoot = Node("UIRoot");   // no space: the host's input and toggle paths cannot hold one
        LobbyBasicPanel(controller, uiRoot);
        // The black background and the guide finger are created closed, each with a named sprite.
        controller.m_pBlackBG = Node("BlackBG", uiRoot, false);
        controller.m_pBlackBG.AddComponent<UISprite>().spriteName = "black_bg";
        controller.m_pGuideFocus = Node("GuideFocus", uiRoot, false);
        controller.m_pGuideFocus.AddComponent<UISprite>().spriteName = "guide_finger";

        // Rows the panels instantiate.
        GameObject itemListContent = LobbyItemListContentPrefab();
        GameObject unlockItemContent = LobbyUnlockFloorItemContentPrefab(itemAtlas, invenAtlas);
        controller.m_pUnlockFloorItemContentRes = unlockItemContent;
        controller.m_pUnlockFloorJobContentRes = LobbyUnlockFloorJobContentPrefab();

        // Each helper appends its panels to the UI root, so this order is the sibling order that
        // show prints.
        LobbyInventoryPanel(controller, uiRoot, itemListContent);
        LobbyExploreReturnPanel(controller, uiRoot, itemListContent);
        LobbyEquipItemPanel(controller, uiRoot, itemListContent);
        LobbyRoomPanel(controller, uiRoot);
        LobbyCitizenPanels(controller, uiRoot);
        LobbyExplorePanels(controller, uiRoot);
        LobbyRewardPanels(controller, uiRoot);
        LobbyMenuPanels(controller, uiRoot, lobbyAtlas, itemAtlas, thumbnailAtlas);
        LobbyItemPanels(controller, uiRoot, unlockItemContent);
        LobbyCollectionPanels(controller, uiRoot, unlockItemContent, itemAtlas, invenAtlas, lobbyAtlas);
        LobbyPvP(controller, uiRoot);
        LobbyTutorialPrefab();

        // The dialogs are built after all panels, so FeedbackPanel is the last child of UIRoot.
        // The banish confirmation is then nested inside it, closed, with two labels.
        controller.m_pFeedBackPanel = FeedbackPanel(uiRoot);
        UI_BanishOkCancel banish = Node<UI_BanishOkCancel>("BanishOkCancel", controller.m_pFeedBackPanel.gameObject, false);
        Node<UILabel>("Label1", banish.gameObject);
        Node<UILabel>("Label2", banish.gameObject);
        controller.m_pBanishOkCancel = banish;
    }

    // What the inspector sets on a component's private serialized field.
    static void LobbySerialize(object target, string fieldName, object value)
    {
        // The name must match a field declared on the component's own type, or a public inherited
        // one. Otherwise GetField returns null and the SetValue call throws.
        target.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    // An atlas asset (a name, no image), made once and shared by the scenes.
    static UIAtlas LobbyAtlas(string path)
    {
        // An atlas is reused only if the loaded resource already has a UIAtlas component;
        // otherwise a new prefab is made at that path.
        GameObject atlas = Resources.Load<GameObject>(path);
        if (atlas != null && atlas.GetComponent<UIAtlas>() != null)
        {
            return atlas.GetComponent<UIAtlas>();
        }
        return Prefab(path).AddComponent<UIAtlas>();
    }

    // A panel of the UI root, closed at start.
    static GameObject LobbyPanel(string name, GameObject parent)
    {
        return Node(name, parent, false);
    }

    static void LobbyLabels(GameObject parent, params string[] names)
    {
        // One label child per name, in the order given.
        for (int i = 0; i < names.Length; i++)
        {
            Node<UILabel>(names[i], parent);
        }
    }

    // "Scroll View" (UIScrollView) holding "Table" (UITable), as the lists scroll their rows.
    static UITable LobbyScrollTable(GameObject panel)
    {
        return Node<UITable>("Table", Node<UIScrollView>("Scroll View", panel).gameObject);
    }

    static UIReuseGrid LobbyReuseGrid(GameObject panel, GameObject cell)
    {
        // Like LobbyScrollTable, but the grid is given the cell template it repeats for each row.
        UIReuseGrid grid = Node<UIReuseGrid>("Grid", Node<UIScrollView>("Scroll View", panel).gameObject);
        grid.m_cell = cell;
        return grid;
    }

    // ItemImg (frame) with Img (icon) and Count, as the reward icons are drawn.
    static void LobbyItemImg(GameObject parent)
    {
        GameObject itemImg = Node<UISprite>("ItemImg", parent).gameObject;
        Node<UISprite>("Img", itemImg);
        Node<UILabel>("Count", itemImg);
    }

    static GameObject LobbyRoomPrefab()
    {
        // The room template holds Name and Level labels, a Lock with a closed UnlockAble, and an
        // Open part with Slots. Open also holds a closed Gate (Hp, closed Damaged) and a closed
        // Create section with a production-time label.
        GameObject room = Prefab("Obj/Lobby/Room");
        room.AddComponent<LobbyScene_Room>();
        room.AddComponent<BoxCollider>();
        LobbyLabels(room, "Name", "Level");
        GameObject roomLock = Node("Lock", room);
        Node("UnlockAble", roomLock, false);
        GameObject open = Node("Open", room);
        Node("Slots", open);
        GameObject gate = Node("Gate", open, false);
        Node<UILabel>("Hp", gate);
        Node("Damaged", gate, false);
        GameObject create = Node("Create", open, false);
        Node<UILabel>("Time", create);
        UI_EventObject createEvent = Node<UI_EventObject>("EventObject", create);
        // The production event object shows its text through a TextMesh on its own object and
        // follows only the PRODUCTION_COIN bonus type.
        createEvent.meshText = createEvent.gameObject.AddComponent<TextMesh>();
        createEvent.list_EventType.Add(BonusEventType.PRODUCTION_COIN);
        Node("UpgradeEffect", room, false);
        return room;
    }

    static GameObject LobbyCharacterUnitPrefab()
    {
        GameObject unitObj = Prefab("Obj/Lobby/CharacterUnit");
        LobbyScene_CharacterUnit unit = unitObj.AddComponent<LobbyScene_CharacterUnit>();
        unitObj.AddComponent<BoxCollider>();
        Node<UILabel>("Name", unitObj);
        // Body holds five sprite layers added in the order Skin, Face, Hair, Suit, Mask, which is
        // also their sibling order.
        unit.m_pBody = Node("Body", unitObj);
        Node<UISprite>("Skin", unit.m_pBody);
        Node<UISprite>("Face", unit.m_pBody);
        Node<UISprite>("Hair", unit.m_pBody);
        Node<UISprite>("Suit", unit.m_pBody);
        Node<UISprite>("Mask", unit.m_pBody);
        unit.m_pRandomEventIcon = Node("RandomEventIcon", unitObj, false);
        unit.m_pRandomEventIcon.AddComponent<UISprite>().spriteName = "lobby_icon_event";
        // The closed TextMesh node has its own TextMesh plus an OutLine child with a second one.
        // TextMeshOutLine is added after both exist and is what the unit references.
        GameObject textObj = Node("TextMesh", unitObj, false);
        textObj.AddComponent<TextMesh>();
        Node<TextMesh>("OutLine", textObj);
        unit.m_pTextMesh = textObj.AddComponent<TextMeshOutLine>();
        return unitObj;
    }

    static void LobbyBasicPanel(LobbyScene_Controller controller, GameObject uiRoot)
    {
        // Unlike the panels made through LobbyPanel, the basic bar and most of its children are
        // created open.
        controller.m_pBasicPanel = Node("BasicPanel", uiRoot);
        GameObject goods = Node("Goods", controller.m_pBasicPanel);
        LobbyLabels(goods, "Gold", "Ruby", "Fuel", "BanishPoint");
        Node<UILabel>("CitizenCount", controller.m_pBasicPanel);
        GameObject storageBtn = Node("StorageBtn", controller.m_pBasicPanel);
        Node<UILabel>("Count", storageBtn);
        Node("New", storageBtn, false);
        Node("CollectionEventBtn", controller.m_pBasicPanel, false);
        Node("CollectionRewardBtn", controller.m_pBasicPanel, false);
        Node("MapBtn", controller.m_pBasicPanel);
        UI_EventObject exploreEvent = Node<UI_EventObject>("ExploreEvent", controller.m_pBasicPanel);
        exploreEvent.lbText = Node<UILabel>("Label", exploreEvent.gameObject);
        exploreEvent.list_EventType.Add(BonusEventType.EXPLORE_GOLD);
        exploreEvent.list_EventType.Add(BonusEventType.EXPLORE_EXP);

        controller.m_pLobbyAlarm = Node<LobbyScene_AlarmList>("AlarmList", controller.m_pBasicPanel);
        // The alarm list gets one closed child per name of LobbyScene_AlarmList.Type, in the order
        // Enum.GetNames returns (by value), each with a Count label.
        string[] alarms = System.Enum.GetNames(typeof(LobbyScene_AlarmList.Type));
        for (int i = 0; i < alarms.Length; i++)
        {
            Node<UILabel>("Count", Node(alarms[i], controller.m_pLobbyAlarm.gameObject, false));
        }
    }

    static GameObject LobbyItemListContentPrefab()
    {
        // The row shows the item image, its name, and closed nodes for the count, fuel event,
        // selection mark and the decompose and equip buttons.
        GameObject row = Prefab("Obj/Lobby/ItemListContent");
        row.AddComponent<LobbyScene_ItemListContent>();
        LobbyItemImg(row);
        Node<UILabel>("Name", row);
        Node<UILabel>("Count", Node("CountBack", row, false));
        Node<UILabel>("Label", Node("FuelEvent", row, false));
        Node("Select", row, false);
        Node("DecomposeBtn", row, false);
        Node("EquipBtn", row, false);
        return row;
    }

    static GameObject LobbyUnlockFloorItemContentPrefab(UIAtlas itemAtlas, UIAtlas invenAtlas)
    {
        GameObject row = Prefab("Obj/Lobby/UnlockFloorItemContent");
        row.AddComponent<UISprite>();
        LobbyScene_UnlockFloorItemContent content = row.AddComponent<LobbyScene_UnlockFloorItemContent>();
        // The unlock row is given the item and inventory atlases directly. Its scroll view,
        // description label and limited-event marker are private fields, so they are set by name
        // below.
        content.m_pItemAtlas = itemAtlas;
        content.m_pInvenAtlas = invenAtlas;
        Node<UILabel>("Count", row);
        Node<UISprite>("Sprite", row);
        UIScrollView descView = Node<UIScrollView>("DescView", row);
        // These strings must match the component's private field names exactly, or LobbySerialize
        // throws.
        LobbySerialize(content, "sc_View", descView);
        LobbySerialize(content, "lb_Desc", Node<UILabel>("Desc", descView.gameObject));
        LobbySerialize(content, "go_EventLimited", Node("EventLimited", row, false));
        return row;
    }

    static GameObject LobbyUnlockFloorJobContentPrefab()
    {
        GameObject row = Prefab("Obj/Lobby/UnlockFloorJobContent");
        row.AddComponent<LobbyScene_UnlockFloorJobContent>();
        LobbyLabels(row, "Count", "JobName");
        Node<UISprite>("JobIcon1", row);
        Node<UISprite>("JobIcon2", row);
        return row;
    }

    static void LobbyInventoryPanel(LobbyScene_Controller controller, GameObject uiRoot, GameObject itemListContent)
    {
        controller.m_pItemListPanel = LobbyPanel("ItemListPanel", uiRoot);
        LobbyScene_InventoryPanel inventory = controller.m_pItemListPanel.AddComponent<LobbyScene_InventoryPanel>();
        // The inventory gets its scroll table and the shared item row template to fill it.
        inventory.m_pItemListTable = LobbyScrollTable(controller.m_pItemListPanel);
        inventory.m_pItemListContent = itemListContent;
        inventory.m_pBundleBtn = Node("BundleBtn", controller.m_pItemListPanel);
        inventory.m_pBundleBack = Node("BundlesBack", controller.m_pItemListPanel, false);
        Node<UILabel>("Label", inventory.m_pBundleBack);
        Node<UILabel>("Label", Node("OkBtn", inventory.m_pBundleBack));
        Node<UISprite>("Sprite", inventory.m_pBundleBack);

        // The category tabs, one group; the whole list is the first shown.
        GameObject showGrid = Node("ShowGrid", controller.m_pItemListPanel);
        // Tab index i becomes ShowType value i, so TotalBtn is 0 and BotBtn is 4. The array order
        // must follow the enum's order.
        string[] tabs = { "TotalBtn", "WeaponBtn", "SuitBtn", "MaskBtn", "BotBtn" };
        for (int i = 0; i < tabs.Length; i++)
        {
            UIToggle toggle = Node<UIToggle>(tabs[i], showGrid);
            // Toggles sharing a non-zero group act as one choice, so only one tab is on at a time.
            // startsActive makes TotalBtn the selected one.
            toggle.group = 1;
            toggle.startsActive = (i == 0);
            toggle.gameObject.AddComponent<LobbyScene_ItemListShow>().m_eShowType = (LobbyScene_ItemListShow.ShowType)i;
            // Every tab reports its changes to the same inventory handler.
            EventDelegate.Add(toggle.onChange, inventory.SelectToggle);
        }

        GameObject upgradeBtn = Node("UpgradeBtn", controller.m_pItemListPanel);
        LobbyLabels(Node("Upgrade", upgradeBtn), "NowCount", "NextCount", "Ruby");
        Node("Max", upgradeBtn, false);
        Node<UILabel>("Count", controller.m_pItemListPanel);

        // The decompose list gets only a scroll table, with no panel component.
        controller.m_pDecomposeItemListPanel = LobbyPanel("DecomposeItemListPanel", uiRoot);
        LobbyScrollTable(controller.m_pDecomposeItemListPanel);
    }

    static void LobbyExploreReturnPanel(LobbyScene_Controller controller, GameObject uiRoot, GameObject itemListContent)
    {
        controller.m_pExploreReturnPanel = LobbyPanel("ExploreReturnPanel", uiRoot);
        LobbyScene_ExploreReturnPanel explore = controller.m_pExploreReturnPanel.AddComponent<LobbyScene_ExploreReturnPanel>();
        // The explore-return panel fills the same kind of table with the shared item row.
        explore.m_pItemListTable = LobbyScrollTable(controller.m_pExploreReturnPanel);
        explore.m_pItemListContent = itemListContent;
        LobbyLabels(controller.m_pExploreReturnPanel, "Name", "Mutations");
        Node("Empty", controller.m_pExploreReturnPanel, false);
        GameObject sellsBack = Node("SellsBack", controller.m_pExploreReturnPanel);
        Node<UISprite>("Sprite", sellsBack).spriteName = "lobby_icon_gold";
        Node<UILabel>("Label", sellsBack);
    }

    static void LobbyEquipItemPanel(LobbyScene_Controller controller, GameObject uiRoot, GameObject itemListContent)
    {
        controller.m_pEquipItemListPanel = LobbyPanel("EquipItemListPanel", uiRoot);
        LobbyScene_EquipItemPanel equip = controller.m_pEquipItemListPanel.AddComponent<LobbyScene_EquipItemPanel>();
        // The equip panel also uses the shared item row, plus an Equipped label and a closed
        // UnEquipBtn.
        equip.m_pItemListTable = LobbyScrollTable(controller.m_pEquipItemListPanel);
        equip.m_pItemListContent = itemListContent;
        Node<UILabel>("Equipped", controller.m_pEquipItemListPanel);
        Node("UnEquipBtn", controller.m_pEquipItemListPanel, false);
    }

    static GameObject LobbyMutationListContentPrefab()
    {
        // Each call creates a separate mutation row template, so the room panel's cure list and
        // the mutation list panel get different ones.
        GameObject cell = Prefab("Obj/Lobby/MutationListContent");
        cell.AddComponent<LobbyScene_MutationListContent>();
        LobbyLabels(cell, "Name", "Pollution", "CureTime");
        Node<UISprite>("CitizenImg", cell);
        Node("EntryBtn", cell, false);
        Node("BanishBtn", cell, false);
        Node("CureBtn", cell, false);
        Node("ChangeBtn", cell, false);
        return cell;
    }

    static void LobbyRoomPanel(LobbyScene_Controller controller, GameObject uiRoot)
    {
        controller.m_pRoomPanel = LobbyPanel("RoomPanel", uiRoot);
        LobbyScene_RoomPanel roomPanel = controller.m_pRoomPanel.AddComponent<LobbyScene_RoomPanel>();
        LobbyLabels(controller.m_pRoomPanel, "Title", "Level", "SlotList");
        // The room info rows are a template with a sprite, a component and a Label, added to
        // InfoGrid.
        roomPanel.m_pInfoGrid = Node<UIGrid>("InfoGrid", controller.m_pRoomPanel);
        roomPanel.m_pRoomInfoContent = Prefab("Obj/Lobby/RoomInfoContent");
        roomPanel.m_pRoomInfoContent.AddComponent<UISprite>();
        roomPanel.m_pRoomInfoContent.AddComponent<LobbyScene_RoomInfoContent>();
        Node<UILabel>("Label", roomPanel.m_pRoomInfoContent);
        LobbyLabels(Node("GateBack", controller.m_pRoomPanel, false), "Hp", "RepairGold");
        LobbyLabels(Node("CreateBack", controller.m_pRoomPanel, false), "Time", "Gold");
        GameObject cureBack = Node("CureBack", controller.m_pRoomPanel, false);
        // The closed CureBack holds a reuse grid of mutation rows.
        roomPanel.m_pMutationReuseGrid = LobbyReuseGrid(cureBack, LobbyMutationListContentPrefab());
    }

    static void LobbyCitizenPanels(LobbyScene_Controller controller, GameObject uiRoot)
    {
        // Citizen rows show Name, Level, Hp, Rp and Job, plus a closed Working marker.
        GameObject citizenCell = Prefab("Obj/Lobby/CitizenListContent");
        citizenCell.AddComponent<LobbyScene_CitizenListContent>();
        LobbyLabels(citizenCell, "Name", "Level", "Hp", "Rp", "Job");
        Node("Working", citizenCell, false);

        controller.m_pCitizenListPanel = LobbyPanel("CitizenListPanel", uiRoot);
        LobbyScene_CitizenListPanel citizenList = controller.m_pCitizenListPanel.AddComponent<LobbyScene_CitizenListPanel>();
        citizenList.m_pReuseGrid = LobbyReuseGrid(controller.m_pCitizenListPanel, citizenCell);
        Node<UILabel>("Title", controller.m_pCitizenListPanel);
        Node("AllBanishBtn", controller.m_pCitizenListPanel, false);
        Node("Empty", controller.m_pCitizenListPanel, false);

        controller.m_pMutationListPanel = LobbyPanel("MutationListPanel", uiRoot);
        LobbyScene_MutationListPanel mutationList = controller.m_pMutationListPanel.AddComponent<LobbyScene_MutationListPanel>();
        mutationList.m_pReuseGrid = LobbyReuseGrid(controller.m_pMutationListPanel, LobbyMutationListContentPrefab());
        Node<UILabel>("Title", controller.m_pMutationListPanel);
        Node("Empty", controller.m_pMutationListPanel, false);

        // The prepare-buff row template, with a closed Select marker and a closed GetEffect label,
        // is kept by the citizen info panel below.
        GameObject prepareBuffContent = Prefab("Obj/Lobby/PrepareBuffContent");
        prepareBuffContent.AddComponent<LobbyScene_PrepareBuffContent>();
        Node<UISprite>("Icon", prepareBuffContent);
        Node<UILabel>("Count", prepareBuffContent);
        Node("Select", prepareBuffContent, false);
        Node<UILabel>("GetEffect", prepareBuffContent, false);

        controller.m_pCitizenInfoPanel = LobbyPanel("CitizenInfoPanel", uiRoot);
        LobbyScene_CitizenInfoPanel citizenInfo = controller.m_pCitizenInfoPanel.AddComponent<LobbyScene_CitizenInfoPanel>();
        LobbyLabels(controller.m_pCitizenInfoPanel, "Name", "Level", "Hp", "Rp", "Job");
        // The name input sits under a closed ChangeNameBack, so its host path is
        // UIRoot/CitizenInfoPanel/ChangeNameBack/Input. Its Label child is set as the label the
        // input draws its text on.
        UIInput nameInput = Node<UIInput>("Input", Node("ChangeNameBack", controller.m_pCitizenInfoPanel, false));
        nameInput.label = Node<UILabel>("Label", nameInput.gameObject);
        Node("ChangeCitizenBack", controller.m_pCitizenInfoPanel, false);
        GameObject levelUpBack = Node("LevelUpBack", controller.m_pCitizenInfoPanel);
        Node<UILabel>("FailCount", levelUpBack);
        Node<UILabel>("Success", levelUpBack, false);
        citizenInfo.m_pExploreBack = Node("ExploreBack", controller.m_pCitizenInfoPanel, false);
        Node<UIGrid>("Grid", citizenInfo.m_pExploreBack);
        LobbyLabels(citizenInfo.m_pExploreBack, "GachaGold", "Gold");
        citizenInfo.m_pPrepareBuffContent = prepareBuffContent;

        controller.m_pBanishPointPanel = LobbyPanel("BanishPointPanel", uiRoot);
        controller.m_pBanishPointPanel.AddComponent<LobbyScene_BanishPointPanel>();
        LobbyLabels(controller.m_pBanishPointPanel, "Point", "PlusPoint");

        controller.m_pOccupationCitizenListPanel = LobbyPanel("OccupationCitizenListPanel", uiRoot);
        // The occupation citizen list has labels only; the OccupationPanel after it has no
        // component.
        controller.m_pOccupationCitizenListPanel.AddComponent<LobbyScene_OccuaptionCitizenPanel>();
        LobbyLabels(controller.m_pOccupationCitizenListPanel, "Ap", "Dp", "Fuel", "List");

        controller.m_pOccupationPanel = LobbyPanel("OccupationPanel", uiRoot);
        LobbyLabels(controller.m_pOccupationPanel, "Fuel", "Ap");
    }

    static void LobbyExplorePanels(LobbyScene_Controller controller, GameObject uiRoot)
    {
        controller.m_pMapSelectPanel = LobbyPanel("MapSelectPanel", uiRoot);
        LobbyLabels(controller.m_pMapSelectPanel, "MapList", "SelectMap");
        // The explore-type event follows the same two bonus types as the basic bar's ExploreEvent.
        UI_EventObject_ExploreTypeSelect exploreEvent = Node<UI_EventObject_ExploreTypeSelect>("ExploreTypeEvent", controller.m_pMapSelectPanel);
        exploreEvent.lbText = Node<UILabel>("Label", exploreEvent.gameObject);
        exploreEvent.list_EventType.Add(BonusEventType.EXPLORE_GOLD);
        exploreEvent.list_EventType.Add(BonusEventType.EXPLORE_EXP);

        controller.m_pAutoExplorePanel = LobbyPanel("AutoExplorePanel", uiRoot);
        controller.m_pAutoExplorePanel.AddComponent<LobbyScene_AutoExploreInfoPanel>();
        LobbyLabels(controller.m_pAutoExplorePanel, "Title", "List");
        Node("Empty", controller.m_pAutoExplorePanel, false);

        controller.m_pAutoExploreListPanel = LobbyPanel("AutoExploreListPanel", uiRoot);
        Node<UILabel>("List", controller.m_pAutoExploreListPanel);
        Node("Empty", controller.m_pAutoExploreListPanel, false);

        controller.m_pBoxRewardInfoPanel = LobbyPanel("BoxRewardInfoPanel", uiRoot);
        controller.m_pBoxRewardInfoPanel.AddComponent<LobbyScene_BoxRewardInfoPanel>();
        Node<UILabel>("Label", controller.m_pBoxRewardInfoPanel);

        controller.m_pMissionPanel = LobbyPanel("MissionPanel", uiRoot);
        LobbyScene_MissionPanel mission = controller.m_pMissionPanel.AddComponent<LobbyScene_MissionPanel>();
        // The mission panel keeps its grid as a GameObject, not as the UIGrid component.
        mission.m_pMissionGrid = Node<UIGrid>("Grid", Node<UIScrollView>("Scroll View", controller.m_pMissionPanel).gameObject).gameObject;
        mission.m_pMissionContent = Prefab("Obj/Lobby/MissionContent");
        mission.m_pMissionContent.AddComponent<LobbyScene_MissionContent>();
        LobbyLabels(mission.m_pMissionContent, "Title", "Progress");
        Node("Complete", Node("Reward", mission.m_pMissionContent), false);
        Node("Empty", controller.m_pMissionPanel, false);
        LobbyLabels(controller.m_pMissionPanel, "GuideStep", "ClearCount");
    }

    static void LobbyRewardPanels(LobbyScene_Controller controller, GameObject uiRoot)
    {
        // The shared reward result panel is built by RewardResultPanel, and only its GameObject is
        // stored.
        controller.m_pRewardResultPanel = RewardResultPanel(uiRoot).gameObject;

        controller.m_pProductItemResultPanel = LobbyPanel("ProductItemResultPanel", uiRoot);
        LobbyItemImg(controller.m_pProductItemResultPanel);
        Node<UILabel>("Name", controller.m_pProductItemResultPanel);

        controller.m_pItemRecipeListPanel = LobbyPanel("ItemRecipeListPanel", uiRoot);
        Node<UILabel>("List", controller.m_pItemRecipeListPanel);

        // The market panel is a template with Gold and Ruby labels, not a child of the UI root.
        controller.m_pMarketPanelRes = Prefab("Obj/Lobby/MarketPanel");
        LobbyLabels(controller.m_pMarketPanelRes, "Gold", "Ruby");
    }

    static void LobbyMenuPanels(LobbyScene_Controller controller, GameObject uiRoot, UIAtlas lobbyAtlas, UIAtlas itemAtlas, UIAtlas thumbnailAtlas)
    {
        // Settings, its toggles saved through the panel on every change.
        controller.m_pSettingPanel = LobbyPanel("SettingPanel", uiRoot);
        LobbyScene_SettingPanel setting = controller.m_pSettingPanel.AddComponent<LobbyScene_SettingPanel>();
        LobbyLabels(controller.m_pSettingPanel, "MyNickName", "ClientVer", "ChannelId");
        Node("LeaderboardBtn", controller.m_pSettingPanel, false);
        Node("AchievementBtn", controller.m_pSettingPanel, false);
        Node<UILabel>("Label", Node("CouponBtn", controller.m_pSettingPanel));
        Node<UISprite>("Sprite", Node("NationBtn", controller.m_pSettingPanel));
        GameObject menuGrid2 = Node("MenuGrid2", controller.m_pSettingPanel);
        LobbyLabels(Node("SocialMappingBtn", menuGrid2), "Label", "MappingAble");
        Node<UILabel>("Language", Node("LanguageBtn", menuGrid2));
        GameObject menuGrid1 = Node("MenuGrid1", controller.m_pSettingPanel);
        // Each setting becomes a named node holding a toggle called Btn. For example, the sound
        // toggle's path is UIRoot/SettingPanel/MenuGrid1/BgmSound/Btn.
        string[] settings = { "BgmSound", "EffectSound", "Push", "InGameUI", "FixJoyStick" };
        for (int i = 0; i < settings.Length; i++)
        {
            UIToggle toggle = Node<UIToggle>("Btn", Node(settings[i], menuGrid1));
            // As the prefs read them when never saved: all on but the fixed joystick.
            toggle.startsActive = settings[i] != "FixJoyStick";
            // InGameUI shows Left and Right markers, while the others show On and Off, all created
            // closed.
            if (settings[i] == "InGameUI")
            {
                Node("Left", toggle.gameObject, false);
                Node("Right", toggle.gameObject, false);
            }
            else
            {
                Node("On", toggle.gameObject, false);
                Node("Off", toggle.gameObject, false);
            }
            // Every settings toggle reports its changes to the same panel handler.
            EventDelegate.Add(toggle.onChange, setting.SelectToggle);
        }

        controller.m_pLanguagePanel = LobbyPanel("LanguagePanel", uiRoot);
        controller.m_pLanguagePanel.AddComponent<LobbyScene_LanguagePanel>();
        Node("KoreaLanguageGrid", controller.m_pLanguagePanel, false);
        Node("GlobalLanguageGrid", controller.m_pLanguagePanel, false);

        controller.m_pNationSelectPanel = LobbyPanel("NationSelectPanel", uiRoot);
        controller.m_pNationSelectPanel.AddComponent<LobbyScene_FlagSelectPanel>();
        Node<UISprite>("NowFlag", controller.m_pNationSelectPanel);
        Node<UILabel>("NowNation", controller.m_pNationSelectPanel);

        controller.m_pCouponPanel = LobbyPanel("CouponPanel", uiRoot);
        controller.m_pCouponPanel.AddComponent<LobbyScene_CouponPanel>();
        // Coupon, promo code and account mapping panels each hold inputs with labels, for example
        // UIRoot/CouponPanel/Input for the host's input command.
        LobbyInput(controller.m_pCouponPanel, "Input");

        controller.m_pPromoCodeInputPanel = LobbyPanel("PromoCodeInputPanel", uiRoot);
        LobbyInput(controller.m_pPromoCodeInputPanel, "Input");
        controller.m_pMappingRegistPanel = LobbyPanel("MappingRegistPanel", uiRoot);
        LobbyInput(controller.m_pMappingRegistPanel, "IdInput");
        LobbyInput(controller.m_pMappingRegistPanel, "PwInput");
        controller.m_pMappingLoginPanel = LobbyPanel("MappingLoginPanel", uiRoot);
        LobbyInput(controller.m_pMappingLoginPanel, "IdInput");
        LobbyInput(controller.m_pMappingLoginPanel, "PwInput");

        controller.m_pCreditsPanel = LobbyPanel("CreditsPanel", uiRoot);
        controller.m_pDailyRewardPanel = LobbyPanel("DailyRewardPanel", uiRoot);
        Node<UILabel>("Day", controller.m_pDailyRewardPanel);
        Node("Received", controller.m_pDailyRewardPanel, false);

        controller.m_pGuideListPanel = LobbyPanel("GuideListPanel", uiRoot);
        controller.m_pGuideListPanel.AddComponent<LobbyScene_GuideListPanel>();
        Node<UILabel>("Step", controller.m_pGuideListPanel);
        Node("RewardBtn", controller.m_pGuideListPanel, false);

        // Mail, one row per post.
        controller.m_pStoragePanel = LobbyPanel("StoragePanel", uiRoot);
        LobbyScene_StoragePanel storage = controller.m_pStoragePanel.AddComponent<LobbyScene_StoragePanel>();
        storage.m_pStorageListTable = LobbyScrollTable(controller.m_pStoragePanel);
        // Each mail row gets all three atlases it may draw an icon from.
        storage.m_pStorageContent = Prefab("Obj/Lobby/StorageContent");
        storage.m_pStorageContent.AddComponent<UISprite>();
        LobbyScene_StorageContent storageContent = storage.m_pStorageContent.AddComponent<LobbyScene_StorageContent>();
        storageContent.m_pLobbyAtlas = lobbyAtlas;
        storageContent.m_pItemAtlas = itemAtlas;
        storageContent.m_pThumbnailAtlas = thumbnailAtlas;
        LobbyLabels(storage.m_pStorageContent, "Title", "Message", "Count", "SendUser");
        Node<UISprite>("Img", Node<UISprite>("ItemImg", storage.m_pStorageContent).gameObject);
        Node("DeleteBtn", storage.m_pStorageContent);
        Node<UILabel>("Label", Node("OkBtn", storage.m_pStorageContent));

        // Leaderboard rows.
        controller.m_pTotalRankPanel = LobbyPanel("TotalRankPanel", uiRoot);
        LobbyScene_TotalRankPanel rank = controller.m_pTotalRankPanel.AddComponent<LobbyScene_TotalRankPanel>();
        // The top ranks scroll in a grid, while the player's own rank has a separate grid outside
        // the scroll view.
        rank.m_pTopRankGrid = Node<UIGrid>("Grid", Node<UIScrollView>("Scroll View", controller.m_pTotalRankPanel).gameObject);
        rank.m_pMyRankGrid = Node<UIGrid>("MyRankGrid", controller.m_pTotalRankPanel);
        rank.m_pRankInfoContent = Prefab("Obj/Lobby/RankInfoContent");
        // Rank rows carry a BoxCollider and Rank, Name and Value labels.
        rank.m_pRankInfoContent.AddComponent<BoxCollider>();
        LobbyLabels(rank.m_pRankInfoContent, "Rank", "Name", "Value");
        Node<UISprite>("Sprite", rank.m_pRankInfoContent);
        Node("FilterTypeListPanel", controller.m_pTotalRankPanel, false);
        Node("NoneMyRankBack", controller.m_pTotalRankPanel, false);
    }

    static void LobbyInput(GameObject parent, string name)
    {
        UIInput input = Node<UIInput>(name, parent);
        // The Label child becomes the input's label.
        input.label = Node<UILabel>("Label", input.gameObject);
    }

    static void LobbyItemPanels(LobbyScene_Controller controller, GameObject uiRoot, GameObject unlockItemContent)
    {
        controller.m_pItemRecipeGetPanel = LobbyPanel("ItemRecipeGetPanel", uiRoot);
        controller.m_pItemRecipeGetPanel.AddComponent<LobbyScene_ItemRecipeGetPanel>();
        LobbyLabels(controller.m_pItemRecipeGetPanel, "Label", "AbilityName", "AbilityValue");
        Node<UISprite>("Img", Node<UISprite>("ItemImg", controller.m_pItemRecipeGetPanel).gameObject);

        GameObject explainObj = LobbyPanel("ItemExplainPanel", uiRoot);
        // The item explain panel is stored both as a controller field and through four private
        // fields set by name. Its condition rows reuse the unlock item row template.
        controller.itemExplainPanel = explainObj.AddComponent<LobbyScene_ItemExplainPanel>();
        LobbySerialize(controller.itemExplainPanel, "go_ItemConditionThemaContent", unlockItemContent);
        LobbySerialize(controller.itemExplainPanel, "sp_BG", Node<UISprite>("BG", explainObj));
        LobbySerialize(controller.itemExplainPanel, "lb_Desc", Node<UILabel>("Desc", explainObj));
        LobbySerialize(controller.itemExplainPanel, "gr_Item", Node<UIGrid>("Grid", explainObj));

        controller.m_pUnLockRoomPanel = LobbyPanel("UnLockRoomPanel", uiRoot);
        Node<UIGrid>("Grid", controller.m_pUnLockRoomPanel);
        Node<UILabel>("Title", controller.m_pUnLockRoomPanel);
        // UnlockBtn starts with a closed Able marker.
        Node("Able", Node("UnlockBtn", controller.m_pUnLockRoomPanel), false);
    }

    static void LobbyCollectionPanels(LobbyScene_Controller controller, GameObject uiRoot, GameObject unlockItemContent, UIAtlas itemAtlas, UIAtlas invenAtlas, UIAtlas lobbyAtlas)
    {
        // The collection event title row shows a title and the remaining time.
        GameObject title = Prefab("Obj/CollectionEvent/CollectionEventTitle");
        title.AddComponent<CollectionEventTitleContent>();
        LobbyLabels(title, "Label_Title", "Label_RemainTimeValue");

        GameObject eventContent = Prefab("Obj/CollectionEvent/CollectionEventContent");
        CollectionEventContent eventComponent = eventContent.AddComponent<CollectionEventContent>();
        LobbyItemImg(eventContent);
        Node<UILabel>("ItemDesc", eventContent);
        Node<UILabel>("Label", Node("ResiveButton", eventContent));
        Node<UIGrid>("Grid", eventContent);
        // The event row's item template and atlases are private fields, set by name.
        LobbySerialize(eventComponent, "go_ItemContent", unlockItemContent);
        LobbySerialize(eventComponent, "m_pLobbyAtlas", lobbyAtlas);
        LobbySerialize(eventComponent, "m_pInvenAtlas", invenAtlas);
        LobbySerialize(eventComponent, "m_pItemAtlas", itemAtlas);

        GameObject characterContent = Prefab("Obj/CollectionReward/CollectionRewardCharacterContent");
        characterContent.AddComponent<CollectionRewardCharacterContent>();
        Node<UILabel>("Label_Name", characterContent);
        GameObject citizenImg = Node<UISprite>("CitizenImg", characterContent).gameObject;
        // The character image stacks five sprite layers in the order Body, Hair, Suit, Mask, Face.
        string[] parts = { "Body", "Hair", "Suit", "Mask", "Face" };
        for (int i = 0; i < parts.Length; i++)
        {
            Node<UISprite>(parts[i], citizenImg);
        }
        LobbyAbilityGrid(characterContent);
        GameObject progress = Node("Button_Progress", characterContent);
        Node<UISprite>("Sprite", progress);
        Node<UILabel>("Label", progress);
        Node("Button_Complete", characterContent, false);
        Node("Block", characterContent, false);

        GameObject rewardContent = Prefab("Obj/CollectionReward/CollectionRewardContent");
        CollectionRewardContent rewardComponent = rewardContent.AddComponent<CollectionRewardContent>();
        Node<UILabel>("Label_Title", Node("Title", rewardContent));
        GameObject bg = Node<UISprite>("BG", rewardContent).gameObject;
        LobbyItemImg(bg);
        Node<UILabel>("ItemDesc", bg);
        Node<UILabel>("Label", Node("ResiveButton", bg));
        Node<UIGrid>("Grid", bg);
        // The reward row component is handed the character row template along with the three
        // atlases.
        LobbySerialize(rewardComponent, "go_Content", characterContent);
        LobbySerialize(rewardComponent, "m_pLobbyAtlas", lobbyAtlas);
        LobbySerialize(rewardComponent, "m_pInvenAtlas", invenAtlas);
        LobbySerialize(rewardComponent, "m_pItemAtlas", itemAtlas);

        // The panels read their tables and make their rows when first shown.
        GameObject eventPanel = LobbyPanel("CollectionEventPanel", uiRoot);
        controller.collectionEventPanel = eventPanel.AddComponent<CollectionEventPanel>();
        LobbyScrollTable(eventPanel);
        // The event panel has a closed RemainNull marker under BackGround.
        Node("RemainNull", Node("BackGround", eventPanel), false);

        GameObject rewardPanel = LobbyPanel("CollectionRewardPanel", uiRoot);
        controller.collectionRewardPanel = rewardPanel.AddComponent<CollectionRewardPanel>();
        LobbyScrollTable(rewardPanel);

        GameObject explainObj = LobbyPanel("CharacterExplainPanel", uiRoot);
        // The character explain panel shows a name, a Body sprite inside CitizenImg, and the same
        // ability grid as the character rows.
        controller.characterExplainPanel = explainObj.AddComponent<CharacterExplainPanel>();
        Node<UILabel>("Name", explainObj);
        Node<UISprite>("Body", Node<UISprite>("CitizenImg", explainObj).gameObject);
        LobbyAbilityGrid(explainObj);
    }

    static void LobbyAbilityGrid(GameObject parent)
    {
        // Four stat nodes, Con, Dex, Str and Luck, each with a Stat label and a Slider sprite.
        GameObject abilityGrid = Node("AbilityGrid", parent);
        string[] stats = { "Con", "Dex", "Str", "Luck" };
        for (int i = 0; i < stats.Length; i++)
        {
            GameObject stat = Node(stats[i], abilityGrid);
            Node<UILabel>("Stat", stat);
            Node<UISprite>("Slider", stat);
        }
    }

    static void LobbyPvP(LobbyScene_Controller controller, GameObject uiRoot)
    {
        // The PvP controller is a root object outside the UI root, but its three panels are closed
        // children of the UI root and are referenced by it.
        LobbyScene_PvPControl pvp = Node<LobbyScene_PvPControl>("PvPController");
        controller.m_pLobbyPvP = pvp;
        pvp.m_pPvPPanel = LobbyPanel("PvPPanel", uiRoot);
        LobbyLabels(pvp.m_pPvPPanel, "Record", "BattlePoint");
        Node("MatchAlarm", pvp.m_pPvPPanel, false);
        pvp.m_pPvPRewardPanel = LobbyPanel("PvPRewardPanel", uiRoot);
        Node<UILabel>("Rank", pvp.m_pPvPRewardPanel);
        pvp.m_pPvPReplayPanel = LobbyPanel("PvPReplayPanel", uiRoot);
        LobbyLabels(pvp.m_pPvPReplayPanel, "Striker", "Result");
    }

    // The tutorial's first step, two pages, as TutorialManager loads it from the lobby's settings.
    static void LobbyTutorialPrefab()
    {
        GameObject step = Prefab("Tutorial/Step1");
        Tutorial_PagePanel pagePanel = step.AddComponent<Tutorial_PagePanel>();
        pagePanel.m_pContentNum = Node<UILabel>("ContentNum", step);
        // The page list is filled in order, Page1 then Page2, and their labels read
        // TUTORIAL_PAGE_1 and TUTORIAL_PAGE_2. Each page starts closed.
        pagePanel.m_lTutorialPageList = new System.Collections.Generic.List<GameObject>();
        for (int i = 1; i <= 2; i++)
        {
            GameObject page = Node("Page" + i, step, false);
            Node<UILabel>("Label", page).text = "TUTORIAL_PAGE_" + i;
            pagePanel.m_lTutorialPageList.Add(page);
        }
        Node("PrevStepBtn", step, false);
    }

    /// <summary>
    /// The reward result panel (closed), shared by the lobby and the play scene's market: its title,
    /// the box, and a grid of reward rows (ItemImg with Img and Count, ItemDesc).
    /// </summary>
    public static LobbyScene_RewardResultPanel RewardResultPanel(GameObject parent)
    {
        // The panel starts closed, and its rows are copies of the RewardContent template.
        LobbyScene_RewardResultPanel reward = Node<LobbyScene_RewardResultPanel>("RewardResultPanel", parent, false);
        Node<UILabel>("Title", reward.gameObject);
        Node<UISprite>("Box", reward.gameObject);
        reward.m_pRewardGrid = Node<UIGrid>("Grid", reward.gameObject);
        reward.m_pRewardContent = Prefab("Obj/Lobby/RewardContent");
        LobbyItemImg(reward.m_pRewardContent);
        Node<UILabel>("ItemDesc", reward.m_pRewardContent);
        // The panel fetches its atlases itself through LobbyAtlas, so a caller outside the lobby
        // only has to give a parent.
        reward.m_pItemAtlas = LobbyAtlas("Atlas/ItemAtlas");
        reward.m_pInvenAtlas = LobbyAtlas("Atlas/InvenAtlas");
        reward.m_pLobbyAtlas = LobbyAtlas("Atlas/LobbyAtlas");
        return reward;
    }
}
