// Stands in for NGUI's UISlider: a bar with a value from 0 to 1.
using UnityEngine;

public class UISlider : MonoBehaviour
{
    private float m_fValue = 1f;

    public float value
    {
        get { return m_fValue; }
        set { m_fValue = Mathf.Clamp01(value); }
    }
}
