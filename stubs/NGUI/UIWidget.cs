// Stands in for NGUI's UIWidget: the base of labels and sprites. It keeps the widget's colour and size;
// nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    private Color m_vColor = Color.white;
    private int m_iWidth = 100;
    private int m_iHeight = 100;

    public Color color
    {
        get { return m_vColor; }
        set { m_vColor = value; }
    }

    public float alpha
    {
        get { return m_vColor.a; }
        set { m_vColor.a = value; }
    }

    public virtual int width
    {
        get { return m_iWidth; }
        set { m_iWidth = value < 0 ? 0 : value; }
    }

    public virtual int height
    {
        get { return m_iHeight; }
        set { m_iHeight = value < 0 ? 0 : value; }
    }

    // As NGUI: snaps the position to whole pixels and the scale to 1 (keeping its sign).
    public virtual void MakePixelPerfect()
    {
        Vector3 position = transform.localPosition;
        position.x = (float)System.Math.Round(position.x);
        position.y = (float)System.Math.Round(position.y);
        position.z = (float)System.Math.Round(position.z);
        transform.localPosition = position;

        Vector3 scale = transform.localScale;
        transform.localScale = new Vector3(scale.x < 0f ? -1f : 1f, scale.y < 0f ? -1f : 1f, 1f);
    }
}
