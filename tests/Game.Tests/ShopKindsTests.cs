/*
 * Drives the shops other than the world shop through the client UI and checks both sides of each
 * trade. Each test enters town with a fresh role, edits that role's money or level on the server
 * through game.World, and in some tests restarts and logs in again so the client loads the changed
 * role. It then taps buttons, waits for labels, and compares the client's bag and balances with
 * the server's role record. The helpers poll frame by frame: for town activity icons, for tip
 * messages, and for countdown labels that may be a few seconds off. Every test ends by asserting
 * that the host recorded no exceptions.
 */
using System;
using System.Linq;
using Xunit;

/// <summary>The shops beside the world shop, each paid in its own money.</summary>
public class ShopKindsTests
{
    /// <summary>
    /// Counts an item in the client's consumable bag rather than in the server's role, so the count
    /// only changes once the server's reply has been handled. This is why tests poll it for several
    /// frames after a buy.
    /// </summary>
    private static int InBag(short itemId)
    {
        return Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID(itemId);
    }

    /// <summary>The town's activity icon whose label reads text (the icons follow the activities the server lists), or null.</summary>
    private static string Icon(Game game, string text)
    {
        // Scans btn_0 through btn_19 once per frame for up to 300 frames. The frame advance sits
        // in the for clause, so it runs after each full scan. The icons appear only once the
        // server's activity list has arrived.
        for (int f = 0; f < 300; f++, game.host.Frames(1))
            for (int i = 0; i < 20; i++)
            {
                string path = "MainTownWindow/Activitys/btn_" + i;
                // Find is checked first so that only buttons that exist have their label read. The
                // first button whose label equals text exactly wins.
                if (game.host.Find(path + "/Label") != null && game.Label(path + "/Label") == text)
                    return path;
            }
        // Returning null instead of failing lets the caller fold the miss into its own assertion,
        // which carries a screen dump.
        return null;
    }

    /// <summary>True when label reads text(t) for t the seconds left to the activities' end or the UTC day's end, give or
    /// take five (the lucky nine shop counts down by game time).</summary>
    private static bool Shows(string label, Func<int, string> text, int left)
    {
        // Range(left - 5, 11) yields left-5 through left+5 inclusive. For example, left 3600 tries
        // 3595 to 3605, and the label matches if it equals text(t) for any of them. This absorbs
        // the seconds between reading the server clock and the label being drawn.
        return Enumerable.Range(left - 5, 11).Any(t => label == text(t));
    }

    private static bool Tipped(Game game, string text)
    {
        // Waits up to 300 frames for a tip containing text. The check is repeated after the loop
        // so the result holds whether the tip arrived early or never. Every entry in shown is
        // searched, not only tips added after the call.
        for (int i = 0; i < 300 && !TipsManager.Instance.shown.Any(t => t.msg.Contains(text)); i++)
            game.host.Frames(1);
        return TipsManager.Instance.shown.Any(t => t.msg.Contains(text));
    }

