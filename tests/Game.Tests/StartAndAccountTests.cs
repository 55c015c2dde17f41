using UnityEngine;
using Xunit;

public class StartAndAccountTests
{
    [Fact]
    public void Start_opens_the_login_window_with_version_clock_and_announcement()
    {
        using (var game = new Game())
        {
            string screen = game.host.Screen();
            Assert.Contains("Version \"ver:1.0.0\"", screen);
            Assert.Matches("HourTime \"\\d\\d:\\d\\d:\\d\\d\"", screen);
            Assert.True(game.host.WaitFor("LoginWindow/Announcement", 120), game.host.Screen());
            Assert.Equal("Welcome to the test server.\nEvery account starts a new role.",
                game.host.Find("LoginWindow/Announcement/Content").GetComponent<UILabel>().text);
            Assert.Empty(game.host.Exceptions);
        }
    }

    [Fact]
    public void A_new_account_logs_in_to_the_role_creation_panel()
    {
        using (var game = new Game())
        {
            Assert.True(game.LogIn("newcomer"));
            Assert.True(game.host.WaitFor("LoginWindow/CreatRolePanel/CreateBtn"), game.host.Screen());
            Assert.False(string.IsNullOrEmpty(game.host.Find("LoginWindow/CreatRolePanel/NameInput").GetComponent<UIInput>().value));
            Assert.Empty(game.host.Exceptions);
        }
    }

    [Fact]
    public void An_empty_account_is_refused_before_anything_is_sent()
    {
        using (var game = new Game())
        {
            game.LogIn("");
            game.host.Frames(30);
            Assert.NotNull(game.host.Find("LoginWindow/AccountPanel/StartBtn"));
            Assert.Null(game.host.Find("LoginWindow/CreatRolePanel"));
            Assert.Equal("", Singleton<GameData>.Instance.loginData.AccName ?? "");
        }
    }
}
