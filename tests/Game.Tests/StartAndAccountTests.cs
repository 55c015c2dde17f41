/*
 * Covers the client from start to town: the login window's version, clock and announcement,
 * account and role creation, the server list and server choice, refusal of an empty account,
 * displacement by a second login, a lost connection, and bottom-bar navigation. Each test makes
 * its own Game and drives it by taps and typed input on UI paths, waiting frame by frame for the
 * expected node. A Restart inside a test keeps the server world, so roles and accounts made
 * earlier are still there, while the client begins again at the login window.
 */
using System;
using System.IO;
using OBRANOR.Config;
using UnityEngine;
using Xunit;

public class StartAndAccountTests
{
    /// <summary>
    /// Checks the first screen before any input, reading the version and clock from the screen
    /// dump.
    /// </summary>
    [Fact]
    public void Start_opens_the_login_window_with_version_clock_and_announcement()
    {
        using (var game = new Game())
        {
            string screen = game.host.Screen();
            Assert.Contains("Version \"ver:1.0.0\"", screen);
            // Only the hh:mm:ss shape is asserted, since the time itself depends on when the test
            // runs.
            Assert.Matches("HourTime \"\\d\\d:\\d\\d:\\d\\d\"", screen);
            // Every wait on the announcement in this file passes the same explicit limit of 120.
            Assert.True(game.host.WaitFor("LoginWindow/Announcement", 120), game.host.Screen());
            Assert.Equal("Welcome to the test server.\nEvery account starts a new role.",
                game.host.Find("LoginWindow/Announcement/Content").GetComponent<UILabel>().text);
            Assert.Empty(game.host.Exceptions);
        }
    }

    /// <summary>
    /// A fresh account has no role, so login lands on the role creation panel.
    /// </summary>
    [Fact]
    public void A_new_account_logs_in_to_the_role_creation_panel()
    {
        using (var game = new Game())
        {
            Assert.True(game.LogIn("newcomer"));
            Assert.True(game.host.WaitFor("LoginWindow/CreatRolePanel/CreateBtn"), game.host.Screen());
            // Only non-emptiness is checked, because the pre-filled name is not set by the test.
            Assert.False(string.IsNullOrEmpty(game.host.Find("LoginWindow/CreatRolePanel/NameInput").GetComponent<UIInput>().value));
            Assert.Empty(game.host.Exceptions);
        }
    }

    [Fact]
    public void The_server_list_from_the_resource_server_shows_and_a_server_is_chosen()
    {
        using (var game = new Game())
        {
            Assert.True(game.host.WaitFor("LoginWindow/Announcement", 120));
            // The announcement is confirmed first; only then is the login panel's server button
            // tapped.
            Assert.True(game.host.Tap("LoginWindow/Announcement/Announcement_Confirm"));
            Assert.True(game.host.Tap("LoginWindow/SdkLoginPanel/ServerBtn"));
            // The default list has one group, S1-10, holding one server, S1. Tapping that server
            // writes its name into the login panel's server button.
            Assert.Equal("S1-10", game.Label("LoginWindow/ServerListPanel/GroupGrid/GroupItem/Name"));
            Assert.Equal("S1", game.Label("LoginWindow/ServerListPanel/ServerGrid/ServerItem/Name"));
            Assert.True(game.host.Tap("LoginWindow/ServerListPanel/ServerGrid/ServerItem"));
            Assert.Equal("S1", game.Label("LoginWindow/SdkLoginPanel/ServerBtn/ServerName"));

            // With a second server in the list (where nothing listens), choosing it is what the login connects to.
            File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "www", "TwoServers.json"), "{\"groups\":[{\"groupName\":\"S1-10\",\"servers\":["
                + "{\"id\":1,\"name\":\"S1\",\"ip\":\"127.0.0.1\",\"port\":{port},\"state\":0},{\"id\":2,\"name\":\"S2\",\"ip\":\"127.0.0.1\",\"port\":1,\"state\":0}]}]}");
            // Points the predefine row keyed RAC at the new file by replacing the file name in its
            // path. The edit is made in the loaded config map before Restart, so the restarted
            // client reads the two-server list.
            R2CfgPredefine row = R2ConfigBase<string, R2CfgPredefine>.dataMap["RAC"];
            row.serverListPath = row.serverListPath.Replace("ServerList.json", "TwoServers.json");
            game.Restart();
            Assert.True(game.host.WaitFor("LoginWindow/Announcement", 120));
            Assert.True(game.host.Tap("LoginWindow/Announcement/Announcement_Confirm"));
            Assert.True(game.host.Tap("LoginWindow/SdkLoginPanel/ServerBtn"));
            // ServerItem[1] addresses the second node named ServerItem under the grid, here S2.
            Assert.Equal("S2", game.Label("LoginWindow/ServerListPanel/ServerGrid/ServerItem[1]/Name"));
            Assert.True(game.host.Tap("LoginWindow/ServerListPanel/ServerGrid/ServerItem[1]"));
            Assert.Equal("S2", game.Label("LoginWindow/SdkLoginPanel/ServerBtn/ServerName"));
            // The steps are chained with &&, so a failing tap skips the steps after it.
            Assert.True(game.host.Tap("LoginWindow/SdkLoginPanel/LoginBtn") && game.host.Type("LoginWindow/AccountPanel/Input", "lost")
                && game.host.Tap("LoginWindow/AccountPanel/StartBtn"));
            // Polls up to 300 frames for the unreachable-server tip, the sign that login used S2's
            // entry rather than S1's.
            for (int i = 0; i < 300 && !TipsManager.Instance.shown.Exists(t => t.msg.Contains("Cannot reach the server.")); i++)
                game.host.Frames(1);
            Assert.Contains(TipsManager.Instance.shown, t => t.msg.Contains("Cannot reach the server."));
            Assert.Empty(game.host.Exceptions);
        }
    }

    [Fact]
    public void An_empty_account_is_refused_before_anything_is_sent()
    {
        using (var game = new Game())
        {
            // LogIn's result is ignored, because an empty account is not meant to get past the
            // account panel.
            game.LogIn("");
            // Thirty frames give any reply time to arrive. The checks then find the account panel
            // still up, no creation panel, and no stored account name.
            game.host.Frames(30);
            Assert.NotNull(game.host.Find("LoginWindow/AccountPanel/StartBtn"));
            Assert.Null(game.host.Find("LoginWindow/CreatRolePanel"));
            // The ?? "" treats a null stored name and an empty one alike.
            Assert.Equal("", Singleton<GameData>.Instance.loginData.AccName ?? "");
        }
    }
}

