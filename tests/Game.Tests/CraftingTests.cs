using System.Linq;
using LanveTo;
using Xunit;

/// <summary>Equipment crafting: selling, smelting and making, strengthening and gems, transforming.</summary>
public class CraftingTests
{
    private static bool Until(Game game, System.Func<bool> done)
    {
        for (int i = 0; i < 300 && !done(); i++)
            game.host.Frames(1);
        return done();
    }

    private static bool Tipped(Game game, string text)
    {
        return Until(game, () => TipsManager.Instance.shown.Any(t => t.msg.Contains(text)));
    }

    /// <summary>Logs a new role in with the given bag pieces (item id, locked) and bag items (item id, count), from the town.</summary>
    private static GameServer.Role Enter(Game game, string account, int[][] equips, int[][] items = null)
    {
        Assert.True(game.EnterTown(account), game.host.Screen());
        GameServer.Role role = game.World.Find(account);
        foreach (int[] e in equips)
            role.equips.Add(new INFO_EQUIP { itemGuid = game.World.NewGuid(), itemId = (short)e[0], locked = (byte)e[1] });
        foreach (int[] i in items ?? new int[0][])
            role.items.Add(new INFO_ITEM { itemGuid = game.World.NewGuid(), itemId = (short)i[0], stack = i[1] });
        game.Restart();
        Assert.True(game.LogIn(account) && game.host.WaitFor("MainTownWindow/Head/Name"), game.host.Screen());
        Assert.True(Until(game, () => Singleton<GameData>.Instance.capcity == 50), "the bag's reply did not come");
        return role;
    }

    /// <summary>The buy-gold window's gold icon opens the item tip with gold's name and description; a tap on its background closes it.</summary>
    [Fact]
    public void An_icon_opens_the_item_tip_and_a_tap_beside_it_closes_it()
    {
        using (var game = new Game())
        {
            Assert.True(game.EnterTown("tipper"), game.host.Screen());
            Assert.True(game.host.Tap("MainTownWindow/Money/GoldBg"));
            Assert.True(game.host.WaitFor("BuyGoldWindow/Goods1"), game.host.Screen());
            Assert.True(game.host.Tap("BuyGoldWindow/Goods1"));
            Assert.True(game.host.WaitFor("ItemTipsWindow/Tips/Label1(Clone)"), game.host.Screen());
            Assert.Equal(new[] { "Gold", "Coins to buy and upgrade with." },
                game.host.Find("ItemTipsWindow/Tips").GetComponentsInChildren<UILabel>().Select(l => l.text));
            Assert.True(game.host.Tap("ItemTipsWindow/Bg"));
            Assert.True(Until(game, () => game.host.Find("ItemTipsWindow") == null), game.host.Screen());
            Assert.NotNull(game.host.Find("BuyGoldWindow"));
            Assert.Empty(game.host.Exceptions);
        }
    }

    /// <summary>The two unlocked common pieces sell for their prices (120 + 80); the locked one stays; common again is refused with none left.</summary>
    [Fact]
    public void Selling_a_quality_pays_its_pieces_prices_and_an_empty_quality_is_refused()
    {
        using (var game = new Game())
        {
            var role = Enter(game, "seller", new[] { new[] { 21001, 0 }, new[] { 21002, 0 }, new[] { 21003, 0 }, new[] { 21001, 1 } });
            Assert.True(game.host.Tap("MainWindow/Common/PackBtn"));
            Assert.True(game.WaitForText("PackWindow/EquipContain/EquipWidget/BagBg/Num", "4/50"), game.host.Screen());
            Assert.True(game.host.Tap("PackWindow/SellBtn"));
            Assert.True(game.host.WaitFor("SellItemsWindow/Sell1Btn"), game.host.Screen());
            Assert.Equal("x2", game.Label("SellItemsWindow/Other/Frame1/Num1Label"));
            Assert.Equal("x1", game.Label("SellItemsWindow/Other/Frame2/Num2Label"));

            Assert.True(game.host.Tap("SellItemsWindow/Sell1Btn"));
            Assert.True(game.WaitForText("SellItemsWindow/Other/Frame1/Num1Label", "x0"), game.host.Screen());
            Assert.Equal(200L, role.gold);
            Assert.Equal(200L, Singleton<GameData>.Instance.playerData.iGold);
            Assert.Equal(new short[] { 21003, 21001 }, role.equips.Select(e => e.itemId));
            Assert.Equal("2/50", game.Label("PackWindow/EquipContain/EquipWidget/BagBg/Num"));

            Assert.True(game.host.Tap("SellItemsWindow/Sell1Btn"));
            Assert.True(Tipped(game, "No equipment of this quality to sell."));
            Assert.True(game.host.Tap("SellItemsWindow/CloseBtn"));
            Assert.True(Until(game, () => game.host.Find("SellItemsWindow") == null));
            Assert.Empty(game.host.Exceptions);
        }
    }

    /// <summary>The battle screen's settings tab switches auto-sell of uncommon pieces on; the server keeps it for the next login.</summary>
    [Fact]
    public void The_auto_sell_switches_are_kept_by_the_server()
    {
        using (var game = new Game())
        {
            var role = Enter(game, "autoseller", new int[0][]);
            const string panel = "BattleWindow/Tabs/Tab4/SettingPanel/";
            Assert.True(game.host.Tap("MainWindow/Common/BattleBtn"));
            Assert.True(game.host.WaitFor("BattleWindow/Tabs/Tab4"), game.host.Screen());
            Assert.True(game.host.Tap("BattleWindow/Tabs/Tab4"));
            Assert.True(game.host.WaitFor(panel + "Green"), game.host.Screen());
            Assert.False(game.host.Find(panel + "Green").GetComponent<UIToggle>().value);
            Assert.True(game.host.Tap(panel + "Green"));
            Assert.True(Tipped(game, "Auto-sell is set."));
            Assert.True(Until(game, () => role.autoSell.green == 1 && Singleton<GameData>.Instance.settingData.green));
            Assert.Equal(0, role.autoSell.white);

            game.Restart();
            Assert.True(game.LogIn("autoseller") && game.host.WaitFor("MainTownWindow/Head/Name"), game.host.Screen());
            Assert.True(game.host.Tap("MainWindow/Common/BattleBtn"));
            Assert.True(game.host.WaitFor("BattleWindow/Tabs/Tab4"), game.host.Screen());
            Assert.True(game.host.Tap("BattleWindow/Tabs/Tab4"));
            Assert.True(game.host.WaitFor(panel + "Green"), game.host.Screen());
            Assert.True(game.host.Find(panel + "Green").GetComponent<UIToggle>().value);
            Assert.False(game.host.Find(panel + "White").GetComponent<UIToggle>().value);
            Assert.Empty(game.host.Exceptions);
        }
    }
}
