/*
 * Covers personal mail sent between two roles made in one test, and the arena's system mail. The
 * helpers make a role, open the mail window, send through the write panel and scan the whole
 * screen for a text. Between steps the client is restarted and logged in again to see what the
 * server kept.
 */
using System.Linq;
using Xunit;

public class MailTests
{
    /// <summary>
    /// The account is new, so the login stops at the role creation panel, and the role exists once
    /// the town shows its name.
    /// </summary>
    private static bool CreateRole(Game game, string account, string name)
    {
        return game.LogIn(account) && game.host.WaitFor("LoginWindow/CreatRolePanel/CreateBtn")
            && game.host.Type("LoginWindow/CreatRolePanel/NameInput", name)
            && game.host.Tap("LoginWindow/CreatRolePanel/CreateBtn") && game.host.WaitFor("MainTownWindow/Head/Name");
    }

    /// <summary>
    /// The account must already have a role, because the helper waits for the town.
    /// </summary>
    private static void OpenMail(Game game, string account)
    {
        Assert.True(game.LogIn(account));
        Assert.True(game.host.WaitFor("MainTownWindow/Head/Name"), game.host.Screen());
        Assert.True(game.host.Tap("MainTownWindow/Buttons/Bulletln"));
        Assert.True(game.host.WaitFor("MailWindow/PersonalPanel/Count"), game.host.Screen());
    }

    /// <summary>Writes as a friend's mail button does (FriendItemReal: the write panel addressed to that name), then sends.</summary>
    private static void Send(Game game, string to, string text)
    {
        // The write panel is opened through the mail window itself with the recipient already
        // filled in, and it must show that name.
        Singleton<UIManager>.Instance.getWindow<MailWindow>().ShowMailWindow(to, 1);
        Assert.True(game.host.WaitFor("MailWindow/WritePanel/SendBtn"));
        Assert.Equal(to, game.Label("MailWindow/WritePanel/Recipient"));
        Assert.True(game.host.Type("MailWindow/WritePanel/Input", text));
        Assert.True(game.host.Tap("MailWindow/WritePanel/SendBtn"));
        // The write panel closes right after the send tap, before any reply comes.
        Assert.Null(game.host.Find("MailWindow/WritePanel"));
    }

    /// <summary>
    /// Unlike game.WaitForText, which checks one label, this searches the whole screen dump for up
    /// to 300 frames, so it catches tips wherever they show.
    /// </summary>
    private static bool WaitForText(Game game, string text)
    {
        for (int i = 0; i < 300; i++, game.host.Frames(1))
            if (game.host.Screen().Contains(text))
                return true;
        return false;
    }

    [Fact]
    public void A_mail_written_to_a_role_reaches_it_and_is_read_there()
    {
        using (var game = new Game())
        {
            Assert.True(CreateRole(game, "mailann", "Ann"), game.host.Screen());
            game.Restart();
            // Bob is created after a restart, so the mail is sent from Bob to Ann, who has no mail
            // yet.
            Assert.True(CreateRole(game, "mailbob", "Bob"), game.host.Screen());
            Assert.True(game.host.Tap("MainTownWindow/Buttons/Bulletln"));
            Assert.True(game.host.WaitFor("MailWindow/PersonalPanel/None"), game.host.Screen());
            // The count is shown as mails held out of 50.
            Assert.Equal("0/50", game.Label("MailWindow/PersonalPanel/Count"));
            Assert.True(game.host.Tap("MailWindow/Tabs/SystemTab"));
            Assert.True(game.host.WaitFor("MailWindow/SystemPanel/None"), game.host.Screen());
            Assert.True(game.host.Tap("MailWindow/Tabs/PersonalTab"));

            // A name with no role is refused by the server with a tip.
            Send(game, "Nobody", "Anyone there?");
            Assert.True(WaitForText(game, "No role has that name!"), game.host.Screen());
            Send(game, "Ann", "Meet me at the arena.");
            Assert.True(WaitForText(game, "Mail sent"), game.host.Screen());
            // The tip text includes its colour markup.
            Assert.Contains(TipsManager.Instance.shown, t => t.msg == "[40ff40]Mail sent[-]");

            // The unread mail shows the mail button's red mark.
            game.Restart();
            // Bob is added to Ann's friends on the server, so the friend picker in the write panel
            // lists him.
            game.World.Find("mailann").friends.Add(game.World.Find("mailbob").id);
            // The red mark on the mail button shows that Ann has unread mail at login.
            Assert.True(game.LogIn("mailann") && game.host.WaitFor("MainTownWindow/Buttons/Bulletln/Tips"), game.host.Screen());
            Assert.True(game.host.Tap("MainTownWindow/Buttons/Bulletln"));
            Assert.True(game.host.WaitFor("MailWindow/PersonalPanel/Count"), game.host.Screen());
            Assert.Equal("1/50", game.Label("MailWindow/PersonalPanel/Count"));
            Assert.Equal("Bob", game.Label("MailWindow/PersonalPanel/ScrollView/Wrap/Item/Name"));
            Assert.Equal("Meet me at the arena.", game.Label("MailWindow/PersonalPanel/ScrollView/Wrap/Item/Content"));
            // Normal marks the mail as unread in the list.
            Assert.NotNull(game.host.Find("MailWindow/PersonalPanel/ScrollView/Wrap/Item/Normal"));
            Assert.True(game.host.Tap("MailWindow/PersonalPanel/ScrollView/Wrap/Item"));
            Assert.True(game.host.WaitFor("MailWindow/PersonalDetail/Content"), game.host.Screen());
            Assert.Equal("Bob", game.Label("MailWindow/PersonalDetail/RoleName"));
            Assert.Equal("Meet me at the arena.", game.Label("MailWindow/PersonalDetail/Content"));
            // Reply fills the recipient from the mail's sender.
            Assert.True(game.host.Tap("MailWindow/PersonalDetail/ReBtn"));
            Assert.Equal("Bob", game.Label("MailWindow/WritePanel/Recipient"));
            // Text typed before a recipient is picked stays.
            Assert.True(game.host.Type("MailWindow/WritePanel/Input", "See you there."));
            Assert.True(game.host.Tap("MailWindow/WritePanel/ChoseFriend"));
            Assert.True(game.host.Tap("MailWindow/WritePanel/FriendPanel/Grid/FriendItem"), game.host.Screen());
            Assert.Equal("See you there.", game.host.Find("MailWindow/WritePanel/Input").GetComponent<UIInput>().value);

            // After opening the mail and restarting, the list shows it as Read and the mail
            // button's mark is gone.
            game.Restart();
            OpenMail(game, "mailann");
            Assert.NotNull(game.host.Find("MailWindow/PersonalPanel/ScrollView/Wrap/Item/Read"));
            Assert.Null(game.host.Find("MailWindow/PersonalPanel/ScrollView/Wrap/Item/Normal"));
            Assert.Null(game.host.Find("MainTownWindow/Buttons/Bulletln/Tips"));

            // Deleting the last mail empties the list.
            Assert.True(game.host.Tap("MailWindow/PersonalPanel/ScrollView/Wrap/Item"));
            Assert.True(game.host.WaitFor("MailWindow/PersonalDetail/DeleteBtn"), game.host.Screen());
            Assert.True(game.host.Tap("MailWindow/PersonalDetail/DeleteBtn"));
            // The count drops to 0/50, and the deleted item row is removed from the list.
            Assert.True(game.WaitForText("MailWindow/PersonalPanel/Count", "0/50"), game.host.Screen());
            Assert.Null(game.host.Find("MailWindow/PersonalPanel/ScrollView/Wrap/Item"));
            Assert.True(game.host.Tap("MailWindow/CloseBtn"));
            Assert.Null(game.host.Find("MailWindow"));
            Assert.NotNull(game.host.Find("MainTownWindow/Head/Name"));
            Assert.Empty(game.host.Exceptions);
        }
    }

