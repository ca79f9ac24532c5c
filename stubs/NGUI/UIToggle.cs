// Stands in for NGUI's UIToggle: a check box or a tab. As in NGUI, a value set before the toggle's Start
// only sets startsActive, which Start applies (notifying). A change notifies onChange with
// UIToggle.current = this toggle; switching one on in a group (group != 0) switches its siblings of that
// group off, and a grouped toggle is not switched off by its value.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    public static UIToggle current;

    public int group;
    public bool startsActive;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private bool m_isActive;
    private bool m_isStartApplied;

    public bool value
    {
        get { return m_isStartApplied ? m_isActive : startsActive; }
        set
        {
            if (!m_isStartApplied)
            {
                startsActive = value;
            }
            else if (group == 0 || value)
            {
                Set(value);
            }
        }
    }

    private void Start()
    {
        m_isStartApplied = true;
        m_isActive = !startsActive;
        Set(startsActive);
    }

    private void Set(bool state)
    {
        if (m_isActive == state)
        {
            return;
        }
        if (group != 0 && state && transform.parent != null)
        {
            foreach (UIToggle sibling in transform.parent.GetComponentsInChildren<UIToggle>(true))
            {
                if (sibling != this && sibling.group == group && sibling.m_isStartApplied)
                {
                    sibling.Set(false);
                }
            }
        }
        m_isActive = state;
        if (current == null)
        {
            current = this;
            EventDelegate.Execute(onChange);
            current = null;
        }
    }
}
