/*
 * Builds the login scene's object tree in code: a SceneController object carries the controller
 * and its web-request component, each given a reference to the other. A UI root then holds a
 * RootPanel with the main screen and several panels that start inactive. Panels the controller
 * drives are stored in its fields, and the other nodes carry only their components.
 */
using UnityEngine;

public static partial class Scenes
{
    static void BuildLoginScene()
    {
        GameObject sceneController = Node("SceneController");
        LoginScene_Controller controller = sceneController.AddComponent<LoginScene_Controller>();
        LoginScene_WebRequest webRequest = sceneController.AddComponent<LoginScene_WebRequest>();
        // The link goes both ways, so the request component can report back to the controller and
        // the controller can start requests.
        webRequest.m_pLoginScene = controller;
        controller.m_pLoginWebRequest = webRequest;

        GameObject uiRoot = Node("UI");
        controller.m_pRootPanel = Node("RootPanel", uiRoot);

        controller.m_pMain = Node("Main", controller.m_pRootPanel);
        Node<UISprite>("Title", controller.m_pMain);
        Node<UILabel>("Version", controller.m_pMain);
        Node("Global", Node("Copyright", controller.m_pMain));
        controller.m_pStateLabel = Node<UILabel>("StateLabel", controller.m_pMain);
        Node<BoxCollider>("BackGround", controller.m_pMain).enabled = false;
        // ProvisionBack starts inactive, so its two toggles stay hidden, though active themselves,
        // until this parent is switched on.
        GameObject provisionBack = Node("ProvisionBack", controller.m_pMain, false);
        Node<UIToggle>("Provision1", provisionBack);
        Node<UIToggle>("Provision2", provisionBack);

        controller.m_pWarning = Node("Warning", controller.m_pRootPanel, false);
        controller.m_pWarning.AddComponent<UISprite>();

        controller.m_pRegistPanel = Node("RegistPanel", controller.m_pRootPanel, false);
        controller.m_pNickNameInput = Node<UIInput>("NickNameInput", controller.m_pRegistPanel);
        // The input's label is a child label, so typed text shows there.
        controller.m_pNickNameInput.label = Node<UILabel>("Label", controller.m_pNickNameInput.gameObject);
        // Each nickname edit calls OnNickInputed through the input's onChange list.
        EventDelegate.Add(controller.m_pNickNameInput.onChange, controller.OnNickInputed);

        controller.m_pSelectLoginTypePanel = Node("SelectLoginTypePanel", controller.m_pRootPanel, false);
        controller.m_pAndroidPermissionCheckPanel = Node("AndroidPermissionCheckPanel", controller.m_pRootPanel, false);

        // The feedback panel hangs under the UI root, not RootPanel, so hiding RootPanel leaves it
        // alone.
        controller.m_pFeedBackPanel = FeedbackPanel(uiRoot);
    }
}