/// <summary>
/// Tests of what follows login: role creation and the town, duplicate names, displacement,
/// connection loss and the bottom bar.
/// </summary>
public class RoleAndTownTests
{
    [Fact]
    public void A_created_role_enters_the_main_town_and_the_next_login_goes_straight_there()
    {
        using (var game = new Game())
        {
            Assert.True(game.LogIn("hero1"));
            Assert.True(game.host.WaitFor("LoginWindow/CreatRolePanel/NameInput"), game.host.Screen());
            // Chooses the Master career, the woman option and the name Bobby. The town header then
            // shows Bobby, level 1 and the Career_Master sprite.
            Assert.True(game.host.Tap("LoginWindow/CreatRolePanel/Roles/Master/Click"));
            Assert.True(game.host.Tap("LoginWindow/CreatRolePanel/Sex/Woman"));
            Assert.True(game.host.Type("LoginWindow/CreatRolePanel/NameInput", "Bobby"));
            Assert.True(game.host.Tap("LoginWindow/CreatRolePanel/CreateBtn"));
            Assert.True(game.host.WaitFor("MainTownWindow/Head/Name"), game.host.Screen());
            Assert.Equal("Bobby", game.Label("MainTownWindow/Head/Name"));
            Assert.Equal("1", game.Label("MainTownWindow/Head/Lv/Num"));
            Assert.Equal("Career_Master", game.host.Find("MainTownWindow/Head/Job").GetComponent<UISprite>().spriteName);
            Assert.Equal("0", game.Label("MainTownWindow/Money/GoldBg/Num"));
            Assert.Equal("0", game.Label("MainTownWindow/Money/DiamondBg/Num"));
            Assert.NotNull(game.host.Find("MainWindow/Common/BattleBtn"));
            // btn_3 is awaited before btn_0 is read, so the activity row is in place before any of
            // its labels are checked.
            Assert.True(game.host.WaitFor("MainTownWindow/Activitys/btn_3/Label"), game.host.Screen());
            Assert.Equal("First recharge", game.Label("MainTownWindow/Activitys/btn_0/Label"));
            Assert.Equal("Turnplate", game.Label("MainTownWindow/Activitys/btn_3/Label"));

            // After Restart the account input holds hero1, and login goes straight to town because
            // the server kept the role.
            game.Restart();
            Assert.True(game.host.WaitFor("LoginWindow/Announcement", 120));
            Assert.True(game.host.Tap("LoginWindow/Announcement/Announcement_Confirm"));
            Assert.True(game.host.Tap("LoginWindow/SdkLoginPanel/LoginBtn"));
            Assert.Equal("hero1", game.host.Find("LoginWindow/AccountPanel/Input").GetComponent<UIInput>().value);
            Assert.True(game.host.Tap("LoginWindow/AccountPanel/StartBtn"));
            Assert.True(game.host.WaitFor("MainTownWindow/Head/Name"), game.host.Screen());
            Assert.Equal("Bobby", game.Label("MainTownWindow/Head/Name"));

            // Another account asking for the same name is refused, and the name stays with the first role.
            game.Restart();
            Assert.True(game.LogIn("hero1b"));
            Assert.True(game.host.WaitFor("LoginWindow/CreatRolePanel/CreateBtn"), game.host.Screen());
            Assert.True(game.host.Type("LoginWindow/CreatRolePanel/NameInput", "Bobby"));
            // The taken name must be refused on the server, so no role exists for hero1b
            // afterwards.
            Assert.True(game.host.Tap("LoginWindow/CreatRolePanel/CreateBtn"));
            for (int i = 0; i < 300 && !TipsManager.Instance.shown.Exists(t => t.msg.Contains("That name is already taken.")); i++)
                game.host.Frames(1);
            Assert.Contains(TipsManager.Instance.shown, t => t.msg.Contains("That name is already taken."));
            Assert.Null(game.World.Find("hero1b"));
            Assert.Empty(game.host.Exceptions);
        }
    }

