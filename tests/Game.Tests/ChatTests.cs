/*
 * Exercises chat between two accounts. A raw connection creates Bob and sends a world message,
 * which shows in an Other bubble in the player's chat panel on the battle screen. The player list
 * opened from the panel names only Bob. The player's own message, sent after an empty send is
 * refused, shows in a My bubble and clears the input. After a client restart both lines come back.
 * A guild added directly to game.World then carries a guild-channel message. WaitRow and SexIcon
 * scan the first five rows of the wrapped list by path.
 */
using System.Linq;
using System.Net.Sockets;
using Xunit;

public class ChatTests
{
    /// <summary>
    /// Panel is the chat panel's path inside the battle window's chat tab; every chat path below
    /// hangs off it.
    /// </summary>
    const string Panel = "BattleWindow/Tabs/ChatTab/ChatPanel/";

    /// <summary>Waits until a row of the chat list shows text in the given bubble (Other or My); returns its sender's name.</summary>
    static string WaitRow(Game game, string style, string text)
    {
        // The frame advance sits in the outer loop's iterator, so each pass checks all five rows
        // before a frame passes, for up to 200 frames.
        for (int i = 0; i < 200; i++, game.host.Frames(1))
            for (int row = 0; row < 5; row++)
            {
                string path = Panel + "Scroll/Wrap/" + row + "/" + style + "/";
                // Each row holds only one bubble style, so Find must succeed before Label is read
                // for that style.
                if (game.host.Find(path + "Content") != null && game.Label(path + "Content").Contains(text))
                    return game.Label(path + "Name");
            }
        // Assert.Fail throws, so the following return is only there to satisfy the compiler.
        Assert.Fail(text + " not in the chat list\n" + game.host.Screen());
        return null;
    }

    /// <summary>The sex icon of the first row whose bubble (Other or My) shows text.</summary>
    static string SexIcon(Game game, string style, string text)
    {
        // Unlike WaitRow this does not wait; the row must already be showing, otherwise null is
        // returned.
        for (int row = 0; row < 5; row++)
        {
            string path = Panel + "Scroll/Wrap/" + row + "/" + style + "/";
            if (game.host.Find(path + "Content") != null && game.Label(path + "Content").Contains(text))
                return game.host.Find(path + "Sex").GetComponent<UISprite>().spriteName;
        }
        return null;
    }

    static void OpenChat(Game game)
    {
        // The chat panel is reached through the battle screen, and its input bar shows only after
        // the input toggle is tapped.
        Assert.True(game.host.Tap("MainWindow/Common/BattleBtn"));
        Assert.True(game.host.WaitFor(Panel + "InputToggle"), game.host.Screen());
        Assert.True(game.host.Tap(Panel + "InputToggle"));
        Assert.True(game.host.WaitFor(Panel + "InputBar/SendBtn"), game.host.Screen());
    }

    [Fact]
    public void A_world_message_reaches_the_player_and_the_players_own_message_shows_in_the_list()
    {
        using (var game = new Game())
        using (TcpClient other = game.LogInElsewhere("chatbob"))
        {
            Game.Send(other, new LanveTo.C2G_CREATE_ROLE { name = "Bob", career = 1, sex = 0 });
            Assert.True(game.EnterTown("chatann"));
            string me = game.Label("MainTownWindow/Head/Name");
            OpenChat(game);
            Game.Send(other, new LanveTo.C2W_CHAT { ctype = 1, msg = "Anyone up for the boss?" });
            Assert.Equal("Bob", WaitRow(game, "Other", "Anyone up for the boss?"));
            Assert.Equal("Chat_Female", SexIcon(game, "Other", "Anyone up for the boss?"));
            Assert.True(game.host.Tap(Panel + "DragPanel"));
            Assert.Equal("Bob", game.Label(Panel + "PlayerAndEq/Players/Player/Name"));
            // No second Player clone exists, so the list holds exactly one player.
            Assert.Null(game.host.Find(Panel + "PlayerAndEq/Players/Player[1]"));
            Assert.True(game.host.Tap(Panel + "PlayerAndEq/CloseBtn"));

            Assert.True(game.host.Tap(Panel + "InputBar/SendBtn"));
            Assert.Contains(TipsManager.Instance.shown, t => t.msg.Contains("Type a message first"));
            Assert.True(game.host.Type(Panel + "InputBar/Input", "On my way!"));
            Assert.True(game.host.Tap(Panel + "InputBar/SendBtn"));
            Assert.Equal(me, WaitRow(game, "My", "On my way!"));
            // A successful send leaves the input value as an empty string.
            Assert.Equal("", game.host.Find(Panel + "InputBar/Input").GetComponent<UIInput>().value);

            // The restart drops all client state, so both lines shown after the new login come
            // from the server.
            game.Restart();
            Assert.True(game.LogIn("chatann") && game.host.WaitFor("MainTownWindow/Head/Name"), game.host.Screen());
            OpenChat(game);
            Assert.Equal("Bob", WaitRow(game, "Other", "Anyone up for the boss?"));
            Assert.Equal(me, WaitRow(game, "My", "On my way!"));

            // In a guild, the guild channel reaches the members.
            GameServer.Role ann = game.World.Find("chatann");
            // The guild goes straight into the server's world, with Ann and Bob in members keyed
            // by their role ids.
            game.World.guilds.Add(new GameServer.Guild { id = 1, name = "Talkers", members = { [ann.id] = 1, [game.World.Find("chatbob").id] = 0 } });
            Assert.True(game.host.Tap(Panel + "ChannelBtn") && game.host.Tap(Panel + "ChannelPanel/Guild"));
            Assert.True(game.host.Type(Panel + "InputBar/Input", "Guild hall at noon"));
            Assert.True(game.host.Tap(Panel + "InputBar/SendBtn"));
            Assert.Equal(me, WaitRow(game, "My", "Guild hall at noon"));
            // The expected icon follows Ann's sex: 1 gives Chat_Male and any other value gives
            // Chat_Female.
            Assert.Equal(ann.sex == 1 ? "Chat_Male" : "Chat_Female", SexIcon(game, "My", "Guild hall at noon"));
            Assert.Empty(game.host.Exceptions);
        }
    }
}
