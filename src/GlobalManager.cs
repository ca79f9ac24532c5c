using System.Collections.Generic;

/// <summary>
/// The game constants (const table: id;value), read as text by name.
/// </summary>
public class GlobalManager
{
    public Dictionary<string, string> m_dConstValue;

    private static GlobalManager m_pInst;

    public GlobalManager()
    {
        m_dConstValue = new Dictionary<string, string>();
    }

    static public GlobalManager GetInst()
    {
        if (m_pInst == null)
            m_pInst = new GlobalManager();
        return m_pInst;
    }

    public void Destroy()
    {
        m_pInst = null;
    }

    /// <summary>
    /// The constant's text. A name missing from the table throws, naming the constant.
    /// </summary>
    public string GetConstValue(string name)
    {
        string value;
        if (!m_dConstValue.TryGetValue(name, out value))
            throw new KeyNotFoundException("GlobalManager: no constant " + name + " in Csv_CN/const");
        return value;
    }
}
