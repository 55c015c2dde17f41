/*
 * Edits a role that has already logged in and restarts the client, so the next login is a second
 * login of an existing role. That login opens pop-ups in order: check-in, activity, bind-account,
 * then the announcement. The connect window shows while the announcement loads, and the guide
 * starts only after the announcement closes. The test then stops the server while the ranking
 * window is open, and the next request ends in an OK box and a return to the login window. A new
 * login attempt shows the connect window until the unreachable-server tip appears.
 */
using Xunit;

public class ConnectTests
{
    /// <summary>A returning role's login pop-ups (FirstLoginMgr) end with the announcement, loaded from the resource server
    /// behind the connect window; the guide begins only after them. Once the server stops, the loss is told, the way back
    /// to the login window leaves no connect window up, and logging in shows it until the stopped server is found unreachable.</summary>
    [Fact]
    public void The_login_popups_end_with_the_announcement_and_the_connect_window_waits_until_a_lost_server_is_told()
    {
        using (var game = new Game())
        {
            Assert.True(game.EnterTown("returner"), game.host.Screen());
            // The role is changed on the server before the restart, so the new login loads it as
            // an existing role.
            game.World.Find("returner").expr = 5;
            game.Restart();
            Assert.True(game.LogIn("returner"));
            Assert.True(game.host.WaitFor("CheckInWindow/CloseBtn", 600) && game.host.Tap("CheckInWindow/CloseBtn"), game.host.Screen());
            // The guide must not start while the login pop-ups are still being shown.
            Assert.Null(game.host.Find("GuideWindow"));
            Assert.True(game.host.WaitFor("ActivityWindow/CloseBtn") && game.host.Tap("ActivityWindow/CloseBtn"), game.host.Screen());
            Assert.True(game.host.WaitFor("BindAccountBox/CloseBtn") && game.host.Tap("BindAccountBox/CloseBtn"), game.host.Screen());
            // After the bind box closes, the connect window shows while the announcement loads,
            // and it has gone by the time the announcement is up.
            Assert.True(game.WaitForText("ConnectWindow/Label", "Connecting..."), game.host.Screen());
            Assert.True(game.host.WaitFor("AnnouncementWindow/Panel/Content"), game.host.Screen());
            Assert.StartsWith("Welcome to the test server.", game.Label("AnnouncementWindow/Panel/Content"));
            Assert.Null(game.host.Find("ConnectWindow"));
            Assert.Null(game.host.Find("GuideWindow"));
            Assert.True(game.host.Tap("AnnouncementWindow/CloseBtn"));
            Assert.True(game.host.WaitFor("GuideWindow/Tips/Label"), game.host.Screen());
            // Closing the bind box leaves the role's bindR2 at 0.
            Assert.Equal(0, game.World.Find("returner").bindR2);

            Assert.True(game.host.Tap("MainTownWindow/Buttons/Rank"));
            Assert.True(game.host.WaitFor("RankingWindow/List/Grid/Template(Clone)/MoreBtn"), game.host.Screen());
            // The server is stopped only after the ranking list has loaded, so the MoreBtn request
            // is the first one to find the connection lost.
            game.StopServer();
            Assert.True(game.host.Tap("RankingWindow/List/Grid/Template(Clone)/MoreBtn"));
            Assert.True(game.host.WaitFor("ConfirmBox/Type_OK/Confirm"), game.host.Screen());
            Assert.True(game.host.Tap("ConfirmBox/Type_OK/Confirm"));
            Assert.True(game.host.WaitFor("LoginWindow/Announcement/Announcement_Confirm", 300), game.host.Screen());
            Assert.Null(game.host.Find("ConnectWindow"));
            Assert.True(game.host.Tap("LoginWindow/Announcement/Announcement_Confirm") && game.host.Tap("LoginWindow/SdkLoginPanel/LoginBtn"));
            // UICamera.Tap is called directly and the label is read straight after it with no
            // frame advanced, so the connect window must appear on the tap itself.
            Assert.True(UICamera.Tap(game.host.Find("LoginWindow/AccountPanel/StartBtn")));
            Assert.Equal("Connecting...", game.Label("ConnectWindow/Label"));
            // Waits up to 100 frames for the failed connection to take the connect window down.
            for (int i = 0; i < 100 && game.host.Find("ConnectWindow") != null; i++)
                game.host.Frames(1);
            Assert.Null(game.host.Find("ConnectWindow"));
            Assert.Contains(TipsManager.Instance.shown, t => t.msg.Contains("Cannot reach the server."));
            Assert.NotNull(game.host.Find("LoginWindow/AccountPanel/StartBtn"));
            Assert.Empty(game.host.Exceptions);
        }
    }
}