    /// <summary>A guild's sign-in gives 100 guild gold: the guild shop sells its ration (40) from the list and its
    /// whetstone (50) from the detail window, then refuses the standard (80) for the 10 left.</summary>
    [Fact]
    public void The_guild_shop_sells_for_guild_gold_and_refuses_what_it_does_not_cover()
    {
        using (var game = new Game())
        {
            // Guild shop cells are addressed by index under Container, for example
            // Container/0/NameLab.
            const string shop = "ShopWindow/", good = "ShopWindow/Container/";
            Assert.True(game.EnterTown("guildShopper"), game.host.Screen());
            // The diamonds are set on the server role before the guild is created. The test never
            // checks what creation spends.
            game.World.Find("guildShopper").diamond = 100;
            Assert.True(game.host.Tap("MainTownWindow/Buildings/Association"));
            Assert.True(game.host.WaitFor("GuildApplyWindow/CreateBtn"), game.host.Screen());
            Assert.True(game.host.Tap("GuildApplyWindow/CreateBtn"));
            Assert.True(game.host.Type("GuildApplyWindow/CreatePanel/NameInput", "Traders"));
            Assert.True(game.host.Tap("GuildApplyWindow/CreatePanel/CreateConfirmBtn"));
            // Waiting for the guild's name on the main window confirms the creation reply was
            // handled before sign-in is tapped.
            Assert.True(game.WaitForText("GuildMainWindow/Info/Name", "Traders"), game.host.Screen());
            Assert.True(game.host.Tap("GuildMainWindow/SignInBtn"));
            // The fund reading 100 after sign-in is the guild gold the shop spends below.
            Assert.True(game.WaitForText("GuildMainWindow/Info/Fund", "100"), game.host.Screen());

            Assert.True(game.host.Tap("GuildMainWindow/ShopBtn"));
            // ConsumablesNum shows the guild gold the shop is paid in. Waiting for 100 ensures the
            // shop opened with the signed-in balance.
            Assert.True(game.WaitForText(shop + "ConsumablesNum", "100"), game.host.Screen());
            Assert.Equal("Guild shop", game.Label(shop + "Title/Name"));
            // The guild shop shows no refresh button, unlike the honour shop below.
            Assert.Null(game.host.Find(shop + "RefreshBtn"));
            Assert.Equal("Guild Ration", game.Label(good + "0/NameLab"));
            Assert.Equal("x40", game.Label(good + "0/CoinNumLab"));
            Assert.Equal("Guild Standard", game.Label(good + "2/NameLab"));
            // The absence of a fourth cell pins the list at exactly three goods.
            Assert.Null(game.host.Find(good + "3"));

            Assert.True(game.host.Tap(good + "0/BuyBtn"));
            // 100 - 40 = 60 after the ration bought from the list.
            Assert.True(game.WaitForText(shop + "ConsumablesNum", "60"), game.host.Screen());
            Assert.Equal(1, InBag(26003));
            // Tapping the good's icon, not its buy button, opens the detail window, which has its
            // own buy button.
            Assert.True(game.host.Tap(good + "1/ShopIconItem/IconBtn"));
            Assert.True(game.WaitForText("ShopDetailWindow/NameLab", "Guild Whetstone"), game.host.Screen());
            Assert.Equal("Sharpens a member's blade.", game.Label("ShopDetailWindow/Details"));
            Assert.True(game.host.Tap("ShopDetailWindow/BuyBtn"));
            // 60 - 50 = 10 after the whetstone bought from the detail window.
            Assert.True(game.WaitForText(shop + "ConsumablesNum", "10"), game.host.Screen());
            Assert.Equal(1, InBag(26004));

            Assert.True(game.host.Tap(good + "2/BuyBtn"));
            // The standard costs 80 and only 10 is left, so the buy is refused with a tip.
            Assert.True(Tipped(game, "Not enough guild gold."), game.host.Screen());
            Assert.Equal(0, InBag(26005));
            // Single() also asserts that the guild's gold map has exactly one entry. Its value
            // staying at 10 shows the refused buy took nothing on the server.
            Assert.Equal(10, GameServer.Guilds.Of(game.World, game.World.Find("guildShopper")).gold.Values.Single());
            Assert.Empty(game.host.Exceptions);
        }
    }

    /// <summary>With 250 honour (the arena's money), the honour shop sells its tonic (60) once a draw; a refresh
    /// (20 honour) draws again and the tonic sells again, and the draught (150) is refused for the 110 left.</summary>
    [Fact]
    public void The_honour_shop_sells_each_good_once_a_draw_and_refreshes_for_honour()
    {
        using (var game = new Game())
        {
            const string shop = "ShopWindow/", good = "ShopWindow/Container/";
            Assert.True(game.EnterTown("honourShopper"), game.host.Screen());
            GameServer.Role role = game.World.Find("honourShopper");
            // Only the server value is set and there is no restart. Waiting for the shop to show
            // 250 confirms the shop read the new balance.
            role.honor = 250;
            Assert.True(game.host.Tap("MainTownWindow/Buildings/DieArena"));
            Assert.True(game.host.WaitFor("PVPEntrance/Arena"), game.host.Screen());
            Assert.True(game.host.Tap("PVPEntrance/Arena"));
            Assert.True(game.host.WaitFor("ArenaWindow/TabWidget/ShopTab"), game.host.Screen());
            Assert.True(game.host.Tap("ArenaWindow/TabWidget/ShopTab"));
            Assert.True(game.WaitForText(shop + "ConsumablesNum", "250"), game.host.Screen());
            Assert.Equal("Honour shop", game.Label(shop + "Title/Name"));
            Assert.Equal("Honour Tonic", game.Label(good + "0/NameLab"));
            Assert.Equal("x60", game.Label(good + "0/CoinNumLab"));

            Assert.True(game.host.Tap(good + "0/BuyBtn"));
            // 250 - 60 = 190 after the first tonic.
            Assert.True(game.WaitForText(shop + "ConsumablesNum", "190"), game.host.Screen());
            Assert.True(game.host.Tap(good + "0/BuyBtn"));
            // A second buy of the same good within one draw is refused, because each good sells
            // once per draw.
            Assert.True(Tipped(game, "No purchases left"), game.host.Screen());
            // The refresh asks for confirmation before spending honour. The confirm box's content
            // is checked before accepting.
            Assert.True(game.host.Tap(shop + "RefreshBtn/Refresh"));
            Assert.True(game.host.WaitFor("ConfirmBox/Type_OK_Cancel/Confirm"), game.host.Screen());
            Assert.Equal("Refresh the goods on offer?", game.Label("ConfirmBox/Content"));
            Assert.True(game.host.Tap("ConfirmBox/Type_OK_Cancel/Confirm"));
            // 190 - 20 = 170, which is the refresh price.
            Assert.True(game.WaitForText(shop + "ConsumablesNum", "170"), game.host.Screen());
            Assert.True(game.host.Tap(good + "0/BuyBtn"));
            // After the refresh the same good sells again: 170 - 60 = 110.
            Assert.True(game.WaitForText(shop + "ConsumablesNum", "110"), game.host.Screen());
            // The count of two is one per successful tonic purchase, one before and one after the
            // refresh.
            Assert.Equal(2, InBag(26001));

            Assert.True(game.host.Tap(good + "1/BuyBtn"));
            // The draught costs 150 against 110 left. The server's honour and the bag are then
            // checked to be unchanged.
            Assert.True(Tipped(game, "Not enough honour."), game.host.Screen());
            Assert.Equal(110, role.honor);
            Assert.Equal(0, InBag(26002));
            Assert.True(game.host.Tap(shop + "Close"));
            // Two frames give the window time to be destroyed before the null check.
            game.host.Frames(2);
            Assert.Null(game.host.Find("ShopWindow"));
            Assert.Empty(game.host.Exceptions);
        }
    }

