/*
 * Builds the play scene in code. A SceneController holds the controller and its web-request
 * component, wired to each other, and the character unit sits at scene root. UI objects the
 * controller or unit use are stored in their fields, and most panels start inactive. Two helpers
 * make prefab assets registered by resource path, a buff-list row for the unit and a citizen card
 * for the controller. Each has the child nodes its component finds by name, and both are kept out
 * of the scene.
 */
using UnityEngine;

public static partial class Scenes
{
    // The play scene: the controller beside its web request, the explorer and its buff list, the ad box,
    // the result, market and reward panels, and the dialogs.
    static void BuildPlayScene()
    {
        GameObject sceneController = Node("SceneController");
        PlayScene_Controller controller = sceneController.AddComponent<PlayScene_Controller>();
        PlayScene_WebRequest webRequest = sceneController.AddComponent<PlayScene_WebRequest>();
        webRequest.m_pPlayScene = controller;
        controller.m_pPlayWebRequest = webRequest;
        controller.m_fStageLength = 10;

        GameObject ui = Node("UI");
        UIGrid buffList = Node<UIGrid>("BuffList", ui);

        // The unit sits at scene root, outside the UI tree, and gets the controller, the buff grid
        // and the row prefab as fields.
        PlayScene_CharacterUnit unit = Node<PlayScene_CharacterUnit>("Char");
        unit.m_pPlayScene = controller;
        unit.m_pBuffListGrid = buffList;
        unit.m_pBuffListContentRes = BuffListContentPrefab();
        controller.m_pChar = unit;

        // The ad box starts hidden, with its price label as a child.
        PlayScene_AdBox adBox = Node<PlayScene_AdBox>("AdBox", ui, false);
        Node<UILabel>("PriceLabel", adBox.gameObject);
        adBox.m_pPlayScene = controller;
        controller.m_pAdBox = adBox;

        GameObject resultPanel = Node("ResultPanel", ui, false);
        GameObject nowGoods = Node("NowGoods", resultPanel);
        Node<UILabel>("GoldLabel", nowGoods);
        Node<UILabel>("RubyLabel", nowGoods);
        Node<UILabel>("GetGoldLabel", resultPanel);
        Node<UILabel>("GetRubyLabel", resultPanel);
        // Both revival buttons are built inactive inside the inactive result panel, so showing the
        // panel alone leaves them hidden.
        Node<UiButton>("RevivalBtn", resultPanel, false);
        Node<UiButton>("AdRevivalBtn", resultPanel, false);
        // The grid and the card prefab go to the controller together; the prefab is an asset, not
        // a child of the grid.
        controller.m_pCharacterGrid = Node<UIGrid>("CharacterGrid", resultPanel);
        controller.m_pCharacterContentRes = CharacterContentPrefab();
        controller.m_pResultPanel = resultPanel;

        controller.m_pMarketPanel = Node("MarketPanel", ui, false);
        // The reward-result and feedback panels come from shared helpers, built under the same UI
        // root.
        controller.m_pRewardResultPanel = RewardResultPanel(ui);

        controller.m_pFeedBackPanel = FeedbackPanel(ui);

        // The missiles the monsters shoot (MissileManager's resource names).
        Prefab("Missile/Missile_Spit");
        Prefab("Missile/Missile_Bullet");
    }

    // A row of the buff list (PlayScene_BuffListContent).
    static GameObject BuffListContentPrefab()
    {
        GameObject prefab = Prefab("Obj/Play/BuffListContent");
        prefab.AddComponent<UISprite>();
        PlayScene_BuffListContent content = prefab.AddComponent<PlayScene_BuffListContent>();
        Node<UISprite>("Sprite", prefab);
        // Only the slider is stored in the row component's field; the plain Sprite child is there
        // by name only.
        content.m_pSlider = Node<UISlider>("Slider", prefab);
        return prefab;
    }

    // The card of a rescued citizen (PlayScene_CharacterContent).
    static GameObject CharacterContentPrefab()
    {
        GameObject prefab = Prefab("Obj/Play/CharacterContent");
        prefab.AddComponent<UISprite>();
        PlayScene_CharacterContent content = prefab.AddComponent<PlayScene_CharacterContent>();

        // Node<T> returns the component, so .gameObject gives the parent for the five look layers.
        GameObject citizenImg = Node<UISprite>("CitizenImg", prefab).gameObject;
        Node<UISprite>("Body", citizenImg);
        Node<UISprite>("Hair", citizenImg);
        Node<UISprite>("Face", citizenImg);
        Node<UISprite>("Suit", citizenImg);
        Node<UISprite>("Mask", citizenImg);

        Node<UILabel>("Name", prefab);
        Node<UILabel>("Job", prefab);
        Node<UISprite>("JobIcon", prefab);
        Node<UILabel>("PollutionLabel", prefab);

        content.m_pPollutionLevelGrid = Node<UIGrid>("PollutionLevelGrid", prefab);

        // PollutionLevel is its own prefab asset, not a child of the card, and is reached through
        // m_pPollutionLevel.
        GameObject pollutionLevel = Prefab("Obj/Play/PollutionLevel");
        pollutionLevel.AddComponent<UISprite>();
        content.m_pPollutionLevel = pollutionLevel;

        return prefab;
    }
}
