#if UNITY_ANDROID
/// <summary>
/// Google Play Games leaderboards. The service's own screen is not rebuilt: showing a board
/// signs the player in when needed and keeps the board shown in m_strShowLeaderBoardId.
/// </summary>
public class SocialManagerAndroid : SocialManager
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