    /// <summary>Hell's first floor pays 30 hell coins: the hell shop sells the warrior's mail (20) and blade (10)
    /// into the equipment bag, then refuses the mail for want of coins; the mage filter shows the staff, whose icon opens its detail.</summary>
    [Fact]
    public void The_hell_shop_sells_equipment_for_the_hell_coins_that_floors_pay()
    {
        using (var game = new Game())
        {
            const string row = "HellShopWindow/List/Wrap/";
            Assert.True(game.EnterTown("hellShopper"), game.host.Screen());
            // Polls until the client holds the current hell info, so that the hell window opens
            // with its data.
            for (int i = 0; i < 300 && Singleton<GameData>.Instance.hellData.curHellInfo == null; i++)
                game.host.Frames(1);
            Assert.True(game.host.Tap("MainTownWindow/Buildings/PVEEntrance"));
            Assert.True(game.host.WaitFor("PVEEntrance/HellButton"), game.host.Screen());
            Assert.True(game.host.Tap("PVEEntrance/HellButton"));
            Assert.True(game.WaitForText("HellWindow/Floor", "Floor 1"), game.host.Screen());
            Assert.True(game.host.Tap("HellWindow/FightBtn"));
            Assert.True(game.host.WaitFor("EliteSuccess/Panel/CloseBtn"), game.host.Screen());
            Assert.True(game.host.Tap("EliteSuccess/Panel/CloseBtn"));
            // Winning the first floor and closing the result moves the hell window on to Floor 2.
            Assert.True(game.WaitForText("HellWindow/Floor", "Floor 2"), game.host.Screen());

            Assert.True(game.host.Tap("HellWindow/ShopBtn"));
            // The first floor's reward sets the hell coin count to 30.
            Assert.True(game.WaitForText("HellShopWindow/Coins/Num", "30"), game.host.Screen());
            Assert.True(game.WaitForText(row + "Item0/Name", "Hellfire Mail"), game.host.Screen());
            Assert.Equal("Lv.3", game.Label(row + "Item0/Lv"));
            Assert.Equal("20", game.Label(row + "Item0/Price"));
            Assert.Equal("Hellforged Blade", game.Label(row + "Item1/Name"));
            // With the default filter only two goods are listed, since Item2 is absent.
            Assert.Null(game.host.Find(row + "Item2"));

            Assert.True(game.host.Tap(row + "Item0/BuyBtn"));
            // 30 - 20 = 10 after the mail.
            Assert.True(game.WaitForText("HellShopWindow/Coins/Num", "10"), game.host.Screen());
            Assert.True(game.host.Tap(row + "Item1/BuyBtn"));
            // 10 - 10 = 0 after the blade.
            Assert.True(game.WaitForText("HellShopWindow/Coins/Num", "0"), game.host.Screen());
            Assert.True(game.host.Tap(row + "Item0/BuyBtn"));
            // Buying the mail again with 0 coins is refused.
            Assert.True(Tipped(game, "Not enough hell coins."), game.host.Screen());
            GameServer.Role role = game.World.Find("hellShopper");
            // Assert.Equal on arrays compares element by element, so role.equips must hold exactly
            // these ids in this order. The server coin count is checked to be 0 as well.
            Assert.Equal(new short[] { 26011, 26010 }, role.equips.Select(e => e.itemId).ToArray());
            Assert.Equal(0, role.hellCoin);

            Assert.True(game.host.Tap("HellShopWindow/Filter/Mage"));
            // The mage filter replaces the list with a single good.
            Assert.True(game.WaitForText(row + "Item0/Name", "Cinder Staff"), game.host.Screen());
            Assert.Null(game.host.Find(row + "Item1"));
            // A good's icon opens its detail, with its base attributes' range.
            Assert.True(game.host.Tap(row + "Item0/RewardItem"));
            Assert.True(game.WaitForText("EquipDetailWindow/BgFrame/TopFrame/NameBg/Name", "Cinder Staff"), game.host.Screen());
            // Row [6] is the seventh EquipDetailItem clone. EndsWith ignores any prefix text on
            // its labels, and the value label must end with the range 5-10.
            Assert.EndsWith("Strength", game.Label("EquipDetailWindow/BgFrame/CenterFrame/Detail/Table/EquipDetailItem(Clone)[6]/Text2Label"));
            Assert.EndsWith("5-10", game.Label("EquipDetailWindow/BgFrame/CenterFrame/Detail/Table/EquipDetailItem(Clone)[6]/Value3Label"));
            Assert.Empty(game.host.Exceptions);
        }
    }

