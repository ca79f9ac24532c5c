/*
 * Builds the dialog subtree that every scene adds under its UI root, and wires each
 * UI_FeedbackPanel field to its child, so scene code reaches each dialog through that component
 * rather than by a path.
 */
using UnityEngine;

public static partial class Scenes
{
    // The dialog tree every scene holds (loading, Ok, OkCancel, ImgOk); returns its UI_FeedbackPanel.
    // The dialogs start closed; a scene controller opens them through the returned panel.
    public static UI_FeedbackPanel FeedbackPanel(GameObject parent)
    {
        UI_FeedbackPanel feedbackPanel = Node<UI_FeedbackPanel>("FeedbackPanel", parent);
        GameObject root = feedbackPanel.gameObject;

        // The false argument leaves each dialog node closed, while the Label, Title and Img
        // children inside are added without it, so opening a dialog only needs its own node
        // activated.
        feedbackPanel.m_pBlackBack = Node("BlackBack", root, false);

        feedbackPanel.m_pLoadingPanel = Node("LoadingPanel", root, false);
        Node<UILabel>("Label", feedbackPanel.m_pLoadingPanel);

        // The Ok, OkCancel and ImgOk dialogs each carry their own component, but the panel keeps
        // only their GameObjects.
        feedbackPanel.m_pOkPanel = Node<UI_Ok>("OkPanel", root, false).gameObject;
        Node<UILabel>("Label", feedbackPanel.m_pOkPanel);

        feedbackPanel.m_pOkCancelPanel = Node<UI_OkCancel>("OkCancelPanel", root, false).gameObject;
        Node<UILabel>("Label", feedbackPanel.m_pOkCancelPanel);
        Node<UISprite>("Img", feedbackPanel.m_pOkCancelPanel);

        feedbackPanel.m_pImgOkPanel = Node<UI_ImgOk>("ImgOkPanel", root, false).gameObject;
        Node<UILabel>("Title", feedbackPanel.m_pImgOkPanel);
        Node<UILabel>("Label", feedbackPanel.m_pImgOkPanel);
        Node<UISprite>("Img", feedbackPanel.m_pImgOkPanel);

        feedbackPanel.m_pStarterPackagePanel = Node("StarterPackagePanel", root, false);

        return feedbackPanel;
    }
}
