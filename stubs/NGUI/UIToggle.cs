// Stands in for NGUI's UIToggle: a check box / radio button. As in NGUI, a value set before the toggle's
// Start only sets startsActive; Start applies it (and notifies). Switching a toggle notifies onChange
// with UIToggle.current = that toggle; switching one on in a group (group != 0) switches the other
// enabled toggles of the group off, and a grouped toggle cannot be switched off by its value unless
// optionCanBeNone.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    // The enabled toggles, among which a group is searched.
    public static readonly List<UIToggle> list = new List<UIToggle>();

    public static UIToggle current;

    public int group;
    public bool startsActive;
    public bool optionCanBeNone;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private bool m_isActive = true;
    private bool m_isToggleStarted;

    public bool value
    {
        get { return m_isToggleStarted ? m_isActive : startsActive; }
        set
        {
            if (!m_isToggleStarted)
            {
                startsActive = value;
            }
            else if (group == 0 || value || optionCanBeNone)
            {
                Set(value, true);
            }
        }
    }

    private void OnEnable()
    {
        if (!list.Contains(this))
        {
            list.Add(this);
        }
    }

    private void OnDisable()
    {
        list.Remove(this);
    }

    private void Start()
    {
        if (m_isToggleStarted)
        {
            return;
        }
        m_isActive = !startsActive;
        m_isToggleStarted = true;
        Set(startsActive, true);
    }

    public void Set(bool state, bool notify)
    {
        if (!m_isToggleStarted)
        {
            m_isActive = state;
            startsActive = state;
            return;
        }
        if (m_isActive == state)
        {
            return;
        }

        if (group != 0 && state)
        {
            for (int i = 0, count = list.Count; i < count;)
            {
                UIToggle toggle = list[i];
                if (toggle != this && toggle.group == group)
                {
                    toggle.Set(false, true);
                }
                if (list.Count != count)
                {
                    count = list.Count;
                    i = 0;
                }
                else
                {
                    i++;
                }
            }
        }

        m_isActive = state;

        // A toggle switched while another one notifies (its group) notifies before it, not inside it.
        if (notify && current == null)
        {
            current = this;
            try
            {
                EventDelegate.Execute(onChange);
            }
            finally
            {
                current = null;
            }
        }
    }
}
