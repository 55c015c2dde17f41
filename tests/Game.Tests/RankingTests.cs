/*
 * Checks the ranking screens with two roles in one world: a rival created over a bare connection
 * and given a rebirth on the server, and the logged-in player's new Warrior. The overview shows
 * one row per ranking kind, found by its label. Each row's More button opens a full list, whose
 * order, rebirth marks and own-rank text are asserted.
 */
using System.Net.Sockets;
using LanveTo;
using Xunit;

public class RankingTests
{
    [Fact]
    public void The_ranking_lists_the_worlds_roles_in_order_with_the_players_own_place()
    {
        using (var game = new Game())
        using (TcpClient other = game.LogInElsewhere("rankrival"))
        {
            // The rival is created before the player logs in, so it already exists when the
            // ranking is fetched; its regenerateLv is set directly on the server record.
            CreateRole(other, "Rival", 3);
            game.World.FindByName("Rival").regenerateLv = 1;
            Assert.True(game.LogIn("ranker") && game.host.WaitFor("LoginWindow/CreatRolePanel/CreateBtn"));
            Assert.True(game.host.Tap("LoginWindow/CreatRolePanel/Roles/Warrior/Click"));
            Assert.True(game.host.Tap("LoginWindow/CreatRolePanel/CreateBtn") && game.host.WaitFor("MainTownWindow/Head/Name"));
            string me = game.Label("MainTownWindow/Head/Name");
            Assert.True(game.host.Tap("MainTownWindow/Buttons/Rank"));
            // Waiting for the fourth row makes sure the overview has filled before rows are
            // searched by label.
            Assert.True(game.host.WaitFor("RankingWindow/List/Grid/Template(Clone)[3]"), game.host.Screen());
            string level = Row(game, "Level"), warrior = Row(game, "Warrior");
            Assert.Equal("Rival", game.Label(level + "/Name"));

            Assert.True(game.host.Tap(level + "/MoreBtn"));
            Assert.True(game.host.WaitFor("RankingListPanel/Scroll/Grid/Template(Clone)[1]"), game.host.Screen());
            Assert.Equal("Level ranking", game.Label("RankingListPanel/Title"));
            Assert.Equal("Rival", game.Label("RankingListPanel/Scroll/Grid/Template(Clone)[0]/Name"));
            Assert.Equal(me, game.Label("RankingListPanel/Scroll/Grid/Template(Clone)[1]/Name"));
            Assert.Equal("Reborn_BG1", game.host.Find("RankingListPanel/Scroll/Grid/Template(Clone)[0]/Head/Regenerate/BGSprite").GetComponent<UISprite>().spriteName);
            // The player has no rebirth, so its row has no Regenerate node at all.
            Assert.Null(game.host.Find("RankingListPanel/Scroll/Grid/Template(Clone)[1]/Head/Regenerate"));
            Assert.Equal("My rank: 2", game.Label("RankingListPanel/MyRank"));

            Assert.True(game.host.Tap("RankingListPanel/CloseBtn"));
            Assert.True(game.host.Tap(warrior + "/MoreBtn"));
            Assert.True(game.host.WaitFor("RankingListPanel/Scroll/Grid/Template(Clone)"), game.host.Screen());
            Assert.Equal("Warrior ranking", game.Label("RankingListPanel/Title"));
            Assert.Equal(me, game.Label("RankingListPanel/Scroll/Grid/Template(Clone)[0]/Name"));
            // The Warrior list has just one row, the player's.
            Assert.Null(game.host.Find("RankingListPanel/Scroll/Grid/Template(Clone)[1]"));
            Assert.Equal("My rank: 1", game.Label("RankingListPanel/MyRank"));
            Assert.Empty(game.host.Exceptions);
        }
    }

    private static string Row(Game game, string kind)
    {
        // Walks the overview rows by index until none is found and returns the path of the row
        // whose RankName matches, or null if none does.
        for (int i = 0; game.host.Find("RankingWindow/List/Grid/Template(Clone)[" + i + "]") != null; i++)
            if (game.Label("RankingWindow/List/Grid/Template(Clone)[" + i + "]/RankName") == kind)
                return "RankingWindow/List/Grid/Template(Clone)[" + i + "]";
        return null;
    }

    /// <summary>Creates the role of the bare connection and waits for the server's answer.</summary>
    private static void CreateRole(TcpClient other, string name, byte career)
    {
        Game.Request(other, new C2G_CREATE_ROLE { name = name, career = career }, ProtoID.G2C_CREATE_RESP);
    }
}
