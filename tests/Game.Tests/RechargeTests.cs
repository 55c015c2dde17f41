/*
 * Walks the recharge flow against the test server. The VIP and first-recharge windows open and
 * close over the town, and the first-recharge reward button leads to the product store. A purchase
 * there leaves an open order on the server while diamonds and VIP level stay at zero. The VIP
 * pages are then checked from the store.
 */
using System.Linq;
using Xunit;

public class RechargeTests
{
    /// <summary>The VIP window opens over the town and over the store, and closes back to them.</summary>
    [Fact]
    public void The_store_lists_the_products_a_buy_stays_unpaid_and_VIP_stays_at_level_0()
    {
        using (var game = new Game())
        {
            Assert.True(game.EnterTown("payer"), game.host.Screen());
            // The three steps are joined, so one failure message with the screen dump covers
            // whichever of them stalls.
            Assert.True(game.host.WaitFor("MainTownWindow/VIPBtn") && game.host.Tap("MainTownWindow/VIPBtn") && game.host.WaitFor("VIPWindow/CloseBtn"), game.host.Screen());
            Assert.True(game.host.Tap("VIPWindow/CloseBtn"));
            Assert.True(game.host.WaitFor("MainTownWindow/Head") && game.host.Find("VIPWindow") == null, game.host.Screen());
            Assert.True(game.host.WaitFor("MainTownWindow/Activitys/btn_0"), game.host.Screen());
            Assert.True(game.host.Tap("MainTownWindow/Activitys/btn_0"));
            Assert.True(game.host.WaitFor("FirstRechargeWindow/Rewards/RewardItem2"), game.host.Screen());
            Assert.Equal("x100", game.Label("FirstRechargeWindow/Rewards/RewardItem0/NumValue"));
            Assert.Equal("x5", game.Label("FirstRechargeWindow/Rewards/RewardItem2/NumValue"));
            Assert.True(game.host.Tap("FirstRechargeWindow/CloseBtn"));
            Assert.Null(game.host.Find("FirstRechargeWindow"));
            // Reopening after the close checks that the window can be shown a second time.
            Assert.True(game.host.Tap("MainTownWindow/Activitys/btn_0"));
            Assert.True(game.host.WaitFor("FirstRechargeWindow/Rewards/RewardItem2"), game.host.Screen());

            Assert.True(game.host.Tap("FirstRechargeWindow/RewardBtn/Reward"));
            string node = "RechargeWindow/Scroll/Grid/ProductNode";
            Assert.True(game.host.WaitFor(node + "[2]"), game.host.Screen());
            Assert.Equal("0.99", game.Label(node + "[0]/Info/BuyButton/PriceLabel"));
            Assert.Equal("1280[ffcd00] + 1530[-]", game.Label(node + "[2]/Info/ItemNumLabel"));
            Assert.Equal("20% off", game.Label(node + "[2]/Info/DiscountLabel"));
            Assert.NotNull(game.host.Find("RechargeWindow/DoubleMarks"));

            // The second product is bought; the mask appears while the purchase waits.
            Assert.True(game.host.Tap(node + "[1]/Info/BuyButton"));
            Assert.True(game.host.WaitFor("RechargeWindow/Mask"), game.host.Screen());
            // No payment completes here, so frames run to let any reply arrive before the balance
            // is checked to be still 0.
            game.host.Frames(30);
            Assert.Equal("0", game.Label("MainTownWindow/Money/DiamondBg/Num"));
            GameServer.Role role = game.World.Find("payer");
            // Single throws unless exactly one order is open, so an extra order from the tap would
            // also fail here.
            Assert.Equal(2, role.openOrders.Values.Single());
            Assert.Equal(0, role.diamond);
            Assert.Equal(0, role.viplv);

            Assert.True(game.host.Tap("RechargeWindow/VIPBtn"));
            Assert.True(game.host.WaitFor("VIPWindow/Info/Exp"), game.host.Screen());
            Assert.Equal("0", game.Label("VIPWindow/Info/VipLv"));
            Assert.Equal("0/100", game.Label("VIPWindow/Info/Exp"));
            // Paging right from level 0 shows the rights of VIP level 1, one per line.
            Assert.True(game.host.Tap("VIPWindow/RightBtn"));
            Assert.Equal("1", game.Label("VIPWindow/Page/Lv"));
            Assert.Equal("Extra gold buys a day: 1\nExtra gold from battles: 5%\nElite stages bought a day: 4\nRushes bought a day: 4", game.Label("VIPWindow/Page/Rights"));
            Assert.True(game.host.Tap("VIPWindow/CloseBtn") && game.host.Tap("RechargeWindow/CloseBtn"), game.host.Screen());
            Assert.True(game.host.WaitFor("MainTownWindow/Head") && game.host.Find("RechargeWindow") == null, game.host.Screen());
            Assert.Empty(game.host.Exceptions);
        }
    }
}
