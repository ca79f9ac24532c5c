#if UNITY_ANDROID
/// <summary>
/// Google Play Games leaderboards: the service shows a board on its own screen.
/// </summary>
public class SocialManagerAndroid : SocialManager
{
    public void ShowLeaderboard(string leaderBoardId)
    {
        GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderBoardId);
    }
}
#endif