    /// <summary>Reaching level 2 opens the level shop for two hours: one draught (100 gold) is bought alone; buying
    /// all that is left (the pack, 300, and the other draught) is refused for the 350 gold left, then paid at 450.</summary>
    [Fact]
    public void A_new_level_opens_the_level_shop_which_buys_one_or_all_for_gold()
    {
        using (var game = new Game())
        {
            const string shop = "TimeShopWindow/", good = "TimeShopWindow/Container/";
            Assert.True(game.EnterTown("levelShopper"), game.host.Screen());
            GameServer.Role role = game.World.Find("levelShopper");
            // The level and gold are set on the server, then the client restarts and logs in again
            // so that it loads the role with them.
            role.lv = 2;
            role.gold = 450;
            game.Restart();
            Assert.True(game.LogIn("levelShopper") && game.host.WaitFor("MainTownWindow/Head/Name"), game.host.Screen());
            // The level shop's activity icon is expected at btn_1.
            Assert.True(game.WaitForText("MainTownWindow/Activitys/btn_1/Label", "Level shop"), game.host.Screen());
            Assert.True(game.host.Tap("MainTownWindow/Activitys/btn_1"));
            Assert.True(game.WaitForText(good + "0/NameLab", "Traveller's Pack"), game.host.Screen());
            Assert.Equal("Time shop", game.Label(shop + "Title/Name"));
            // The regex accepts the full two hours or any second of its first minute, covering the
            // time between opening and reading the label.
            Assert.Matches("^The level shop closes in (02:00:00|01:59:..)$", game.Label(shop + "Tips"));
            Assert.Equal("x300", game.Label(good + "0/CoinNumLab"));
            Assert.Equal("Ember Draught", game.Label(good + "1/NameLab"));

            Assert.True(game.host.Tap(good + "1/BuyBtn"));
            for (int i = 0; i < 300 && InBag(26021) == 0; i++)
                game.host.Frames(1);
            // Reads the client's gold after buying one draught on its own: 450 - 100 = 350.
            Assert.Equal(350L, Singleton<GameData>.Instance.playerData.iGold);
            Assert.True(game.host.Tap(shop + "BuyAll"));
            // Buy-all covers everything left, the pack (300) plus the other draught (100), for 400
            // in total against 350, so it is refused.
            Assert.True(Tipped(game, "Not enough gold"), game.host.Screen());
            Assert.Equal(0, InBag(26020));
            // Raising the server's gold to 450 makes the buy-all affordable without another
            // restart.
            role.gold += 100;
            Assert.True(game.host.Tap(shop + "BuyAll"));
            for (int i = 0; i < 300 && InBag(26020) == 0; i++)
                game.host.Frames(1);
            Assert.Equal(2, InBag(26021));
            // 450 - 400 = 50 on the server. The draught count of two comes from one bought alone
            // and one bought in the buy-all.
            Assert.Equal(50L, role.gold);
            Assert.True(game.host.Tap(shop + "BuyAll"));
            // With every good bought, a further buy-all is refused.
            Assert.True(Tipped(game, "No purchases left"), game.host.Screen());
            Assert.Empty(game.host.Exceptions);
        }
    }

