/*
 * Tests friend requests between two roles over one client. A second role is created through a bare
 * TCP login; the first role then searches, is refused for bad ids, and sends a request from the
 * recommended row. Restarting as the other account shows the request marker, accepts the request
 * and lists the first role. Restarting back shows the friend and its profile. The helpers wrap
 * window opening, label waiting and id search, and each asserts as it goes.
 */
using System.IO;
using System.Linq;
using System.Net.Sockets;
using Xunit;

public class FriendTests
{
    const string Req = "FriendWindows/Request/", Row = "FriendWindows/Request/Scroll/Wrap/fitem0/";

    /// <summary>Creates the other role over a bare login and waits for the server's answer.</summary>
    static void CreateRoleElsewhere(Game game, string account, string name)
    {
        // The using block closes the second connection once the create reply has come back.
        using (TcpClient other = game.LogInElsewhere(account))
            Game.Request(other, new LanveTo.C2G_CREATE_ROLE { name = name, career = 1, sex = 0 }, LanveTo.ProtoID.G2C_CREATE_RESP);
    }

    /// <summary>Opens the friends window from the town on its first tab, the friend list.</summary>
    static void OpenFriends(Game game)
    {
        Assert.True(game.host.Tap("MainTownWindow/Buttons/Mehr"));
        Assert.True(game.host.WaitFor("FriendWindows/Real/Num"), game.host.Screen());
        // Two extra frames after the count label appears, before any tab is tapped.
        game.host.Frames(2);
    }

    /// <summary>Waits until the label at path shows text (a row is filled a frame after it appears).</summary>
    static void WaitLabel(Game game, string path, string text)
    {
        Assert.True(game.WaitForText(path, text), game.host.Screen());
    }

    /// <summary>
    /// Types id into the search box, searches, and polls up to 100 frames for a tip containing tip.
    /// </summary>
    static void AddById(Game game, int id, string tip)
    {
        Assert.True(game.host.Type(Req + "Search/Input", id.ToString()));
        Assert.True(game.host.Tap(Req + "Search/SearchBtn"));
        for (int i = 0; i < 100 && !TipsManager.Instance.shown.Any(t => t.msg.Contains(tip)); i++)
            game.host.Frames(1);
        Assert.Contains(TipsManager.Instance.shown, t => t.msg.Contains(tip));
    }

    [Fact]
    public void A_request_to_a_recommended_role_is_accepted_and_both_list_each_other()
    {
        using (var game = new Game())
        {
            // Bertram exists before friendsA logs in, so the request tab can recommend him.
            CreateRoleElsewhere(game, "friendsB", "Bertram");
            Assert.True(game.EnterTown("friendsA"));
            string nameA = game.Label("MainTownWindow/Head/Name");
            // The role's own id, read from the client's player data, used for the self-add
            // refusal.
            int idA = Singleton<GameData>.Instance.playerData.iAccId;
            OpenFriends(game);
            // With no friends the list shows no rows.
            Assert.Null(game.host.Find("FriendWindows/Real/Scroll/Wrap/fitem0"));
            // The screen dump holds no friend row at all.
            Assert.DoesNotContain("fitem", game.host.Screen());
            Assert.True(game.host.Tap("FriendWindows/Tabs/Request"));
            Assert.Equal("Friends", game.Label("FriendWindows/Tabs/Real/Label"));
            Assert.True(game.host.WaitFor(Row + "AddBtn"), game.host.Screen());
            Assert.Equal("Bertram", game.Label(Row + "Name"));
            AddById(game, idA, "You cannot add yourself.");
            AddById(game, 99999, "No role has that id");
            Assert.True(game.host.Tap(Row + "AddBtn"));

            game.Restart();
            Assert.True(game.LogIn("friendsB") && game.host.WaitFor("MainTownWindow/Head/Name"), game.host.Screen());
            // The pending request puts its tips marker on the friends button after login.
            Assert.True(game.host.WaitFor("MainTownWindow/Buttons/Mehr/Tips"), game.host.Screen());
            OpenFriends(game);
            Assert.True(game.host.Tap("FriendWindows/Tabs/Request"));
            Assert.True(game.host.WaitFor(Row + "AcceptBtn"), game.host.Screen());
            Assert.Equal(nameA, game.Label(Row + "Name"));
            Assert.True(game.host.Tap(Row + "AcceptBtn"));
            Assert.True(game.host.Tap("FriendWindows/Tabs/Real"));
            WaitLabel(game, "FriendWindows/Real/Scroll/Wrap/fitem0/Name", nameA);
            Assert.Equal("Friends: 1/50", game.Label("FriendWindows/Real/Num"));
            Assert.True(game.host.Tap("FriendWindows/Tabs/Request"));
            // A search for a role that is already a friend is refused.
            AddById(game, idA, "Already your friend.");

            game.Restart();
            Assert.True(game.LogIn("friendsA") && game.host.WaitFor("MainTownWindow/Head/Name"), game.host.Screen());
            // Set on the server before the friend list loads, so the profile shows the reborn
            // mark.
            game.World.FindByName("Bertram").regenerateLv = 1;
            OpenFriends(game);
            WaitLabel(game, "FriendWindows/Real/Scroll/Wrap/fitem0/Name", "Bertram");
            Assert.Equal("Friends: 1/50", game.Label("FriendWindows/Real/Num"));
            Assert.True(game.host.Tap("FriendWindows/Real/Scroll/Wrap/fitem0/Icon"));
            const string profile = "FriendEquipWindow/Windos/Equip/MiddleWidget/EquipIconContainer/";
            WaitLabel(game, profile + "Name", "Bertram");
            Assert.NotNull(game.host.Find(profile + "SendMailBtn"));
            Assert.Equal("Lv.1", game.Label(profile + "Lv"));
            Assert.Equal("Reborn_Mark", game.host.Find(profile + "RegenMark").GetComponent<UISprite>().spriteName);
            // The friend list stays open beneath the profile.
            Assert.NotNull(game.host.Find("FriendWindows/Real/Num"));
            Assert.Empty(game.host.Exceptions);
        }
    }
}