    [Fact]
    public void Logging_in_elsewhere_sends_the_first_client_back_to_the_login_window()
    {
        using (var game = new Game())
        {
            Assert.True(game.LogIn("hero2"));
            Assert.True(game.host.WaitFor("LoginWindow/CreatRolePanel/CreateBtn"), game.host.Screen());
            Assert.True(game.host.Tap("LoginWindow/CreatRolePanel/CreateBtn"));
            Assert.True(game.host.WaitFor("MainTownWindow/Head/Name"), game.host.Screen());
            // LogInElsewhere opens a second connection for the same account. The using block
            // disposes it only after the checks, so the displaced client is examined while the
            // other session is still open.
            using (game.LogInElsewhere("hero2"))
            {
                Assert.True(game.host.WaitFor("ConfirmBox/Type_OK/Confirm"), game.host.Screen());
                Assert.Equal("Your account has logged in elsewhere.", game.Label("ConfirmBox/Content"));
                Assert.True(game.host.Tap("ConfirmBox/Type_OK/Confirm"));
                // LoginWindow/login/Version marks the login window's first screen, and
                // MainTownWindow must then be gone.
                Assert.True(game.host.WaitFor("LoginWindow/login/Version"), game.host.Screen());
                Assert.Null(game.host.Find("MainTownWindow"));
            }
        }
    }

    [Fact]
    public void A_lost_connection_is_reported_and_leads_back_to_the_login_window()
    {
        using (var game = new Game())
        {
            Assert.True(game.LogIn("hero3"));
            Assert.True(game.host.WaitFor("LoginWindow/CreatRolePanel/CreateBtn"), game.host.Screen());
            // The server is stopped while the creation panel is up, and nothing is tapped, so the
            // client has to notice the drop by itself.
            game.StopServer();
            Assert.True(game.host.WaitFor("ConfirmBox/Type_OK/Confirm"), game.host.Screen());
            Assert.Equal("Cannot reach the server.", game.Label("ConfirmBox/Content"));
            Assert.True(game.host.Tap("ConfirmBox/Type_OK/Confirm"));
            Assert.True(game.host.WaitFor("LoginWindow/login/Version"), game.host.Screen());
            // Confirming the box does not restore the creation panel; the client goes back to the
            // login window instead.
            Assert.Null(game.host.Find("LoginWindow/CreatRolePanel"));
        }
    }

    [Fact]
    public void The_bottom_bar_switches_between_the_town_and_its_screens()
    {
        using (var game = new Game())
        {
            Assert.True(game.EnterTown("hero4"), game.host.Screen());
            // Pairs each bottom-bar button with the window it opens. Each opened window must
            // replace the town window.
            var screens = new[] { ("BattleBtn", "BattleWindow"), ("EquipBtn", "EquipWindow"), ("PackBtn", "PackWindow"), ("SkillBtn", "SkillWindow"), ("MercBtn", "MercWindow") };
            foreach (var (button, window) in screens)
            {
                Assert.True(game.host.Tap("MainWindow/Common/" + button));
                // The failure message starts with the button name, so the failing pair can be
                // identified.
                Assert.True(game.host.WaitFor(window), button + "\n" + game.host.Screen());
                Assert.Null(game.host.Find("MainTownWindow"));
                // The pack has one extra check: the bag shows 0 used of 50.
                if (window == "PackWindow")
                    Assert.Equal("0/50", game.Label("PackWindow/EquipContain/EquipWidget/BagBg/Num"));
            }
            Assert.True(game.host.Tap("MainWindow/Common/MainTownBtn"));
            Assert.True(game.host.WaitFor("MainTownWindow/Head/Name"), game.host.Screen());
            // Going back to town closes the last screen opened, MercWindow.
            Assert.Null(game.host.Find("MercWindow"));
            Assert.Empty(game.host.Exceptions);
        }
    }
}