    /// <summary>The stone shop (an activity) sells a lot of mercenary stones for diamonds once; its first refresh is
    /// free, the next costs 20 diamonds; a lot the role's diamonds no longer cover is refused by the server.</summary>
    [Fact]
    public void The_stone_shop_sells_lots_of_stones_once_and_refreshes_free_then_for_diamonds()
    {
        using (var game = new Game())
        {
            const string shop = "StoneShopWindow/", lot = "StoneShopWindow/Grid/ShopItem";
            Assert.True(game.EnterTown("stoneShopper"), game.host.Screen());
            GameServer.Role role = game.World.Find("stoneShopper");
            // The diamonds are set on the server, then the client restarts and logs in to load
            // them.
            role.diamond = 1000;
            game.Restart();
            Assert.True(game.LogIn("stoneShopper") && game.host.WaitFor("MainTownWindow/Head/Name"), game.host.Screen());
            string icon = Icon(game, "Diamond shop");
            Assert.True(icon != null && game.host.Tap(icon), game.host.Screen());
            // Waiting for lot 5's name ensures all six lots are drawn before any is read.
            Assert.True(game.host.WaitFor(lot + "5/NameLab"), game.host.Screen());
            Assert.Equal("Free refreshes: 1", game.Label(shop + "Refresh/CD"));
            // The price is parsed from the lot's label with its first character dropped; for
            // example, "x200" gives 200.
            int price = int.Parse(game.Label(lot + "0/CoinNumLab").Substring(1));
            // The item id comes from the server's stone shop goods rather than being fixed, since
            // the lots are drawn per role.
            short stone = role.shopGoods[(byte)Assets.Scripts.Common.ShopType.StoneShop][0].itemId;

            Assert.True(game.host.Tap(lot + "0/BuyBtn"));
            Assert.True(game.host.WaitFor(lot + "0/SoldMask"), game.host.Screen());
            // The client's diamonds drop by exactly the lot's price.
            Assert.Equal(1000 - price, Singleton<GameData>.Instance.playerData.iDiamond);
            Assert.True(InBag(stone) > 0);
            Assert.True(game.host.Tap(lot + "0/BuyBtn"));
            // The same lot cannot be bought twice.
            Assert.True(Tipped(game, "No purchases left"), game.host.Screen());

            // This first refresh is the free one. The loop waits until lot 0's sold mask is gone,
            // which shows a new draw arrived.
            Assert.True(game.host.Tap(shop + "Refresh/RefreshBtn"));
            for (int i = 0; i < 300 && game.host.Find(lot + "0/SoldMask") != null; i++)
                game.host.Frames(1);
            Assert.Null(game.host.Find(lot + "0/SoldMask"));
            // Once the free refresh is used, the label switches from the free count to a cooldown.
            // The regex accepts four hours or any second of the first minute.
            for (int i = 0; i < 300 && game.Label(shop + "Refresh/CD").StartsWith("Free refreshes"); i++)
                game.host.Frames(1);
            Assert.Matches("^Free refresh in (4:00:00|3:59:..)$", game.Label(shop + "Refresh/CD"));
            Assert.True(game.host.Tap(shop + "Refresh/RefreshBtn"));
            Assert.True(game.host.WaitFor("ConfirmBox/Type_OK_Cancel/Confirm"), game.host.Screen());
            Assert.StartsWith("Refresh the stones for diamonds?", game.Label("ConfirmBox/Content2"));
            // The second refresh is confirmed and paid: 1000 - price - 20 = 980 - price. For
            // example, with a price of 200 the server is left with 780.
            Assert.True(game.host.Tap("ConfirmBox/Type_OK_Cancel/Confirm"));
            for (int i = 0; i < 300 && role.diamond != 980 - price; i++)
                game.host.Frames(1);
            Assert.Equal(980 - price, role.diamond);

            // Zero diamonds are set only on the server, without a restart. The refusal and the
            // absent sold mask therefore follow the server's count, not the client's.
            role.diamond = 0;
            Assert.True(game.host.Tap(lot + "1/BuyBtn"));
            Assert.True(Tipped(game, "Not enough diamonds."), game.host.Screen());
            Assert.Null(game.host.Find(lot + "1/SoldMask"));
            Assert.Empty(game.host.Exceptions);
        }
    }

