// Stands in for NGUI's UIGrid: Reposition lays the active children out in their order, one under the
// other, cellHeight apart. Nothing is drawn.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellHeight = 100f;

    public void Reposition()
    {
        int row = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.gameObject.activeSelf)
            {
                child.localPosition = new Vector3(0f, -cellHeight * row++, 0f);
            }
        }
    }
}
