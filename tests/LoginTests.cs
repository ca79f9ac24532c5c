using UnityEngine;
using Xunit;

public class LoginTests
{
    // L1: the app starts, shows the warning, then the main panel with its version, and logs in.
    [Fact]
    public void StartShowsMainPanelAndLogsIn()
    {
        using (GameRun run = new GameRun().WithExampleAnswers())
        {
            run.Start();
            Assert.Contains("Warning", run.Run("wait 1", "show UI/RootPanel"));
            string main = run.Run("wait 9", "show UI/RootPanel");
            Assert.DoesNotContain("Warning", main);
            Assert.Contains("Title sprite=login_logo_eng", main);
            Assert.Contains("Version label=\"Shipping2 Ver.1.5.6 (190312)\"", main);
            Assert.Contains("StateLabel label=\"" + LanguageManager.GetInst().GetText("TOUCH_SCREEN") + "\"", main);
            Assert.Contains("POST login", run.Requests);
            Assert.Empty(run.m_lExceptions);
        }
    }

    // L1 mistake: without a network the game says so and exits on OK.
    [Fact]
    public void NoNetworkOpensGameExitDialog()
    {
        using (GameRun run = new GameRun().WithExampleAnswers())
        {
            Application.internetReachability = NetworkReachability.NotReachable;
            run.Start();
            Assert.Contains("label=\"NetWork Not Connect\"", run.Run("wait 5", "show UI/FeedbackPanel"));
            Assert.DoesNotContain("POST", run.Requests);
            run.Run("call UI_Ok.OkBtn");
            Assert.True(Application.isQuit);
        }
    }
}
