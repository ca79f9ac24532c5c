using UnityEngine;

/// <summary>
/// The one-button dialog with a title and an image (the gold-limit warning).
/// </summary>
public class UI_ImgOk : MonoBehaviour
{
    public enum State
    {
        Normal,
    }

    // Normal is the only state: OK just closes.
    public void Show(string title, string text, string imgName, State state)
    {
        gameObject.SetActive(true);
        transform.Find("Title").GetComponent<UILabel>().text = title;
        transform.Find("Label").GetComponent<UILabel>().text = text;
        transform.Find("Img").GetComponent<UISprite>().spriteName = imgName;
    }

    public void OkBtn()
    {
        transform.parent.GetComponent<UI_FeedbackPanel>().ClosePanel(gameObject);
    }
}
