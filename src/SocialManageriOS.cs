#if UNITY_IOS
/// <summary>
/// Game Center leaderboards, as SocialManagerAndroid.
/// </summary>
public class SocialManageriOS : SocialManager
{
    public string m_strShowLeaderBoardId;

    public void ShowLeaderboard(string leaderBoardId)
    {
        if (IsAuthenticated())
        {
            m_strShowLeaderBoardId = leaderBoardId;
            return;
        }
        if (UnityEngine.Social.localUser == null)
            return;

        UnityEngine.Social.localUser.Authenticate(delegate (bool success, string message)
        {
            if (success)
                m_strShowLeaderBoardId = leaderBoardId;
        });
    }
}
#endif
