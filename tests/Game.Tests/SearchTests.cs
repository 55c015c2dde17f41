/*
 * Checks the tavern draws against the server role. The first test uses the free search and accepts
 * either outcome of its pool, checks that server and client agree, and then finds the 50-diamond
 * draw refused for lack of diamonds. The second test gives the role every mercenary of that pool
 * plus diamonds on the server, restarts so the client reloads them, and draws until a result other
 * than the potion comes up. That result must arrive as mercenary pieces.
 */
using System.Linq;
using OBRANOR.Config;
using Xunit;

public class SearchTests
{
    private const string List = "SearchWindow/List/Grid/";

    /// <summary>The tavern's free draw gives one lot of its pool (a mercenary or 5 potions) to the role and shows it;
    /// then only the 50-diamond pool is left, and a new role without diamonds is refused.</summary>
    [Fact]
    public void A_free_draw_gives_the_role_what_it_shows_then_a_paid_draw_without_diamonds_is_refused()
    {
        using (var game = new Game())
        {
            Assert.True(game.EnterTown("seeker"));
            Assert.True(game.host.Tap("MainTownWindow/Buildings/Mercenary"));
            Assert.True(game.host.WaitFor(List + "Item3/DrawBtn"), game.host.Screen());
            Assert.Equal("Free search", game.Label(List + "Item3/Name"));

            Assert.True(game.host.Tap(List + "Item3/DrawBtn"));
            Assert.True(game.host.WaitFor("SearchWindow/ResultPanel/Bottom/OkBtn"), game.host.Screen());
            GameServer.Role role = game.World.Find("seeker");
            Assert.Equal(0, role.lotteryFree);
            int potions = role.items.Where(i => i.itemId == 10301).Sum(i => i.stack);
            // Items with id 10301 count in fives, so the sum of 1 means one draw gave either one
            // mercenary or exactly one lot of 5 potions, not both.
            Assert.True(role.mercenaries.Count + potions / 5 == 1);
            if (role.mercenaries.Count == 1)
            {
                short id = role.mercenaries[0].mercenaryId;
                Assert.NotNull(MercenaryData.FindOwnMercnary(id));
                Assert.True(game.host.WaitFor("MercGainWindow/Confirm"), game.host.Screen());
                // The gain window must name the same mercenary the server stored, looked up in the
                // mercenary table by its id.
                Assert.Equal(R2ConfigBase<int, R2CfgMercenary>.dataMap[id].name, game.Label("MercGainWindow/Name"));
                Assert.True(game.host.Tap("MercGainWindow/Confirm"));
            }
            else
            {
                Assert.Equal("Small Potion", game.Label("SearchWindow/ResultPanel/Result/ResultItem(Clone)/ItemName"));
                Assert.Equal(5, Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID(10301));
            }
            Assert.True(game.host.Tap("SearchWindow/ResultPanel/Bottom/OkBtn"));

            Assert.True(game.host.WaitFor(List + "Item2/DrawBtn"), game.host.Screen());
            Assert.Equal("50", game.Label(List + "Item2/Price/Num"));
            Assert.True(game.host.Tap(List + "Item2/DrawBtn"));
            Assert.True(game.host.WaitFor("ConfirmBox/Type_OK_Cancel/Confirm"), game.host.Screen());
            Assert.Equal("You need more diamonds. Recharge now?", game.Label("ConfirmBox/Content"));
            // The refused draw changed nothing: there is still one lot in total.
            Assert.Equal(1, role.mercenaries.Count + role.items.Where(i => i.itemId == 10301).Sum(i => i.stack) / 5);
            Assert.Empty(game.host.Exceptions);
        }
    }

    /// <summary>A role that owns every mercenary of the 50-diamond pool gets a drawn one as its pieces (R2CfgComposeMer: a whole
    /// one's worth), shown as the pieces, with no new mercenary; the pool's potions may come first.</summary>
    [Fact]
    public void A_draw_of_a_mercenary_the_role_owns_gives_its_pieces()
    {
        using (var game = new Game())
        {
            const string Result = "SearchWindow/ResultPanel/Result/ResultItem(Clone)/";
            Assert.True(game.EnterTown("repeater"));
            GameServer.Role role = game.World.Find("repeater");
            foreach (short id in new short[] { 1001, 1002, 2001, 3001 })
                role.mercenaries.Add(new LanveTo.INFO_MERCENARY { mercenaryId = id, curStar = 1 });
            // 500 diamonds pay for exactly the loop's at most 10 draws of 50 each; lotteryFree 0
            // leaves only the paid pool.
            role.diamond = 500;
            role.lotteryFree = 0;
            // The client sees these server-side changes only after a restart and a new login.
            game.Restart();
            Assert.True(game.LogIn("repeater") && game.host.WaitFor("MainTownWindow/Head/Name"), game.host.Screen());
            Assert.True(game.host.Tap("MainTownWindow/Buildings/Mercenary"));
            string got = "Small Potion";
            // Draws repeat while the result is the potion, so the loop stops at the first
            // mercenary result.
            for (int i = 0; i < 10 && got == "Small Potion"; i++)
            {
                Assert.True(game.host.WaitFor(List + "Item2/DrawBtn") && game.host.Tap(List + "Item2/DrawBtn"), game.host.Screen());
                Assert.True(game.host.WaitFor("SearchWindow/ResultPanel/Bottom/OkBtn"), game.host.Screen());
                got = game.Label(Result + "ItemName");
                Assert.True(game.host.Tap("SearchWindow/ResultPanel/Bottom/OkBtn"));
            }
            // The result's label is resolved to its item, and the item to the compose row that
            // uses it; that row's fromNum is one whole mercenary's worth of pieces.
            R2CfgItem piece = R2ConfigBase<int, R2CfgItem>.dataMap.Values.Single(i => i.name == got);
            int count = R2ConfigBase<int, R2CfgComposeMer>.dataMap.Values.Single(c => c.itemID == piece.itemID).fromNum;
            Assert.Equal(count, role.items.Single(i => i.itemId == piece.itemID).stack);
            Assert.Equal(count, Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID((short)piece.itemID));
            Assert.Equal(4, role.mercenaries.Count);
            Assert.Null(game.host.Find("MercGainWindow"));
            Assert.Empty(game.host.Exceptions);
        }
    }
}
