using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class LanguageManager
{
    public Dictionary<string, string> m_dChinese;
    public Dictionary<string, string> m_dKorean;
    public void Destroy() { }
    public string GetBaseLanguage() { return default; }
    public static LanguageManager GetInst() { return default; }
    public string GetText(string p0) { return default; }
    public string GetText(string p0, string p1) { return default; }
    public void SetBaseLanguage(string p0) { }
}
