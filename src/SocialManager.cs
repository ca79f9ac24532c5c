using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class SocialManager
{
    public int m_iMyLeaderBoardRank;
    public static SocialManager GetInst() { return default; }
    public string GetUserNameByChannelId(string m_strName) { return default; }
    public void ReportProgress(string p0, int p1, object p2) { }
    public void ReportScore(int m_iPvPBP, string p1, object p2) { }
}
