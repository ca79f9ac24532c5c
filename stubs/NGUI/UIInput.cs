// Stands in for NGUI's UIInput: a text field. Its label shows the value, or defaultText while the value
// is empty; when first used it takes the label's text as defaultText, as NGUI does. A changed value
// notifies onChange and Submit notifies onSubmit, with UIInput.current = this field.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public static UIInput current;

    public UILabel label;
    public int characterLimit;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private string m_strValue = string.Empty;
    private string m_strDefaultText = string.Empty;
    private bool m_isInit;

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
            if (characterLimit > 0 && text.Length > characterLimit)
            {
                text = text.Substring(0, characterLimit);
            }
            if (m_strValue != text)
            {
                m_strValue = text;
                UpdateLabel();
                ExecuteOnChange();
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

    private void Start()
    {
        Init();
    }

    // What pressing Enter does.
    public void Submit()
    {
        if (current == null)
        {
            current = this;
            try
            {
                EventDelegate.Execute(onSubmit);
            }
            finally
            {
                current = null;
            }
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

    private void ExecuteOnChange()
    {
        if (current == null && EventDelegate.IsValid(onChange))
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
