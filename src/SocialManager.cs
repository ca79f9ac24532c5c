using System;
using System.Collections.Generic;
using ChemiJson;
using UnityEngine;

/// <summary>
/// Leaderboards and achievements of the platform's game service: the scores and progress
/// reported (the best per board or achievement), the player's rank, and the nicknames of the
/// channel ids shown on the boards (user/getNameByChannels). GetInst gives the platform's kind.
/// </summary>
public class SocialManager
{
    public int m_iMyLeaderBoardRank;
    public Dictionary<string, string> m_dUserNameByChannelId;
    public Dictionary<string, long> m_dReportedScore;
    public Dictionary<string, int> m_dReportedProgress;

    private static SocialManager m_pInst;

    public SocialManager()
    {
        m_dUserNameByChannelId = new Dictionary<string, string>();
        m_dReportedScore = new Dictionary<string, long>();
        m_dReportedProgress = new Dictionary<string, int>();
    }

    static public SocialManager GetInst()
    {
        if (m_pInst == null)
        {
#if UNITY_ANDROID
            m_pInst = new SocialManagerAndroid();
#elif UNITY_IOS
            m_pInst = new SocialManageriOS();
#else
            m_pInst = new SocialManager();
#endif
        }
        return m_pInst;
    }

    public void Destroy()
    {
        m_pInst = null;
    }

    protected bool IsAuthenticated()
    {
        return Social.localUser != null && Social.localUser.authenticated;
    }

    /// <summary>
    /// Records a score on a leaderboard (the best one is kept). The callback, when given, is told
    /// whether the player is signed in to the game service, as the report needs it.
    /// </summary>
    public void ReportScore(int score, string leaderBoardId, Action<bool> callback)
    {
        long best;
        if (!m_dReportedScore.TryGetValue(leaderBoardId, out best) || score > best)
            m_dReportedScore[leaderBoardId] = score;

        if (callback != null)
            callback(IsAuthenticated());
    }

    /// <summary>
    /// Records an achievement's progress in percent (the highest is kept), as ReportScore.
    /// </summary>
    public void ReportProgress(string achievementId, int progress, Action<bool> callback)
    {
        int best;
        if (!m_dReportedProgress.TryGetValue(achievementId, out best) || progress > best)
            m_dReportedProgress[achievementId] = progress;

        if (callback != null)
            callback(IsAuthenticated());
    }

    /// <summary>
    /// user/getNameByChannels: "userNameByChannelId", an object of channel id to nickname, and
    /// "myLeaderBoardRank" (0 or missing: not ranked) - field names from the members. The names
    /// are added to those known.
    /// </summary>
    public void ParseUserNameByChannels(JsonObjectCollection data)
    {
        JsonObjectCollection names = data["userNameByChannelId"] as JsonObjectCollection;
        if (names != null)
        {
            for (int i = 0; i < names.Count; i++)
            {
                if (names[i].GetValue() != null)
                    m_dUserNameByChannelId[names[i].GetName()] = names[i].GetValue().ToString();
            }
        }

        m_iMyLeaderBoardRank = data.GetInt("myLeaderBoardRank", 0);
    }

    /// <summary>
    /// The nickname of a channel id, or the id itself when its name is not known.
    /// </summary>
    public string GetUserNameByChannelId(string channelId)
    {
        string name;
        if (channelId != null && m_dUserNameByChannelId.TryGetValue(channelId, out name))
            return name;
        return channelId;
    }
}
