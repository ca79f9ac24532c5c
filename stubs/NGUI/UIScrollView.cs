// Stands in for NGUI's UIScrollView: a clipped view that scrolls its children. Nothing is measured here,
// so the content is taken to fit the view: every drag amount shows the content from its start, i.e.
// the view goes back to the place it had when it woke. The drag amount asked for is kept.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    private Vector3 m_vStartPosition;
    private bool m_isStartKept;
    private Vector2 m_vDragAmount;

    // The last drag amount set (0,0: top left), each 0..1.
    public Vector2 dragAmount
    {
        get { return m_vDragAmount; }
    }

    private void Awake()
    {
        KeepStart();
    }

    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        KeepStart();
        m_vDragAmount = new Vector2(Clamp01(x), Clamp01(y));
        transform.localPosition = m_vStartPosition;
    }

    public void ResetPosition()
    {
        SetDragAmount(0f, 0f, false);
        SetDragAmount(0f, 0f, true);
    }

    private void KeepStart()
    {
        if (!m_isStartKept)
        {
            m_isStartKept = true;
            m_vStartPosition = transform.localPosition;
        }
    }

    private static float Clamp01(float value)
    {
        return value < 0f ? 0f : (value > 1f ? 1f : value);
    }
}
