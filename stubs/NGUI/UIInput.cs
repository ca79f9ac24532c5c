// Stands in for NGUI's UIInput: a text field. Its label shows the value, or defaultText while the value is
// empty; when first used it takes the label's text as defaultText, as NGUI does. A changed value notifies
// onChange (not again while it runs).
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private string m_strValue = string.Empty;
    private string m_strDefaultText = string.Empty;
    private bool m_isInit;
    private bool m_isNotifying;

    public string value
    {
        get
        {
            Init();
            return m_strValue;
        }
        set
        {
            Init();
            string text = value ?? string.Empty;
            if (m_strValue == text)
            {
                return;
            }
            m_strValue = text;
            UpdateLabel();
            if (!m_isNotifying)
            {
                m_isNotifying = true;
                EventDelegate.Execute(onChange);
                m_isNotifying = false;
            }
        }
    }

    public string defaultText
    {
        get
        {
            Init();
            return m_strDefaultText;
        }
        set
        {
            Init();
            m_strDefaultText = value ?? string.Empty;
            UpdateLabel();
        }
    }

    private void Init()
    {
        if (m_isInit || label == null)
        {
            return;
        }
        m_isInit = true;
        m_strDefaultText = label.text;
        UpdateLabel();
    }

    private void UpdateLabel()
    {
        if (label != null)
        {
            label.text = string.IsNullOrEmpty(m_strValue) ? m_strDefaultText : m_strValue;
        }
    }
}