    /// <summary>The limited shop (activity 47) sells its lantern (30 diamonds) from the list and its key (50) from the
    /// detail window, each up to three times, also with a good it does not list ahead of them; the key is refused for the
    /// 20 diamonds left, and Back returns to the town.</summary>
    [Fact]
    public void The_limited_shop_sells_its_goods_for_diamonds_up_to_their_limit()
    {
        using (var game = new Game())
        {
            const string shop = "ActivityTimeShopWindow/", good = "ActivityTimeShopWindow/NormalScrollView/Grid/ItemPrefab";
            Assert.True(game.EnterTown("limitedShopper"), game.host.Screen());
            // 100 diamonds are set on the server, then the client restarts and logs in to load
            // them.
            game.World.Find("limitedShopper").diamond = 100;
            game.Restart();
            Assert.True(game.LogIn("limitedShopper") && game.host.WaitFor("MainTownWindow/Head/Name"), game.host.Screen());
            string icon = Icon(game, "Limited shop");
            Assert.True(icon != null && game.host.Tap(icon), game.host.Screen());
            Assert.True(game.WaitForText(good + "1/ItemTitle/Text", "Festival Lantern"), game.host.Screen());
            // The limited shop replaces the town window while it is open.
            Assert.Null(game.host.Find("MainTownWindow"));
            // The end countdown is matched to the server's seconds until ActivityEnd, within five
            // seconds either way.
            Assert.True(Shows(game.Label(shop + "LeftTime"), t => "Ends in " + TimeManager.Instance.FormatTimeSpan3(TimeSpan.FromSeconds(t)),
                GameServer.Play.ActivityEnd - GameServer.World.Now()), game.Label(shop + "LeftTime"));
            Assert.Equal("30", game.Label(good + "1/Price/Text"));
            Assert.Equal("Bought 0/3", game.Label(good + "1/BuyTimesText"));
            Assert.Equal("Golden Key", game.Label(good + "2/ItemTitle/Text"));
            // Only cells 1 and 2 are checked for goods, and no cell 3 exists.
            Assert.Null(game.host.Find(good + "3"));

            // A pack, which the window does not list, now stands ahead of the goods: each cell still buys its own good.
            lock (game.World)
                game.World.Find("limitedShopper").shopGoods[(byte)Assets.Scripts.Common.ShopType.LimiteShop].Insert(0,
                    new LanveTo.INFO_SHOP_ITEM { itemId = 10142, num = 1, moneyType = 2, money = 5, buyTimes = 1, subType = (byte)ShopSubType.PACK });
            // Leaving and reopening the shop makes it fetch the list again, now with the pack at
            // its head.
            Assert.True(game.host.Tap(shop + "BACK_Button") && game.host.WaitFor("MainTownWindow/Head/Name") && game.host.Tap(icon));
            // Cell 1 must still show the lantern and cell 2 the key even though the server list
            // now starts with the pack.
            Assert.True(game.WaitForText(good + "1/ItemTitle/Text", "Festival Lantern"), game.host.Screen());
            Assert.True(game.host.Tap(good + "1/BUY_Button"));
            Assert.True(game.WaitForText(good + "1/BuyTimesText", "Bought 1/3"), game.host.Screen());
            // 100 - 30 = 70 after one lantern.
            Assert.Equal(70, Singleton<GameData>.Instance.playerData.iDiamond);
            Assert.True(game.host.Tap(good + "2/RewardItem"));
            Assert.True(game.WaitForText("ActivityTimeShopItemDetailWindow/ItemName/Label", "Golden Key"), game.host.Screen());
            Assert.Equal("Opens the limited shop's best chests.", game.Label("ActivityTimeShopItemDetailWindow/Scroll View/ItemDes2/Label"));
            Assert.Equal("50", game.Label("ActivityTimeShopItemDetailWindow/Price/Label"));
            Assert.True(game.host.Tap("ActivityTimeShopItemDetailWindow/BuyButton"));
            Assert.True(game.WaitForText("ActivityTimeShopItemDetailWindow/BuyTimes", "Bought 1/3"), game.host.Screen());
            // 70 - 50 = 20 after the key bought from the detail window, which shows its own bought
            // count.
            Assert.Equal(20, Singleton<GameData>.Instance.playerData.iDiamond);
            Assert.Equal(1, InBag(26031));
            Assert.True(game.host.Tap("ActivityTimeShopItemDetailWindow/BuyButton"));
            // With 20 diamonds against the key's 50, the client offers a recharge prompt instead
            // of completing the buy. Cancel closes the prompt.
            Assert.True(game.WaitForText("ConfirmBox/Content", "You need more diamonds. Recharge now?"), game.host.Screen());
            Assert.True(game.host.Tap("ConfirmBox/Type_OK_Cancel/Cancel"));
            Assert.True(game.host.Tap("ActivityTimeShopItemDetailWindow/CloseBtn"));
            Assert.True(game.host.Tap(shop + "BACK_Button"));
            Assert.True(game.host.WaitFor("MainTownWindow/Head/Name"), game.host.Screen());
            // The server's diamonds still read 20, so nothing was taken by the refused key.
            Assert.Equal(20, game.World.Find("limitedShopper").diamond);
            Assert.Empty(game.host.Exceptions);
        }
    }

