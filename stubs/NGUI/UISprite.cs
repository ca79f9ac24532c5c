// Stands in for NGUI's UISprite: a sprite widget naming its picture in an atlas. No picture is loaded, so
// MakePixelPerfect keeps the size it has.
public class UISprite : UIWidget
{
    private UIAtlas m_pAtlas;
    private string m_strSpriteName = string.Empty;
    private float m_fFillAmount = 1f;

    public UIAtlas atlas
    {
        get { return m_pAtlas; }
        set { m_pAtlas = value; }
    }

    public string spriteName
    {
        get { return m_strSpriteName; }
        set { m_strSpriteName = value ?? string.Empty; }
    }

    // The shown share of a filled sprite, 0..1.
    public float fillAmount
    {
        get { return m_fFillAmount; }
        set { m_fFillAmount = value < 0f ? 0f : (value > 1f ? 1f : value); }
    }
}
