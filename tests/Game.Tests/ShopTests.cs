/*
 * Exercises the exchange shop against the test server. A new role with no gold gets the free
 * potion into its bag and is sent to the buy-gold prompt for the 500-gold scroll. With gold set on
 * the server role, the daily pack is bought on two days by rewinding its stored shop time. The
 * experience boost bought last must then show in the battle window and in the hourly rates. InBag
 * reads counts from the client's bag, so its checks test what the client received.
 */
using Xunit;

public class ShopTests
{
    /// <summary>
    /// Paths into the first group's grid of the normal, boost and pack tabs; an indexed
    /// ItemPrefab(Clone) picks a later item.
    /// </summary>
    private const string Goods = "EXShopWindow/Animation/Offset/Panel/NormalScrollView/Wrap/GroupPrefab(Clone)/Grid/";
    private const string Boosts = "EXShopWindow/Animation/Offset/Panel/BuffScrollView/Wrap/GroupPrefab(Clone)/Grid/ItemPrefab(Clone)/";
    private const string Packs = "EXShopWindow/Animation/Offset/Panel/PackScrollView/Wrap/GroupPrefab(Clone)/Grid/ItemPrefab(Clone)/";

    private static int InBag(short itemId)
    {
        return Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID(itemId);
    }

    /// <summary>A new role has no gold: the free potion goes to the bag, the 500-gold scroll takes the not-enough-gold path. With gold
    /// from the world, the experience boost runs for a day, and the daily pack is bought, sold out, and bought again the next day.</summary>
    [Fact]
    public void The_shop_sells_its_goods_into_the_bag_for_their_price()
    {
        using (var game = new Game())
        {
            Assert.True(game.EnterTown("shopper"));
            Assert.True(game.host.Tap("MainTownWindow/Buildings/Shop"));
            Assert.True(game.host.WaitFor(Goods + "ItemPrefab(Clone)[1]/BUY_Button"), game.host.Screen());
            Assert.Equal("Small Potion", game.Label(Goods + "ItemPrefab(Clone)/ItemTitle/Text"));
            Assert.Equal("0", game.Label(Goods + "ItemPrefab(Clone)/Price/Text"));
            Assert.Equal("Strength Scroll", game.Label(Goods + "ItemPrefab(Clone)[1]/ItemTitle/Text"));
            Assert.Equal("500", game.Label(Goods + "ItemPrefab(Clone)[1]/Price/Text"));
            Assert.Equal("0", game.Label("EXShopWindow/Animation/Offset/Panel/BottomPanel/CoinTitle/Text"));

            Assert.True(game.host.Tap(Goods + "ItemPrefab(Clone)/BUY_Button"));
            // The buy is answered asynchronously, so frames run until the potion shows up, for at
            // most 300.
            for (int i = 0; i < 300 && InBag(10301) == 0; i++)
                game.host.Frames(1);
            Assert.Equal(1, InBag(10301));

            Assert.True(game.host.Tap(Goods + "ItemPrefab(Clone)[1]/BUY_Button"));
            Assert.True(game.host.WaitFor("ConfirmBox/Type_OK_Cancel/Confirm"), game.host.Screen());
            Assert.Equal("You need more gold. Buy gold now?", game.Label("ConfirmBox/Content"));
            // The refused buy adds no item 10302 and leaves the client's gold at 0.
            Assert.Equal(0, InBag(10302));
            Assert.Equal(0L, Singleton<GameData>.Instance.playerData.iGold);

            // The daily pack sells out until the next day; a boost runs for the days its view tells.
            Assert.True(game.host.Tap("ConfirmBox/Type_OK_Cancel/Cancel"));
            GameServer.Role role = game.World.Find("shopper");
            role.gold = 1000;
            // Each pass buys the pack once, so the bag's count of item 10142 equals the day
            // number: 1, then 2.
            for (int day = 1; day <= 2; day++)
            {
                Assert.True(game.host.Tap("EXShopWindow/Animation/Offset/Panel/TopPanel/TAB/Pack"));
                Assert.True(game.host.WaitFor(Packs + "BUY_Button"), game.host.Screen());
                Assert.Equal("Daily Supply Pack", game.Label(Packs + "ItemTitle/Text"));
                Assert.Null(game.host.Find(Packs + "SoldOutHint"));
                Assert.Equal("Limit 1 every 24 hours (0/1 bought)", game.Label(Packs + "RestrictHint/Label"));
                Assert.True(game.host.Tap(Packs + "BUY_Button"));
                Assert.True(game.host.WaitFor(Packs + "SoldOutHint"), game.host.Screen());
                Assert.Equal(day, InBag(10142));
                // A second buy on the same day is refused with a tip and changes nothing in the
                // bag.
                Assert.True(game.host.Tap(Packs + "BUY_Button"));
                Assert.Contains(TipsManager.Instance.shown, t => t.msg.Contains("Sold out"));
                game.host.Frames(30);
                Assert.Equal(day, InBag(10142));
                Assert.True(game.host.Tap("EXShopWindow/Animation/Offset/Panel/BACK_Button"));
                // Moving the stored time back 86400 seconds, one day, lets the next visit buy the
                // pack again; gold is set again for the next pass and, after the last pass, for
                // the boost.
                role.worldShopTime[30] -= 86400;
                role.gold = day * 1000;
                // Reopening the shop at the end of each pass also leaves it open for the boost tab
                // after the loop.
                Assert.True(game.host.Tap("MainTownWindow/Buildings/Shop"));
            }
            Assert.True(game.host.Tap("EXShopWindow/Animation/Offset/Panel/TopPanel/TAB/Buff"));
            Assert.True(game.host.WaitFor(Boosts + "BUY_Button"), game.host.Screen());
            Assert.Equal("Experience Boost", game.Label(Boosts + "ItemTitle/Text"));
            Assert.Equal("Lasts: 1 d", game.Label(Boosts + "TimeHint/Label"));
            Assert.True(game.host.Tap(Boosts + "BUY_Button"));
            for (int i = 0; i < 300 && Singleton<GameData>.Instance.playerData.buffInfo.expBuff == 0; i++)
                game.host.Frames(1);
            // A one-day boost has 86400 seconds; the lower bound allows for seconds passing before
            // the value is read.
            Assert.InRange(Singleton<GameData>.Instance.playerData.buffInfo.expBuff, 86390, 86400);
            Assert.Equal(0, Singleton<GameData>.Instance.playerData.buffInfo.coinBuff);
            // The battle screen shows it, and the first map's hourly experience (10 a fight) is twice its gold.
            Assert.True(game.host.Tap("EXShopWindow/Animation/Offset/Panel/BACK_Button") && game.host.Tap("MainWindow/Common/BattleBtn"));
            Assert.True(game.host.WaitFor("BattleWindow/Buffs/Grid/ExpBuff"), game.host.Screen());
            LanveTo.W2C_EXPGOLDRATE rate = null;
            // Frames advance in the loop header, so the rate is polled until the server's gold
            // rate arrives.
            for (int i = 0; i < 300 && (rate == null || rate.goldRate == 0); i++, game.host.Frames(1))
                rate = Singleton<GameData>.Instance.playerData.expgoldRate;
            Assert.Equal(1800, rate.goldRate);
            // The rates are per hour, so 3600 experience at 10 a fight is 360 fights an hour.
            Assert.Equal(3600, rate.expRate);
            Assert.Empty(game.host.Exceptions);
        }
    }
}