    /// <summary>A world shop good's icon opens its detail window: the free potion is bought from it, the 500-gold
    /// scroll is refused by the server for a new role's empty purse.</summary>
    [Fact]
    public void The_world_shop_detail_window_buys_a_good_or_shows_the_refusal()
    {
        using (var game = new Game())
        {
            // A bare path finds the first of the same-named clones, and [1] finds the second.
            const string good = "EXShopWindow/Animation/Offset/Panel/NormalScrollView/Wrap/GroupPrefab(Clone)/Grid/ItemPrefab(Clone)";
            const string detail = "EXShopItemDetailWindow/";
            Assert.True(game.EnterTown("detailShopper"), game.host.Screen());
            Assert.True(game.host.Tap("MainTownWindow/Buildings/Shop"));
            // Waiting for the second item's icon ensures the list is filled before the first is
            // tapped.
            Assert.True(game.host.WaitFor(good + "[1]/RewardItem"), game.host.Screen());
            Assert.True(game.host.Tap(good + "/RewardItem"));
            Assert.True(game.WaitForText(detail + "ItemName/Label", "Small Potion"), game.host.Screen());
            Assert.Equal("Heals a little.", game.Label(detail + "Scroll View/ItemDes2/Label"));
            Assert.Equal("0", game.Label(detail + "Price/Label"));
            // The detail window is expected to show no DecoPanel.
            Assert.Null(game.host.Find(detail + "DecoPanel"));
            Assert.True(game.host.Tap(detail + "BuyButton"));
            // The potion costs 0, so the bag count is polled until the server's reply adds it.
            for (int i = 0; i < 300 && InBag(10301) == 0; i++)
                game.host.Frames(1);
            Assert.Equal(1, InBag(10301));
            Assert.True(game.host.Tap(detail + "CloseBtn"));
            // Waits up to 100 frames for the detail window to close before the list is tapped
            // again.
            for (int i = 0; i < 100 && game.host.Find("EXShopItemDetailWindow") != null; i++)
                game.host.Frames(1);

            Assert.True(game.host.Tap(good + "[1]/RewardItem"));
            Assert.True(game.WaitForText(detail + "ItemName/Label", "Strength Scroll"), game.host.Screen());
            Assert.Equal("500", game.Label(detail + "Price/Label"));
            Assert.True(game.host.Tap(detail + "BuyButton"));
            // The scroll costs 500 and the new role has no gold, so the server refuses and the bag
            // stays empty.
            Assert.True(Tipped(game, "Not enough gold"), game.host.Screen());
            Assert.Equal(0, InBag(10302));
            Assert.Empty(game.host.Exceptions);
        }
    }

