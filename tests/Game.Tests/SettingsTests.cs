/*
 * Drives the role-info and settings windows through the client and checks that the server agrees.
 * The first test saves a sign and then tries a rename three ways. Without a card or diamonds the
 * rename is refused. With a rename card placed in the server bag, the rename succeeds and uses up
 * the card. With 150 diamonds, the rename costs 100. Each server-side change is followed by
 * Restart and a new login so the client sees it. The second test turns the music toggle and
 * switches language, which logs out; after logging back in, the settings show German texts and the
 * kept toggle.
 */
using UnityEngine;
using Xunit;

public class SettingsTests
{
    private static bool Shows(Game game, string path, string text)
    {
        // Polls up to 300 frames until the node exists with exactly the text, then checks once
        // more, so a reply that never comes gives false instead of hanging.
        for (int i = 0; i < 300 && (game.host.Find(path) == null || game.Label(path) != text); i++)
            game.host.Frames(1);
        return game.host.Find(path) != null && game.Label(path) == text;
    }

    [Fact]
    public void The_role_info_saves_the_sign_and_a_rename_card_renames_the_role()
    {
        using (var game = new Game())
        {
            Assert.True(game.EnterTown("signer"), game.host.Screen());
            string name = game.Label("MainTownWindow/Head/Name");
            Assert.True(game.host.Tap("MainTownWindow/Head/Di3"));
            Assert.True(game.host.WaitFor("RoleInfoWindow/Sign/Text"), game.host.Screen());
            Assert.Equal(name, game.Label("RoleInfoWindow/Name"));
            Assert.Equal("No sign yet.", game.Label("RoleInfoWindow/Sign/Text"));
            Assert.True(game.host.Tap("RoleInfoWindow/Sign/EditeBtn"));
            // Type fills the input before the confirm tap sends it.
            Assert.True(game.host.Type("RoleInfoWindow/EditeContain/Input", "Out hunting"));
            Assert.True(game.host.Tap("RoleInfoWindow/EditeContain/ConfirmBtn"));
            Assert.True(Shows(game, "RoleInfoWindow/Sign/Text", "Out hunting"), game.host.Screen());

            // No rename card and fewer than 100 diamonds: the diamond prompt, the name stays.
            Assert.True(game.host.Tap("RoleInfoWindow/ModifyNameBtn"));
            // item2 is shown when no rename card is owned; with a card, item1 is shown instead, as
            // checked after the restart.
            Assert.NotNull(game.host.Find("RoleInfoWindow/ModifyNameContain/item2"));
            Assert.True(game.host.Type("RoleInfoWindow/ModifyNameContain/Input", "Renamed"));
            Assert.True(game.host.Tap("RoleInfoWindow/ModifyNameContain/NameConfirmBtn"));
            Assert.True(game.host.WaitFor("ConfirmBox/Type_OK_Cancel/Cancel"), game.host.Screen());
            Assert.True(game.host.Tap("ConfirmBox/Type_OK_Cancel/Cancel"));
            // Frames run after the cancel so that a late rename would have had time to show before
            // the name is checked.
            game.host.Frames(30);
            Assert.Equal(name, game.Label("MainTownWindow/Head/Name"));

            // The role gets a rename card on the server; logged in again, the sign is kept and the card renames.
            var world = game.World;
            // The card is added on the server with a fresh guid; the client learns of it only
            // after the restart below.
            world.Find("signer").items.Add(new LanveTo.INFO_ITEM { itemGuid = world.NewGuid(), itemId = 10093, stack = 1 });
            game.Restart();
            Assert.True(game.LogIn("signer"));
            Assert.True(game.host.WaitFor("MainTownWindow/Head/Name"), game.host.Screen());
            Assert.True(game.host.Tap("MainTownWindow/Head/Di3"));
            // The sign saved before the restart comes back from the server.
            Assert.True(Shows(game, "RoleInfoWindow/Sign/Text", "Out hunting"), game.host.Screen());
            Assert.True(game.host.Tap("RoleInfoWindow/ModifyNameBtn"));
            Assert.NotNull(game.host.Find("RoleInfoWindow/ModifyNameContain/item1"));
            Assert.True(game.host.Type("RoleInfoWindow/ModifyNameContain/Input", "Renamed"));
            Assert.True(game.host.Tap("RoleInfoWindow/ModifyNameContain/NameConfirmBtn"));
            Assert.True(Shows(game, "MainTownWindow/Head/Name", "Renamed"), game.host.Screen());
            Assert.Equal("Renamed", game.Label("RoleInfoWindow/Name"));
            Assert.Equal("Renamed", world.Find("signer").name);
            // The rename spends the card rather than diamonds.
            Assert.DoesNotContain(world.Find("signer").items, i => i.itemId == 10093);
            Assert.True(game.host.Tap("RoleInfoWindow/CloseBtn"));
            // Two frames let the close finish before the window is looked for.
            game.host.Frames(2);
            Assert.Null(game.host.Find("RoleInfoWindow"));

            // Without a card, 100 diamonds pay for the name.
            world.Find("signer").diamond = 150;
            game.Restart();
            Assert.True(game.LogIn("signer"));
            Assert.True(game.host.WaitFor("MainTownWindow/Head/Name"), game.host.Screen());
            Assert.True(game.host.Tap("MainTownWindow/Head/Di3"));
            Assert.True(game.host.WaitFor("RoleInfoWindow/ModifyNameBtn"), game.host.Screen());
            Assert.True(game.host.Tap("RoleInfoWindow/ModifyNameBtn"));
            Assert.True(game.host.Type("RoleInfoWindow/ModifyNameContain/Input", "Paid"));
            Assert.True(game.host.Tap("RoleInfoWindow/ModifyNameContain/NameConfirmBtn"));
            Assert.True(Shows(game, "MainTownWindow/Head/Name", "Paid"), game.host.Screen());
            // 150 - 100 = 50 on the server, and the same 50 must reach the town's diamond label.
            Assert.Equal(50, world.Find("signer").diamond);
            Assert.True(Shows(game, "MainTownWindow/Money/DiamondBg/Num", "50"), game.host.Screen());
            Assert.Contains(TipsManager.Instance.shown, t => t.msg == "-100");
            Assert.Empty(game.host.Exceptions);
        }
    }

