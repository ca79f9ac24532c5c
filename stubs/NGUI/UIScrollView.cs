// Stands in for NGUI's UIScrollView: nothing is measured or clipped here; the drag amount asked for is kept
// (0,0: the start of the content).
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public Vector2 dragAmount;

    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        dragAmount = new Vector2(x, y);
    }

    public void ResetPosition()
    {
        SetDragAmount(0f, 0f, false);
    }
}