    /// <summary>The lucky nine shop's first box is free and pays its prize; the second (10 diamonds) is refused
    /// without diamonds, then opened with them; a refresh (20) deals nine closed boxes. The 30 diamonds spent are
    /// lucky points: the ranking lists the role with them; the preview shows the nine prizes. The countdowns run to the
    /// activity's end and the UTC day's.</summary>
    [Fact]
    public void The_lucky_nine_shop_opens_boxes_for_rising_prices_and_ranks_the_diamonds_spent()
    {
        using (var game = new Game())
        {
            const string shop = "LuckyNineShop/", box = "LuckyNineShop/Panel/NineShopItem";
            Assert.True(game.EnterTown("luckyNiner"), game.host.Screen());
            GameServer.Role role = game.World.Find("luckyNiner");
            string icon = Icon(game, "Lucky nine");
            Assert.True(icon != null && game.host.Tap(icon), game.host.Screen());
            Assert.True(game.host.WaitFor(shop + "Free1"), game.host.Screen());
            // In the starting state the lucky points read 0, nextCostValue reads 20, luck reads
            // 0%, and every box is closed.
            Assert.True(game.WaitForText(shop + "accPointValue", "Lucky points: 0"), game.host.Screen());
            Assert.Equal("20", game.Label(shop + "nextCostValue"));
            Assert.Equal("0%", game.Label(shop + "LuckyValue"));
            Assert.NotNull(game.host.Find(box + "0/BoxSprite"));

            Assert.True(game.host.Tap(box + "0"));
            Assert.True(game.host.WaitFor(box + "0/ShopIconItem"), game.host.Screen());
            Assert.Null(game.host.Find(box + "0/BoxSprite"));
            // The prize is read from the server's boxes so the displayed count can be compared
            // against it.
            LanveTo.INFO_SHOP_ITEM prize = role.luckyBoxes[0];
            Assert.Equal("x" + prize.num, game.Label(box + "0/ShopIconItem/NumValue"));
            Assert.True(game.WaitForText(shop + "curPriceValue", "10"), game.host.Screen());
            // After the first free box the next box costs 10 and luck reads 25%.
            Assert.Equal("25%", game.Label(shop + "LuckyValue"));
            // A tap on a box locks the boxes for half a second; the first prize may have been diamonds.
            game.host.Frames(30);
            // Zeroing the diamonds also discards any diamonds the first prize paid, so the second
            // box must be refused.
            role.diamond = 0;
            Assert.True(game.host.Tap(box + "1"));
            Assert.True(Tipped(game, "Not enough diamonds."), game.host.Screen());
            // After the refusal, the server record of box 1 still reads buyTimes 1.
            Assert.Equal(1, role.luckyBoxes[1].buyTimes);

            role.diamond = 100;
            // Waits out the box lock again before the paid tap.
            game.host.Frames(30);
            Assert.True(game.host.Tap(box + "1"));
            // Opening box 1 for 10 diamonds brings the lucky points to 10.
            Assert.True(game.WaitForText(shop + "accPointValue", "Lucky points: 10"), game.host.Screen());
            Assert.True(game.host.WaitFor(box + "1/ShopIconItem"), game.host.Screen());
            // Box 1 is captured before the refresh replaces the server's boxes.
            LanveTo.INFO_SHOP_ITEM second = role.luckyBoxes[1];
            Assert.True(game.host.Tap(shop + "Refresh_Button"));
            Assert.True(game.WaitForText(shop + "accPointValue", "Lucky points: 30"), game.host.Screen());
            Assert.True(game.host.WaitFor(box + "0/BoxSprite"), game.host.Screen());
            Assert.True(game.host.WaitFor(shop + "Free1"), game.host.Screen());
            // The lucky points reach 10 + 20 = 30 after the refresh. The diamonds are 100 - 10 -
            // 20 = 70, plus the second prize's num when its itemId is 2.
            Assert.Equal(70 + (second.itemId == 2 ? second.num : 0), role.diamond);
            // The opened boxes' effects loop again without their end handler (nothing throws), and the countdown runs to
            // the activity's one end.
            game.host.Frames(60);
            // The end label is matched to the seconds until ActivityEnd using FormatTimeSpan,
            // within five seconds either way.
            Assert.True(Shows(game.Label(shop + "endTime"), t => TimeManager.Instance.FormatTimeSpan(TimeSpan.FromSeconds(t), false),
                GameServer.Play.ActivityEnd - GameServer.World.Now()), game.Label(shop + "endTime"));

            Assert.True(game.host.Tap(shop + "Preview_Button"));
            // The preview lists nine prizes, RewardItem0 through RewardItem8. The first and last
            // counts are checked.
            Assert.True(game.WaitForText("LuckyNineShopPreview/RewardItem0/NumValue", "x500"), game.host.Screen());
            Assert.Equal("x100", game.Label("LuckyNineShopPreview/RewardItem8/NumValue"));
            Assert.True(game.host.Tap("LuckyNineShopPreview/CloseBtn"));
            // The prizes tab, tapped before the ranking's reply (the server held), lists the places' prizes.
            lock (game.World)
                Assert.True(game.host.Tap(shop + "Rank_Button") && game.host.Tap("LuckyNineShopRank/TabWidget/RewardTab"));
            // Row 2 of the prizes tab shows the place range text "50~".
            Assert.True(game.WaitForText("LuckyNineShopRank/ScrollView/Grid/2/RankValue", "50~"), game.host.Screen());
            Assert.True(game.host.Tap("LuckyNineShopRank/TabWidget/RankTab"));
            Assert.True(game.WaitForText("LuckyNineShopRank/ScrollView/Grid/0/Point", "30"), game.host.Screen());
            // The ranking's first row shows this role's name, as read from the town head, with its
            // 30 points.
            Assert.Equal(game.Label("MainTownWindow/Head/Name"), game.Label("LuckyNineShopRank/ScrollView/Grid/0/name"));
            Assert.Equal("Lucky points: 30", game.Label("LuckyNineShopRank/AccuPoint"));
            Assert.True(game.host.Tap("LuckyNineShopRank/TabWidget/DayRankTab"));
            Assert.True(game.WaitForText("LuckyNineShopRank/DayLabel/DayUseNum", "30"), game.host.Screen());
            // The day countdown runs to the next multiple of 86400 seconds of server time. For
            // example, if Now % 86400 is 82800, about 3600 seconds are left.
            Assert.True(Shows(game.Label("LuckyNineShopRank/DayLabel/DayTime"), t => "Today ends in " + TimeManager.Instance.FormatTimeSpan3(TimeSpan.FromSeconds(t)),
                86400 - GameServer.World.Now() % 86400), game.Label("LuckyNineShopRank/DayLabel/DayTime"));
            // In the day ranking, row 0's name slot shows the threshold text, and row 2 shows the
            // 30 diamonds spent today.
            Assert.Equal("Needs 100 points today", game.Label("LuckyNineShopRank/ScrollView/Grid/0/name"));
            Assert.Equal("30", game.Label("LuckyNineShopRank/ScrollView/Grid/2/DiamondNum"));
            // Every test ends by asserting that the host recorded no exceptions during the whole
            // run.
            Assert.Empty(game.host.Exceptions);
        }
    }
}
