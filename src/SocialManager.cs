using System;
using System.Collections.Generic;
using ChemiJson;
using UnityEngine;

/// <summary>
/// Leaderboards and achievements of the platform's game service: scores and progress reported to it,
/// the player's rank, and the nicknames of the channel ids shown on the boards
/// (user/getNameByChannels). GetInst gives the platform's kind.
/// </summary>
public class SocialManager
{
    public int m_iMyLeaderBoardRank;
    public Dictionary<string, string> m_dUserNameByChannelId;

    private static SocialManager m_pInst;

    public SocialManager()
    {
        m_dUserNameByChannelId = new Dictionary<string, string>();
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

    public void ReportScore(int score, string leaderBoardId, Action<bool> callback)
    {
        Social.ReportScore(score, leaderBoardId, callback);
    }

    // progress in percent.
    public void ReportProgress(string achievementId, int progress, Action<bool> callback)
    {
        Social.ReportProgress(achievementId, progress, callback);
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
