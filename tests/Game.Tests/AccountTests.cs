/*
 * One end-to-end xUnit test. It opens the settings window from the town menu, taps the bind
 * button, and checks both the client label and the server's role record. It then restarts and logs
 * in again to check that the bound state is still shown while the FB button stays unbound.
 */
using Xunit;

public class AccountTests
{
    /// <summary>The settings' bind button reaches the sign-in SDK, whose answer the game reports to the server
    /// (C2W_ACCOUNT_BIND_SUCCESS): the button shows the account bound, and still does on entering again.</summary>
    [Fact]
    public void Binding_the_account_in_the_settings_is_kept_by_the_server_and_shown_on_entering_again()
    {
        using (var game = new Game())
        {
            Assert.True(game.EnterTown("binder"), game.host.Screen());
            Assert.True(game.host.Tap("MainTownWindow/Buttons/More"));
            Assert.True(game.host.Tap("MainTownWindow/MorePanel/Set"));
            Assert.True(game.WaitForText("SettingWindow/R2Btn/Label", "Bind"), game.host.Screen());
            Assert.True(game.host.Tap("SettingWindow/R2Btn"));
            Assert.True(game.WaitForText("SettingWindow/R2Btn/Label", "Bound"), game.host.Screen());
            // The label can turn to Bound before the server records the bind, so this polls for up
            // to 100 frames for the role's bindR2 flag before asserting it.
            for (int i = 0; i < 100 && game.World.Find("binder").bindR2 == 0; i++)
                game.host.Frames(1);
            Assert.Contains(TipsManager.Instance.shown, t => t.msg.Contains("Account bound."));
            Assert.Equal("Bind", game.Label("SettingWindow/FbBtn/Label"));
            Assert.Equal(1, game.World.Find("binder").bindR2);

            game.Restart();
            Assert.True(game.LogIn("binder") && game.host.WaitFor("MainTownWindow/Head/Name"), game.host.Screen());
            Assert.True(game.host.Tap("MainTownWindow/Buttons/More"));
            Assert.True(game.host.Tap("MainTownWindow/MorePanel/Set"));
            Assert.True(game.WaitForText("SettingWindow/R2Btn/Label", "Bound"), game.host.Screen());
            // After logging in again, Bound is shown even though loginData.isSdkBindR2 is 0.
            Assert.Equal(0, Singleton<GameData>.Instance.loginData.isSdkBindR2);
            Assert.Empty(game.host.Exceptions);
        }
    }
}
