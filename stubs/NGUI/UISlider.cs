// Stands in for NGUI's UISlider: a bar whose value (0..1) changes notify onChange with UISlider.current
// = this slider while it is active.
using System.Collections.Generic;
using UnityEngine;

public class UISlider : MonoBehaviour
{
    public static UISlider current;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    private float m_fValue = 1f;

    public float value
    {
        get { return m_fValue; }
        set
        {
            float clamped = value < 0f ? 0f : (value > 1f ? 1f : value);
            if (m_fValue == clamped)
            {
                return;
            }
            m_fValue = clamped;
            if (current == null && enabled && gameObject.activeInHierarchy)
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
}
