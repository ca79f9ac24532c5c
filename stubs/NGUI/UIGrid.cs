// Stands in for NGUI's UIGrid: lays its children out in cells of cellWidth x cellHeight, in child order
// (or by name), from the top left: along x (Horizontal) or down y (Vertical), maxPerLine to a line
// (0: one line). Inactive children are skipped when hideInactive. Lays out at Start, on Reposition(),
// and on the next Update after repositionNow = true.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public enum Sorting
    {
        None,
        Alphabetic,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;

    private bool m_isReposition;

    public bool repositionNow
    {
        get { return m_isReposition; }
        set
        {
            if (value)
            {
                m_isReposition = true;
                enabled = true;
            }
        }
    }

    private void Start()
    {
        Reposition();
    }

    private void Update()
    {
        if (m_isReposition)
        {
            Reposition();
        }
    }

    // The children the grid lays out, in layout order.
    public List<Transform> GetChildList()
    {
        List<Transform> children = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!hideInactive || child.gameObject.activeSelf)
            {
                children.Add(child);
            }
        }
        if (sorting == Sorting.Alphabetic)
        {
            children.Sort((a, b) => string.CompareOrdinal(a.gameObject.name, b.gameObject.name));
        }
        return children;
    }

    public void Reposition()
    {
        m_isReposition = false;
        List<Transform> children = GetChildList();
        int x = 0;
        int y = 0;
        for (int i = 0; i < children.Count; i++)
        {
            Transform child = children[i];
            Vector3 position = child.localPosition;
            if (arrangement == Arrangement.Horizontal)
            {
                position.x = cellWidth * x;
                position.y = -cellHeight * y;
            }
            else
            {
                position.x = cellWidth * y;
                position.y = -cellHeight * x;
            }
            child.localPosition = position;

            x++;
            if (maxPerLine > 0 && x >= maxPerLine)
            {
                x = 0;
                y++;
            }
        }
    }
}
