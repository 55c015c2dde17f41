/*
 * Plays a new role through the hell tower from the town. Floor 1 is won with no deal window, and
 * floor 2 is lost, which opens the demon deal; its labels, buy and close are then checked against
 * the server role. Each step waits for the window that the previous step opens. The final
 * rechallenge checks that a second loss on the same day leaves the deal closed while the server
 * still counts both losses.
 */
using System.Linq;
using Xunit;

public class DevilTradeTests
{
    /// <summary>Losing a hell fight (floor 2's boss, 500, against a new role's 170) activates the demon deal: its
    /// diamonds and gift items, price and saving show; a buy makes a pay order that stays unpaid, and the next loss
    /// of the day brings no second deal.</summary>
    [Fact]
    public void A_lost_hell_fight_offers_the_demon_deal_whose_buy_stays_unpaid()
    {
        using (var game = new Game())
        {
            const string deal = "DevilTradeWindow/";
            Assert.True(game.EnterTown("demonDealer"), game.host.Screen());
            // Waits until the client holds the current hell info before it taps the trials
            // entrance.
            for (int i = 0; i < 300 && Singleton<GameData>.Instance.hellData.curHellInfo == null; i++)
                game.host.Frames(1);
            Assert.True(game.host.Tap("MainTownWindow/Buildings/PVEEntrance"));
            Assert.True(game.host.WaitFor("PVEEntrance/HellButton"), game.host.Screen());
            Assert.True(game.host.Tap("PVEEntrance/HellButton"));
            Assert.True(game.WaitForText("HellWindow/Floor", "Floor 1"), game.host.Screen());
            Assert.True(game.host.Tap("HellWindow/FightBtn"));
            Assert.True(game.host.WaitFor("EliteSuccess/Panel/CloseBtn"), game.host.Screen());
            Assert.Null(game.host.Find("DevilTradeWindow"));
            Assert.True(game.host.Tap("EliteSuccess/Panel/CloseBtn"));
            Assert.True(game.WaitForText("HellWindow/Floor", "Floor 2"), game.host.Screen());

            Assert.True(game.host.Tap("HellWindow/FightBtn"));
            Assert.True(game.WaitForText(deal + "Discount", "4.99"), game.host.Screen());
            Assert.Equal("9.99", game.Label(deal + "Price"));
            Assert.Equal("x500", game.Label(deal + "Rewards/RewardItem0/NumValue"));
            Assert.Equal("Diamonds", game.Label(deal + "Rewards/RewardItem0/ItemName"));
            Assert.Equal("Hellfire Mail", game.Label(deal + "Rewards/RewardItem2/ItemName"));
            Assert.Equal("x50", game.Label(deal + "Rewards/RewardItem3/NumValue"));
            Assert.Equal("-50%", game.Label(deal + "Off"));
            // The countdown may still read 2:00:00, or it may have dropped into 1:59 by the time
            // the label is read.
            Assert.Matches("^Ends in (2:00:00|1:59:..)$", game.Label(deal + "CountDown"));

            Assert.True(game.host.Tap(deal + "BuyBtn"));
            GameServer.Role role = game.World.Find("demonDealer");
            for (int i = 0; i < 300 && role.openOrders.Count == 0; i++)
                game.host.Frames(1);
            // The buy leaves exactly one open order on the server role, and its value is 17.
            Assert.Equal(17, role.openOrders.Values.Single());
            // After 30 more frames the diamonds are still 0, so the open order alone grants
            // nothing.
            game.host.Frames(30);
            Assert.Equal(0, role.diamond);
            Assert.NotNull(game.host.Find("DevilTradeWindow"));
            Assert.True(game.host.Tap(deal + "CloseBtn"));
            for (int i = 0; i < 100 && game.host.Find("DevilTradeWindow") != null; i++)
                game.host.Frames(1);

            // Closing the deal returns to the fail panel; its rechallenge fights floor 2 again and
            // loses.
            Assert.True(game.host.WaitFor("EliteFail/Rechallenge"), game.host.Screen());
            Assert.True(game.host.Tap("EliteFail/Rechallenge"));
            Assert.True(game.host.WaitFor("EliteFail/Rechallenge"), game.host.Screen());
            game.host.Frames(30);
            Assert.Null(game.host.Find("DevilTradeWindow"));
            // hellLost counts both losses, yet the deal window did not come back for the second
            // one.
            Assert.Equal(2, role.hellLost);
            Assert.Empty(game.host.Exceptions);
        }
    }
}
