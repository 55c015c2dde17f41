/*
 * Buys gold from the town's gold window and checks both the screen and the server data. The two
 * free buys each add 1100 gold (0 to 1100 to 2200), after which the cost label switches to 10
 * diamonds. A third buy with no diamonds ends in a recharge prompt and a tip, and gold stays at
 * 2200. Moving the role's day back by one on the server restores both free buys the next time the
 * window opens.
 */
using System;
using Xunit;

public class BuyGoldTests
{
    [Fact]
    public void The_free_buys_add_gold_then_a_paid_buy_without_diamonds_is_refused()
    {
        using (var game = new Game())
        {
            // shows waits until the label at path reads text; every money and tips check goes
            // through it because the labels change only after the server replies.
            Func<string, string, bool> shows = (path, text) => game.WaitForText(path, text);
            Assert.True(game.EnterTown("goldbuyer"), game.host.Screen());
            Assert.True(game.host.Tap("MainTownWindow/Money/GoldBg"));
            Assert.True(shows("BuyGoldWindow/Tips", "Free buys left today: 2"), game.host.Screen());
            Assert.Equal("1100", game.Label("BuyGoldWindow/GoldValue"));
            Assert.Equal("0", game.Label("BuyGoldWindow/GemValue"));

            Assert.True(game.host.Tap("BuyGoldWindow/Buy"));
            Assert.True(shows("MainTownWindow/Money/GoldBg/Num", "1100"), game.host.Screen());
            Assert.True(shows("BuyGoldWindow/Tips", "Free buys left today: 1"), game.host.Screen());
            Assert.True(game.host.Tap("BuyGoldWindow/Buy"));
            Assert.True(shows("MainTownWindow/Money/GoldBg/Num", "2200"), game.host.Screen());
            // Once both free buys are spent the tips label switches to the paid count, and
            // GemValue shows 10 instead of 0.
            Assert.True(shows("BuyGoldWindow/Tips", "Buys left today: 10"), game.host.Screen());
            Assert.Equal("10", game.Label("BuyGoldWindow/GemValue"));

            Assert.True(game.host.Tap("BuyGoldWindow/Buy"));
            Assert.True(shows("ConfirmBox/Content", "Buy gold for diamonds?"), game.host.Screen());
            Assert.True(game.host.Tap("ConfirmBox/Type_OK_Cancel/Confirm"));
            Assert.True(shows("ConfirmBox/Content", "You need more diamonds. Recharge now?"), game.host.Screen());
            Assert.Contains(TipsManager.Instance.shown, t => t.msg.Contains("Not enough diamonds."));
            // Thirty frames let any late reply arrive before confirming that neither gold nor
            // diamonds changed.
            game.host.Frames(30);
            Assert.Equal("2200", game.Label("MainTownWindow/Money/GoldBg/Num"));
            Assert.Equal("0", game.Label("MainTownWindow/Money/DiamondBg/Num"));

            // The next day the free buys are back.
            Assert.True(game.host.Tap("ConfirmBox/Type_OK_Cancel/Cancel") && game.host.Tap("BuyGoldWindow/Close"));
            // Setting day to yesterday's UTC date makes the server treat the next request as a new
            // day.
            game.World.Find("goldbuyer").day = DateTime.UtcNow.Date.AddDays(-1);
            Assert.True(game.host.Tap("MainTownWindow/Money/GoldBg"));
            Assert.True(shows("BuyGoldWindow/Tips", "Free buys left today: 2"), game.host.Screen());
            Assert.Empty(game.host.Exceptions);
        }
    }
}
