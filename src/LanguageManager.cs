using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The texts of the game by id, in Korean and Chinese, and the player's base language.
/// </summary>
public class LanguageManager
{
    private const string BASE_LANGUAGE_KEY = "BaseLanguage";

    // The CN build's language when the player has chosen none.
    private const string DEFAULT_LANGUAGE = "ChineseTraditional";

    public Dictionary<string, string> m_dKorean;
    public Dictionary<string, string> m_dChinese;

    private static LanguageManager m_pInst;

    public LanguageManager()
    {
        m_dKorean = new Dictionary<string, string>();
        m_dChinese = new Dictionary<string, string>();
    }

    static public LanguageManager GetInst()
    {
        if (m_pInst == null)
            m_pInst = new LanguageManager();
        return m_pInst;
    }

    public void Destroy()
    {
        m_pInst = null;
    }

    /// <summary>
    /// The language chosen in the language panel (Korean, ChineseTraditional, English, German,
    /// Turkish, Portuguese, Spanish, Russian, French, Japanese), kept in PlayerPrefs.
    /// </summary>
    public string GetBaseLanguage()
    {
        return PlayerPrefs.GetString(BASE_LANGUAGE_KEY, DEFAULT_LANGUAGE);
    }

    public void SetBaseLanguage(string language)
    {
        PlayerPrefs.SetString(BASE_LANGUAGE_KEY, language);
    }

    /// <summary>
    /// The text of the base language, or the id itself when there is none. The tables hold only a
    /// Korean and a Chinese column: Korean reads the Korean texts, every other language the
    /// Chinese ones (the CN build's text column). A trailing carriage return left by the CRLF
    /// tables is dropped.
    /// </summary>
    public string GetText(string id)
    {
        Dictionary<string, string> texts = GetBaseLanguage().Equals("Korean") ? m_dKorean : m_dChinese;

        string text;
        if (id == null || !texts.TryGetValue(id, out text) || text == null)
            return id;

        return text.TrimEnd('\r');
    }

    /// <summary>
    /// GetText(id) with {0} replaced by the argument.
    /// </summary>
    public string GetText(string id, string arg)
    {
        return GetText(id).Replace("{0}", arg);
    }
}
