using UnityEngine;

public static partial class Scenes
{
    // The dialog tree every scene holds (loading, Ok, OkCancel, ImgOk); returns its UI_FeedbackPanel.
    public static UI_FeedbackPanel FeedbackPanel(GameObject parent)
    {
        return null;
    }
}