    [Fact]
    public void Settings_keep_the_sound_off_and_a_new_language_logs_out_and_shows_its_texts()
    {
        using (var game = new Game())
        {
            Assert.True(game.EnterTown("settler"), game.host.Screen());
            Assert.True(game.host.Tap("MainTownWindow/Buttons/More"));
            Assert.True(game.host.Tap("MainTownWindow/MorePanel/Set"));
            Assert.True(game.host.WaitFor("SettingWindow/Music/Toggle"), game.host.Screen());
            Assert.Equal("Settings", game.Label("SettingWindow/Title"));
            Assert.Equal("English", game.Label("SettingWindow/Language/Value"));
            // The toggle starts off; tapping it stores AudioMute 1 in PlayerPrefs.
            Assert.False(game.host.Find("SettingWindow/Music/Toggle").GetComponent<UIToggle>().value);
            Assert.True(game.host.Tap("SettingWindow/Music/Toggle"));
            Assert.Equal(1, PlayerPrefs.GetInt("AudioMute"));
            Assert.Equal("Bind", game.Label("SettingWindow/FbBtn/Label"));

            Assert.True(game.host.Tap("SettingWindow/Language"));
            Assert.True(game.host.WaitFor("SettingWindow/LanChosePanel/Grid/LanItem(Clone)[1]"), game.host.Screen());
            Assert.Equal("Deutsch", game.Label("SettingWindow/LanChosePanel/Grid/LanItem(Clone)[1]/Label"));
            // Picking a language logs out to the login window rather than relabelling the open
            // screens.
            Assert.True(game.host.Tap("SettingWindow/LanChosePanel/Grid/LanItem(Clone)[1]"));
            Assert.True(game.host.WaitFor("LoginWindow/SdkLoginPanel/LoginBtn"), game.host.Screen());
            Assert.Null(game.host.Find("MainTownWindow"));

            // Login is redone through the SDK panel and then the account panel's start button.
            Assert.True(game.host.Tap("LoginWindow/SdkLoginPanel/LoginBtn"));
            Assert.True(game.host.Tap("LoginWindow/AccountPanel/StartBtn"));
            Assert.True(game.host.WaitFor("MainTownWindow/Head/Name"), game.host.Screen());
            Assert.True(game.host.Tap("MainTownWindow/Buttons/More"));
            Assert.True(game.host.Tap("MainTownWindow/MorePanel/Set"));
            Assert.True(game.host.WaitFor("SettingWindow/Music/Toggle"), game.host.Screen());
            Assert.Equal("Einstellungen", game.Label("SettingWindow/Title"));
            Assert.Equal("Deutsch", game.Label("SettingWindow/Language/Value"));
            // The tapped toggle state survives the logout and the new login.
            Assert.True(game.host.Find("SettingWindow/Music/Toggle").GetComponent<UIToggle>().value);
            Assert.Empty(game.host.Exceptions);
        }
    }
}
