// Stands in for NGUI's UITable: lays its children out in rows of `columns` cells (0: all in one row),
// rows going down (or up). NGUI sizes each cell from the widgets inside; nothing is measured here, so
// every cell is cellWidth x cellHeight plus padding on each side. Inactive children are skipped when
// hideInactive. Lays out at Start, on Reposition(), and on the next Update after repositionNow = true.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
    public enum Direction
    {
        Down,
        Up,
    }

    public enum Sorting
    {
        None,
        Alphabetic,
    }

    public int columns;
    public Direction direction = Direction.Down;
    public Sorting sorting = Sorting.None;
    public bool hideInactive = true;
    public Vector2 padding;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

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
        float stepX = cellWidth + padding.x * 2f;
        float stepY = cellHeight + padding.y * 2f;
        int column = 0;
        int row = 0;
        for (int i = 0; i < children.Count; i++)
        {
            Transform child = children[i];
            Vector3 position = child.localPosition;
            position.x = padding.x + stepX * column;
            position.y = direction == Direction.Down ? -(padding.y + stepY * row) : padding.y + stepY * row;
            child.localPosition = position;

            column++;
            if (columns > 0 && column >= columns)
            {
                column = 0;
                row++;
            }
        }
    }
}