    /// <summary>At the day's change the arena's first place is paid by system mail (R2CfgArenaReward row 1: 100 diamonds,
    /// 500 honour, 50 prestige); the mail shows the days it has left and its attachments, and taking them adds the
    /// diamonds and honour.</summary>
    [Fact]
    public void The_arena_place_reward_comes_by_system_mail_and_taking_it_pays_the_diamonds_and_honour()
    {
        using (var game = new Game())
        {
            const string Item = "MailWindow/SystemPanel/ScrollView/Wrap/Item", Detail = "MailWindow/SystemDetail/";
            Assert.True(game.EnterTown("arenamail"));
            Assert.True(game.host.Tap("MainTownWindow/Buildings/DieArena") && game.host.Tap("PVPEntrance/Arena"));
            Assert.True(game.host.WaitFor("ArenaWindow/ChallengTimes"), game.host.Screen());
            GameServer.Role role = game.World.Find("arenamail");
            // The only role in the arena is at index 0, which is first place.
            Assert.Equal(role, game.World.arena[0]);
            // The role's day is moved back by one, so the next login crosses the day's change and
            // pays the arena place by system mail.
            role.day = role.day.AddDays(-1);
            game.Restart();
            OpenMail(game, "arenamail");
            Assert.True(game.host.Tap("MailWindow/Tabs/SystemTab"));
            Assert.True(game.host.WaitFor(Item + "/GetBtn"), game.host.Screen());
            Assert.Equal("Arena reward", game.Label(Item + "/Name"));
            // A system mail keeps a week from when it came.
            Assert.Matches("^[67] days left$", game.Label(Item + "/CountDown"));
            Assert.NotNull(game.host.Find(Item + "/Normal"));
            Assert.True(game.host.Tap(Item));
            Assert.True(game.host.WaitFor(Detail + "GetBtn"), game.host.Screen());
            // The colour tags are stripped before the text is compared.
            Assert.Equal("You held place 1 in the arena at the day's change. Your reward:", game.Label(Detail + "Content").Replace("[653F1BFF]", "").Replace("[-]", ""));
            // The attachments go up to Att2 and there is no Att3.
            Assert.NotNull(game.host.Find(Detail + "Atts/Att2"));
            Assert.Null(game.host.Find(Detail + "Atts/Att3"));
            Assert.True(game.host.Tap(Detail + "GetBtn"));
            Assert.True(game.host.WaitFor(Detail + "DeleteBtn"), game.host.Screen());
            // The test waits up to 300 frames for the prestige to reach the client before it
            // checks the diamonds and honour.
            for (int i = 0; i < 300 && Singleton<GameData>.Instance.playerData.iPrestige == 0; i++)
                game.host.Frames(1);
            Assert.Equal(100, Singleton<GameData>.Instance.playerData.iDiamond);
            Assert.Equal(500, Singleton<GameData>.Instance.playerData.iHonor);
            Assert.Equal(100, role.diamond);
            Assert.Equal(500, role.honor);
            // Taking the attachments sets the single system mail's status to 2.
            Assert.Equal(2, role.systemMail.Single().status);
            Assert.Empty(game.host.Exceptions);
        }
    }
}
