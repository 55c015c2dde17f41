/*
 * Drives the equipment crafting screens against the in-process server: item tips, selling by
 * quality, auto-sell switches, smelting, making, strengthening with sockets and gems, gem upgrades
 * and composing, rerolling, and unsealing. Most tests seed a role through Enter, which adds pieces
 * and items to the server role and restarts the client so the next login loads them. Each test
 * taps UI paths, then checks both the client's GameData and the server Role. Until and Tipped poll
 * frame by frame. SlotOf, Cell and DetailRow find UI rows by walking indexed paths.
 */
using System.Linq;
using LanveTo;
using Xunit;

/// <summary>Equipment crafting: selling, smelting and making, strengthening and gems, transforming.</summary>
public class CraftingTests
{
    /// <summary>
    /// Advances one frame per failed check for up to 300 frames, then evaluates done once more, so
    /// a condition met on the last frame still returns true.
    /// </summary>
    private static bool Until(Game game, System.Func<bool> done)
    {
        for (int i = 0; i < 300 && !done(); i++)
            game.host.Frames(1);
        return done();
    }

    /// <summary>
    /// Searches every tip shown so far, so a tip with matching text shown earlier in the same test
    /// would also satisfy it.
    /// </summary>
    private static bool Tipped(Game game, string text)
    {
        return Until(game, () => TipsManager.Instance.shown.Any(t => t.msg.Contains(text)));
    }

    /// <summary>Logs a new role in with the given bag pieces (item id, locked), bag items (item id, count) and what setup gives it, from the town.</summary>
    private static GameServer.Role Enter(Game game, string account, int[][] equips, int[][] items = null, System.Action<GameServer.Role> setup = null)
    {
        // EnterTown creates and logs in the role first, so World.Find can return it for seeding.
        Assert.True(game.EnterTown(account), game.host.Screen());
        GameServer.Role role = game.World.Find(account);
        // Each entry is {item id, locked}: e[0] becomes the short itemId and e[1] the byte locked
        // flag, and every piece gets a fresh guid from World.NewGuid.
        foreach (int[] e in equips)
            role.equips.Add(new INFO_EQUIP { itemGuid = game.World.NewGuid(), itemId = (short)e[0], locked = (byte)e[1] });
        // A null items argument becomes an empty array, so no bag items are added.
        foreach (int[] i in items ?? new int[0][])
            role.items.Add(new INFO_ITEM { itemGuid = game.World.NewGuid(), itemId = (short)i[0], stack = i[1] });
        // setup runs before Restart, so its changes to gold, melt or pieces are loaded by the next
        // login.
        setup?.Invoke(role);
        game.Restart();
        Assert.True(game.LogIn(account) && game.host.WaitFor("MainTownWindow/Head/Name"), game.host.Screen());
        // The bag reply sets capcity to 50, so waiting for it keeps later bag reads from seeing
        // stale data.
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
            // The tip's labels are compared in hierarchy order: the name first, then the
            // description.
            Assert.Equal(new[] { "Gold", "Coins to buy and upgrade with." },
                game.host.Find("ItemTipsWindow/Tips").GetComponentsInChildren<UILabel>().Select(l => l.text));
            // Tapping the tip's background closes only the tip; the buy-gold window under it stays
            // open.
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
            // Three unlocked pieces plus a locked copy of 21001; Frame1 below counts 21001 and
            // 21002, and Frame2 counts 21003.
            var role = Enter(game, "seller", new[] { new[] { 21001, 0 }, new[] { 21002, 0 }, new[] { 21003, 0 }, new[] { 21001, 1 } });
            Assert.True(game.host.Tap("MainWindow/Common/PackBtn"));
            Assert.True(game.WaitForText("PackWindow/EquipContain/EquipWidget/BagBg/Num", "4/50"), game.host.Screen());
            Assert.True(game.host.Tap("PackWindow/SellBtn"));
            Assert.True(game.host.WaitFor("SellItemsWindow/Sell1Btn"), game.host.Screen());
            // The locked 21001 is not counted, so Frame1 shows x2 rather than x3.
            Assert.Equal("x2", game.Label("SellItemsWindow/Other/Frame1/Num1Label"));
            Assert.Equal("x1", game.Label("SellItemsWindow/Other/Frame2/Num2Label"));

            Assert.True(game.host.Tap("SellItemsWindow/Sell1Btn"));
            Assert.True(game.WaitForText("SellItemsWindow/Other/Frame1/Num1Label", "x0"), game.host.Screen());
            // The two sold prices, 120 + 80, give 200 on both the server role and the client's
            // iGold.
            Assert.Equal(200L, role.gold);
            Assert.Equal(200L, Singleton<GameData>.Instance.playerData.iGold);
            // The remaining pieces keep their original order: the shield, then the locked 21001.
            Assert.Equal(new short[] { 21003, 21001 }, role.equips.Select(e => e.itemId));
            // The bag counter drops from 4/50 to 2/50 as the two sold pieces leave.
            Assert.Equal("2/50", game.Label("PackWindow/EquipContain/EquipWidget/BagBg/Num"));

            Assert.True(game.host.Tap("SellItemsWindow/Sell1Btn"));
            // With Frame1 empty, the second sell is answered only by the tip.
            Assert.True(Tipped(game, "No equipment of this quality to sell."));
            Assert.True(game.host.Tap("SellItemsWindow/CloseBtn"));
            Assert.True(Until(game, () => game.host.Find("SellItemsWindow") == null));
            Assert.Empty(game.host.Exceptions);
        }
    }

    /// <summary>The battle screen's settings tab switches auto-sell of uncommon pieces on; the server keeps it for the next login. With
    /// every quality switched on, the won map fight's piece is sold for its price: the battle log shows the gold, the bag stays empty.</summary>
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
            // The Green switch starts off; the wait below needs both the server role and the
            // client settings to show it on.
            Assert.False(game.host.Find(panel + "Green").GetComponent<UIToggle>().value);
            Assert.True(game.host.Tap(panel + "Green"));
            Assert.True(Tipped(game, "Auto-sell is set."));
            Assert.True(Until(game, () => role.autoSell.green == 1 && Singleton<GameData>.Instance.settingData.green));
            // Only the green quality changed; white is still 0 on the server.
            Assert.Equal(0, role.autoSell.white);

            // After the restart the toggles are built from what the server sent at login, so Green
            // on and White off show the setting was kept.
            game.Restart();
            Assert.True(game.LogIn("autoseller") && game.host.WaitFor("MainTownWindow/Head/Name"), game.host.Screen());
            Assert.True(game.host.Tap("MainWindow/Common/BattleBtn"));
            Assert.True(game.host.WaitFor("BattleWindow/Tabs/Tab4"), game.host.Screen());
            Assert.True(game.host.Tap("BattleWindow/Tabs/Tab4"));
            Assert.True(game.host.WaitFor(panel + "Green"), game.host.Screen());
            Assert.True(game.host.Find(panel + "Green").GetComponent<UIToggle>().value);
            Assert.False(game.host.Find(panel + "White").GetComponent<UIToggle>().value);

            foreach (string quality in new[] { "White", "Blue", "Purple" })
                Assert.True(game.host.Tap(panel + quality));
            // The three further taps switch the other qualities on; a sum of 3 means white, blue
            // and purple are all 1 on the server.
            Assert.True(Until(game, () => role.autoSell.white + role.autoSell.blue + role.autoSell.purple == 3));
            Assert.True(game.host.WaitFor("BattleWindow/Controls/BossBtn", 600), game.host.Screen());
            // The hero's min and max attack on the server role are set to 20 before the boss is
            // called.
            role.attrs.FindAll(a => a.attrId == (byte)AttrEnum.ATTR_ATT_MIN || a.attrId == (byte)AttrEnum.ATTR_ATT_MAX).ForEach(a => a.attrVal = 20);
            Assert.True(game.host.Tap("BattleWindow/Controls/BossBtn") && game.host.Tap("BattleWindow/Tabs/LogTab"));
            for (int i = 0; i < 150 && !game.host.Screen().Contains("Victory!"); i++)
                game.host.Frames(10);
            // The reward's gold figure must equal the role's whole gold, and no piece remains,
            // because the dropped piece was sold instead of entering the bag.
            Assert.Contains("Victory! Rewards: Goldx" + role.gold + "Experiencex10", game.host.Screen());
            Assert.Empty(role.equips);
            Assert.Equal(role.gold, Singleton<GameData>.Instance.playerData.iGold);
            Assert.Empty(game.host.Exceptions);
        }
    }

    /// <summary>The smelt slot that holds the piece with this guid, or null.</summary>
    private static string SlotOf(Game game, int guid)
    {
        for (int i = 1; i <= 6; i++)
        {
            string slot = "SmeltWindow/Contain1/Center/IconBg" + i;
            if (game.host.Find(slot).GetComponent<SmeltChoose>().iEquipmentUId == guid)
                return slot;
        }
        return null;
    }

    /// <summary>The smelt window fills its slots with the unlocked pieces; one taken out, the other two smelt into 20 crystals and
    /// 2 stones; with no slot filled smelting is refused; a piece chosen in the choose window goes back in; by quality the uncommon one smelts.</summary>
    [Fact]
    public void Smelting_chosen_pieces_gives_crystals_and_stones_and_smelting_nothing_is_refused()
    {
        using (var game = new Game())
        {
            var role = Enter(game, "smelter", new[] { new[] { 21001, 0 }, new[] { 21002, 0 }, new[] { 21003, 0 }, new[] { 21001, 1 } });
            // shield holds the guid of piece 21003, whose slot icon is asserted to be Icon_Shield.
            int shield = role.equips.Single(e => e.itemId == 21003).itemGuid;
            Assert.True(game.host.Tap("MainWindow/Common/PackBtn"));
            Assert.True(game.host.WaitFor("PackWindow/SmeltBtn"), game.host.Screen());
            Assert.True(game.host.Tap("PackWindow/SmeltBtn"));
            Assert.True(game.host.WaitFor("SmeltWindow/Contain1/Center/IconBg1"), game.host.Screen());
            // The slots are filled after the window opens, so this waits until the shield's slot
            // appears.
            Assert.True(Until(game, () => SlotOf(game, shield) != null), game.host.Screen());
            Assert.Equal("Icon_Shield", game.host.Find(SlotOf(game, shield) + "/Icon").GetComponent<UISprite>().spriteName);
            // Only the three unlocked pieces fill slots; the locked 21001 stays out.
            Assert.Equal(3, Enumerable.Range(1, 6).Count(i => game.host.Find("SmeltWindow/Contain1/Center/IconBg" + i).GetComponent<SmeltChoose>().iEquipmentUId != 0));

            // Tapping a filled slot empties it, so only 21001 and 21002 are smelted next.
            Assert.True(game.host.Tap(SlotOf(game, shield)));
            Assert.Null(SlotOf(game, shield));
            Assert.True(game.host.Tap("SmeltWindow/Contain1/Bottom/SchmelzenBtn"));
            // Smelting the two pieces gives 20 crystals on NumLabel and a stack of 2 of item
            // 10001.
            Assert.True(game.WaitForText("SmeltWindow/Contain1/Bottom/NumLabel", "20"), game.host.Screen());
            Assert.True(game.host.WaitFor("GoodsGetWindow/Type1/Contain/Scroll View/Gird/RewardItemPrefab(Clone)"), game.host.Screen());
            // The smelted pieces leave the server role; the shield and the locked piece remain.
            Assert.Equal(new short[] { 21003, 21001 }, role.equips.Select(e => e.itemId));
            Assert.Equal(2, role.items.Single(i => i.itemId == 10001).stack);
            Assert.True(game.host.Tap("GoodsGetWindow/CloseBtn"));
            Assert.Null(game.host.Find("GoodsGetWindow"));

            // The shield is chosen again after smelting; taken out, nothing is left to smelt.
            Assert.True(Until(game, () => SlotOf(game, shield) != null), game.host.Screen());
            // Tapping the refilled shield slot empties the only filled slot, so the next smelt has
            // nothing to work with.
            Assert.True(game.host.Tap(SlotOf(game, shield)));
            Assert.True(game.host.Tap("SmeltWindow/Contain1/Bottom/SchmelzenBtn"));
            Assert.True(Tipped(game, "Choose equipment to smelt first."));

            Assert.True(game.host.Tap("SmeltWindow/Contain1/Center/IconBg1"));
            const string cell = "SmeltChsWindow/ScrollView/Grid/EquipChooseItem(Clone)";
            // The choose window lists one cell only, because the shield is the one unlocked piece
            // left.
            Assert.True(game.host.WaitFor(cell + "/ChooseToggle"), game.host.Screen());
            // The counter shows chosen pieces out of six, one per smelt slot.
            Assert.Equal("0/6", game.Label("SmeltChsWindow/Num"));
            Assert.True(game.host.Tap(cell + "/ChooseToggle"));
            Assert.Equal("1/6", game.Label("SmeltChsWindow/Num"));
            Assert.True(game.host.Tap("SmeltChsWindow/ConfirmBtn"));
            Assert.True(Until(game, () => game.host.Find("SmeltChsWindow") == null && SlotOf(game, shield) != null), game.host.Screen());

            Assert.True(game.host.Tap("SmeltWindow/Contain1/Bottom/MoreSchBtn"));
            // By quality, Frame2 holds the shield (x1) and Frame1 is empty, since the common
            // pieces are already gone.
            Assert.True(game.WaitForText("SmeltItemsWindow/Other/Frame2/Num2Label", "x1"), game.host.Screen());
            Assert.Equal("x0", game.Label("SmeltItemsWindow/Other/Frame1/Num1Label"));
            Assert.True(game.host.Tap("SmeltItemsWindow/Sell2Btn"));
            Assert.True(game.WaitForText("SmeltItemsWindow/Other/Frame2/Num2Label", "x0"), game.host.Screen());
            // Smelting the shield lifts melt from 20 to 50 and item 10001 from 2 to 4, so the
            // shield gave 30 crystals and 2 of that item.
            Assert.Equal(50, role.melt);
            Assert.Equal(4, role.items.Single(i => i.itemId == 10001).stack);
            Assert.Equal("50", game.Label("SmeltWindow/Contain1/Bottom/NumLabel"));
            Assert.Empty(game.host.Exceptions);
        }
    }

    /// <summary>The make tab makes its offered piece for a fifth of its price; a paid refresh without diamonds is refused; the special
    /// make turned to its second piece makes the Knight Mail for 100; the soul make's 200 crystals are then short and it is refused.</summary>
    [Fact]
    public void Making_spends_crystals_on_the_offered_the_special_and_the_soul_piece_and_short_crystals_are_refused()
    {
        using (var game = new Game())
        {
            Assert.True(game.EnterTown("maker"), game.host.Screen());
            var role = game.World.Find("maker");
            // melt 260 funds the makes, and makeFree 0 makes every refresh paid.
            role.melt = 260;
            role.makeFree = 0;
            game.Restart();
            Assert.True(game.LogIn("maker") && game.host.WaitFor("MainTownWindow/Head/Name"), game.host.Screen());
            Assert.True(Until(game, () => Singleton<GameData>.Instance.capcity == 50), "the bag's reply did not come");
            Assert.True(game.host.Tap("MainWindow/Common/PackBtn"));
            Assert.True(game.host.WaitFor("PackWindow/SmeltBtn"), game.host.Screen());
            Assert.True(game.host.Tap("PackWindow/SmeltBtn"));
            Assert.True(game.host.WaitFor("SmeltWindow/BgContain/BgKuang/Top/Tab2"), game.host.Screen());

            Assert.True(game.host.Tap("SmeltWindow/BgContain/BgKuang/Top/Tab2"));
            Assert.True(game.WaitForText("SmeltWindow/Contain2/Bottom/FreeNum", "Free refreshes today: 0"), game.host.Screen());
            short offer = role.makeOffer.itemId;
            // The make price is the item's price divided by 5 with integer division; for example,
            // a price of 503 gives 100.
            int cost = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap[offer].price / 5;
            // EndsWith is used because the name label has text before the item's localized name.
            Assert.EndsWith(LanguageRead.TextById("item_" + offer), game.Label("SmeltWindow/Contain2/Equip/Top/NameBg/EquipName"));
            // The label shows crystals held (in green) over the cost, so a successful make must
            // lower iMelt by exactly cost.
            Assert.Equal("[00dd1f]260[ffffff]/" + cost, game.Label("SmeltWindow/Contain2/Bottom/NumLabel"));
            Assert.True(game.host.Tap("SmeltWindow/Contain2/Bottom/Contain2MakeBtn"));
            Assert.True(Until(game, () => role.equips.Count == 1), game.host.Screen());
            Assert.Equal(offer, role.equips[0].itemId);
            Assert.Equal(4, role.equips[0].rdmAttrs.Count);
            // The client must see the new piece in its equipment bag and melt at 260 - cost before
            // the test moves on.
            Assert.True(Until(game, () => Singleton<GameData>.Instance.equipBagKeyList.Count == 1 && Singleton<GameData>.Instance.playerData.iMelt == 260 - cost));

            Assert.True(game.host.Tap("SmeltWindow/Contain2/Bottom/Contain2RefreshBtn"));
            Assert.True(game.host.WaitFor("SmeltWindow/PopContain/PopConfirm"), game.host.Screen());
            Assert.True(game.host.Tap("SmeltWindow/PopContain/PopConfirm"));
            // With no diamonds the paid refresh ends in a tip, and the pop-up has to be cancelled
            // by hand.
            Assert.True(Tipped(game, "Not enough diamonds"));
            Assert.True(game.host.Tap("SmeltWindow/PopContain/PopCancel"));

            Assert.True(game.host.Tap("SmeltWindow/BgContain/BgKuang/Top/Tab3"));
            const string carousel = "SmeltWindow/Contain3/ItemsScrollView/Grid/";
            Assert.True(game.host.WaitFor(carousel + "MakeEquipItem(Clone)"), game.host.Screen());
            // Substring(8) drops the first eight characters of each name label, the length of a
            // colour tag such as [ffffff], leaving Knight Helm then Knight Mail.
            Assert.Equal(new[] { "Knight Helm", "Knight Mail" }, game.host.Find(carousel.TrimEnd('/')).GetComponentsInChildren<MakeEquipItem>()
                .Select(m => m.transform.Find("Equip/Top/NameBg/EquipName").GetComponent<UILabel>().text.Substring(8)));
            Assert.True(game.host.Tap("SmeltWindow/Contain3/RightBtn"));
            // Sixty frames let the carousel settle on the second piece before the make button is
            // tapped.
            game.host.Frames(60);
            Assert.True(game.host.Tap("SmeltWindow/Contain3/Bottom/Contain3MakeBtn"));
            Assert.True(Until(game, () => role.equips.Count == 2), game.host.Screen());
            Assert.Equal(21005, role.equips[1].itemId);
            // The Knight Mail costs 100, so melt goes from 260 - cost to 160 - cost.
            Assert.Equal(160 - cost, role.melt);

            Assert.True(game.host.Tap("SmeltWindow/BgContain/BgKuang/Top/Tab4"));
            Assert.True(game.WaitForText("SmeltWindow/Contain4/Goods/NameBg/GoodsName", "Soul Blade"), game.host.Screen());
            Assert.Equal("Makes left today: 1", game.Label("SmeltWindow/Contain4/Bottom/SurplusNum"));
            Assert.True(game.host.Tap("SmeltWindow/Contain4/Bottom/Contain4MakeBtn"));
            // 160 - cost is below the soul make's 200, so the make is refused and the role keeps
            // two pieces.
            Assert.True(Tipped(game, "Not enough melt crystals"));
            Assert.Equal(2, role.equips.Count);
            Assert.Equal(1, role.soulMakes);
            Assert.Empty(game.host.Exceptions);
        }
    }

    /// <summary>The bag cell whose icon shows sprite (the item tab's cells, or the equipment tab's), or null.</summary>
    private static string Cell(Game game, string grid, string item, string sprite)
    {
        // Walks the indexed clones [0], [1], … until the first missing index and returns the icon
        // button whose sprite matches; when no sprite matches it returns null.
        for (int i = 0; game.host.Find(grid + "/" + item + "[" + i + "]") != null; i++)
        {
            string path = grid + "/" + item + "[" + i + "]/Cover/IconBtn";
            if (game.host.Find(path) != null && game.host.Find(path).GetComponent<UISprite>().spriteName == sprite)
                return path;
        }
        return null;
    }

    /// <summary>A bag piece's transform window strengthens it for a stone and 60 gold; the next level's 9 stones are short and refused;
    /// the first socket opens for 1000 gold and the second with a drill composed of three shards from the world shop; a ruby bought
    /// there goes into the first socket and comes off again.</summary>
    [Fact]
    public void Strengthening_opening_sockets_and_putting_a_gem_on_and_off()
    {
        using (var game = new Game())
        {
            // The role gets one unlocked shield, 5 of item 10001, 4100 gold and 10 melt before the
            // shop buys.
            var role = Enter(game, "strengthener", new[] { new[] { 21003, 0 } }, new[] { new[] { 10001, 5 } }, r => { r.gold = 4100; r.melt = 10; });
            INFO_EQUIP shield = role.equips.Single();
            game.Buy(21101, 3);
            game.Buy(21201, 3);
            const string items = "PackWindow/ItemContain/ItemWidget/ScrollView/Grid";
            Assert.True(game.host.Tap("MainWindow/Common/PackBtn") && game.host.WaitFor("PackWindow/Tabs/ItemTab") && game.host.Tap("PackWindow/Tabs/ItemTab"));
            Assert.True(Until(game, () => game.host.Find(items) != null && Cell(game, items, "PackConsumeItem(Clone)", "Icon_DrillShard") != null), game.host.Screen());
            Assert.True(game.host.Tap(Cell(game, items, "PackConsumeItem(Clone)", "Icon_DrillShard")));
            // The shard's detail offers composing, and one compose turns three shards into one
            // drill (Tar/Count 1).
            Assert.True(game.host.WaitFor("GoodsDetailWindow/Type3/Type3Hecheng") && game.host.Tap("GoodsDetailWindow/Type3/Type3Hecheng"));
            Assert.True(game.host.WaitFor("ComposeWindow/ComBtn") && game.host.Tap("ComposeWindow/ComBtn"));
            Assert.True(game.WaitForText("ComposeWindow/Tar/Count", "1"), game.host.Screen());
            Assert.True(game.host.Tap("ComposeWindow/CloseBtn") && game.host.Tap("PackWindow/Tabs/EquipTab"));
            const string grid = "PackWindow/EquipContain/EquipWidget/ScrollView/Grid";
            Assert.True(Until(game, () => game.host.Find(grid) != null && Cell(game, grid, "PackEquipItem(Clone)", "Icon_Shield") != null), game.host.Screen());
            // One more frame passes after the shield cell appears before it is tapped.
            game.host.Frames(1);
            Assert.True(game.host.Tap(Cell(game, grid, "PackEquipItem(Clone)", "Icon_Shield")));
            Assert.True(game.host.WaitFor("EquipDetailWindow/BgFrame/BottomFrame/TransformBtn"), game.host.Screen());
            Assert.True(game.host.Tap("EquipDetailWindow/BgFrame/BottomFrame/TransformBtn"));
            // Five of the stone are held and one is needed for +1; the main value reads 60 at +0.
            Assert.True(game.WaitForText("TransformWindow/BottomObj1/JinhuaLabel", "[00dd1f]5[ffffff]/1"), game.host.Screen());
            Assert.Equal("60", game.Label("TransformWindow/Contain1/MainValue"));

            Assert.True(game.host.Tap("TransformWindow/BottomObj1/StrenthBtn"));
            Assert.True(game.WaitForText("TransformWindow/Contain1/NameBg/StrengthLv", "+1"), game.host.Screen());
            // At +1 the main value rises to 66; the next level needs 9 stones, but only 4 are
            // left, so the count shows red.
            Assert.Equal("66", game.Label("TransformWindow/Contain1/MainValue"));
            Assert.Equal("[dd0000]4[ffffff]/9", game.Label("TransformWindow/BottomObj1/JinhuaLabel"));
            // Gold goes 4100 → 1940: the strengthen's 60 plus 2100 for the six shop items.
            Assert.Equal(1940L, role.gold);
            Assert.Equal(1, shield.strenLv);
            Assert.True(game.host.Tap("TransformWindow/BottomObj1/StrenthBtn"));
            Assert.True(game.WaitForText("ConfirmBox/Content", "You need more strengthening stones. Win them on the elite stages?"), game.host.Screen());
            Assert.True(game.host.Tap("ConfirmBox/Type_OK_Cancel/Cancel"));
            // Cancelling the short-stone prompt leaves the shield at +1.
            Assert.Equal(1, shield.strenLv);

            Assert.True(game.host.Tap("TransformWindow/Tabs/Tab2"));
            Assert.True(game.WaitForText("TransformWindow/BottomObj2/Gem1Bg/Label", "Locked"), game.host.Screen());
            Assert.True(game.host.Tap("TransformWindow/BottomObj2/Gem1Bg"));
            Assert.True(game.WaitForText("CommonPopWindow/Type2/Instruction", "Open this socket for 1000 gold?"), game.host.Screen());
            Assert.True(game.host.Tap("CommonPopWindow/Type2/Type2Confirm"));
            Assert.True(Until(game, () => game.host.Find("TransformWindow/BottomObj2/Gem1Bg/Sprite").GetComponent<UISprite>().spriteName == "T_add"), game.host.Screen());
            // Opening the first socket takes 1000 gold: 1940 - 1000 = 940.
            Assert.Equal(940L, role.gold);
            Assert.True(game.host.Tap("TransformWindow/BottomObj2/Gem2Bg"));
            Assert.True(game.WaitForText("CommonPopWindow/Type2/Instruction", "Open this socket with a Socket Drill?"), game.host.Screen());
            Assert.True(game.host.Tap("CommonPopWindow/Type2/Type2Confirm"));
            // The second socket is opened with the drill, which uses up item 10013, and the
            // shield's gem list now has two entries.
            Assert.True(Until(game, () => shield.gem.Count == 2 && !role.items.Any(i => i.itemId == 10013)), game.host.Screen());

            Assert.True(game.host.Tap("TransformWindow/BottomObj2/Gem1Bg"));
            Assert.True(game.WaitForText("ChooseGemsWindow/ScrollView/Grid/GemItem(Clone)/Num", "x3"), game.host.Screen());
            Assert.Equal("Ruby I", game.Label("ChooseGemsWindow/ScrollView/Grid/GemItem(Clone)/Name"));
            Assert.True(game.host.Tap("ChooseGemsWindow/ScrollView/Grid/GemItem(Clone)/InlayBtn"));
            Assert.True(game.WaitForText("TransformWindow/BottomObj2/Gem1Bg/Label", "[e22201]Ruby I\nMin attack+5"), game.host.Screen());
            Assert.Null(game.host.Find("ChooseGemsWindow"));
            // gem holds one item id per socket, with 0 for an empty socket; inlaying takes one of
            // the three rubies, leaving 2.
            Assert.Equal(new short[] { 21101, 0 }, shield.gem);
            Assert.Equal(2, role.items.Single(i => i.itemId == 21101).stack);
            Assert.True(game.host.Tap("TransformWindow/BottomObj2/Gem1Bg"));
            Assert.True(Until(game, () => game.host.Find("TransformWindow/BottomObj2/Gem1Bg/Sprite").GetComponent<UISprite>().spriteName == "T_add"), game.host.Screen());
            // Tapping the filled socket takes the ruby off, resetting the socket to 0 and
            // returning the stack to 3.
            Assert.Equal(new short[] { 0, 0 }, shield.gem);
            Assert.Equal(3, role.items.Single(i => i.itemId == 21101).stack);
            Assert.Empty(game.host.Exceptions);
        }
    }

    /// <summary>Three rubies and seven drill shards bought in the world shop: a ruby's upgrade fails once (luck 10 of 20) and then
    /// makes a Ruby II of two rubies; the Ruby II breaks down into two rubies; six drill shards compose two drills for 20 crystals,
    /// and composing two more with one shard left is refused.</summary>
    [Fact]
    public void Upgrading_and_breaking_down_gems_and_composing_items()
    {
        using (var game = new Game())
        {
            // 4900 gold and 50 melt pay for the shop buys, the upgrades and the composes below.
            var role = Enter(game, "gemcutter", new int[0][], null, r => { r.gold = 4900; r.melt = 50; });
            game.Buy(21101, 3);
            game.Buy(21201, 7);
            const string grid = "PackWindow/ItemContain/ItemWidget/ScrollView/Grid";
            System.Func<string, string> cell = icon => Cell(game, grid, "PackConsumeItem(Clone)", icon);
            Assert.True(game.host.Tap("MainWindow/Common/PackBtn"));
            Assert.True(game.host.WaitFor("PackWindow/Tabs/ItemTab"), game.host.Screen());
            Assert.True(game.host.Tap("PackWindow/Tabs/ItemTab"));
            Assert.True(Until(game, () => game.host.Find(grid) != null && cell("Icon_Ruby1") != null), game.host.Screen());
            Assert.True(game.host.Tap(cell("Icon_Ruby1")));
            Assert.True(game.host.WaitFor("GoodsDetailWindow/Type2/Type2Upgrade"), game.host.Screen());
            Assert.Null(game.host.Find("GoodsDetailWindow/Type2/Type2Decompose"));
            Assert.True(game.host.Tap("GoodsDetailWindow/Type2/Type2Upgrade"));
            // Three are held, two are needed, and luck starts at 0 of 20.
            Assert.True(game.WaitForText("GemUpWindow/Center/GemNeedNum", "[00dd1f]3[ffffff]/2"), game.host.Screen());
            Assert.Equal("0/20", game.Label("GemUpWindow/Center/LuckNum"));

            Assert.True(game.host.Tap("GemUpWindow/UpBtn"));
            // The failed attempt adds 10 luck and uses no rubies; the second attempt costs 500
            // gold (1500 → 1000) and makes one Ruby II from two Ruby I.
            Assert.True(game.WaitForText("GemUpWindow/Center/LuckNum", "10/20"), game.host.Screen());
            Assert.Equal(1500L, role.gold);
            game.host.Frames(20);
            Assert.True(game.host.Tap("GemUpWindow/UpBtn"));
            Assert.True(game.WaitForText("GemUpWindow/Center/NameBg/Name", "Ruby II"), game.host.Screen());
            Assert.Equal(1000L, role.gold);
            Assert.Equal(1, role.items.Single(i => i.itemId == 21101).stack);
            Assert.Equal(1, role.items.Single(i => i.itemId == 21102).stack);
            Assert.True(game.host.Tap("GemUpWindow/CloseBtn"));

            Assert.True(Until(game, () => game.host.Find("GemUpWindow") == null && cell("Icon_Ruby2") != null), game.host.Screen());
            Assert.True(game.host.Tap(cell("Icon_Ruby2")));
            Assert.True(game.host.WaitFor("GoodsDetailWindow/Type2/Type2Decompose"), game.host.Screen());
            Assert.True(game.host.Tap("GoodsDetailWindow/Type2/Type2Decompose"));
            Assert.True(game.host.WaitFor("GoodsDetailWindow/Center2/Type5/Type5Confirm"), game.host.Screen());
            Assert.True(game.host.Tap("GoodsDetailWindow/Center2/Type5/Type5Confirm"));
            Assert.True(Until(game, () => Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID(21101) == 3 && game.host.Find("GoodsDetailWindow") == null), game.host.Screen());
            Assert.False(role.items.Any(i => i.itemId == 21102));
            game.host.Frames(2);

            Assert.True(Until(game, () => cell("Icon_DrillShard") != null), game.host.Screen());
            Assert.True(game.host.Tap(cell("Icon_DrillShard")));
            Assert.True(game.host.WaitFor("GoodsDetailWindow/Type3/Type3Hecheng"), game.host.Screen());
            Assert.True(game.host.Tap("GoodsDetailWindow/Type3/Type3Hecheng"));
            Assert.True(game.WaitForText("ComposeWindow/Src/Count", "7"), game.host.Screen());
            Assert.Equal("3 make one", game.Label("ComposeWindow/Tips"));
            Assert.True(game.host.Tap("ComposeWindow/AddBtn"));
            Assert.True(game.host.Tap("ComposeWindow/AddBtn"));
            // After two AddBtn taps the compose count reads 2, asking for six of the seven shards.
            Assert.Equal("2", game.Label("ComposeWindow/ComCount"));
            Assert.True(game.host.Tap("ComposeWindow/ComBtn"));
            Assert.True(game.WaitForText("ComposeWindow/Tar/Count", "2"), game.host.Screen());
            // Six shards make two drills, leaving 1; melt falls from 50 to 30, which is 10 per
            // drill.
            Assert.Equal("1", game.Label("ComposeWindow/Src/Count"));
            Assert.Equal(30, role.melt);
            Assert.True(game.host.Tap("ComposeWindow/ComBtn"));
            // With one shard left the compose is refused, and the role keeps its 2 drills.
            Assert.True(Tipped(game, "Not enough materials"));
            Assert.Equal(2, role.items.Single(i => i.itemId == 10013).stack);
            Assert.Empty(game.host.Exceptions);
        }
    }

    /// <summary>The worn mail's reroll: strength chosen, ten rounds for 10000 gold in DeftNumsWindow; the kept preview is the mail's
    /// strength and the hero's; diamonds with nothing chosen are refused; the hero's attribute list shows the new strength.</summary>
    [Fact]
    public void Rerolling_a_worn_pieces_strength_for_gold_keeps_it_and_the_hero_shows_it()
    {
        using (var game = new Game())
        {
            // The mail is worn by setting its roleId to the role, with four random attributes (ids
            // 1 to 4) of 10 each; UpdateAttrs runs after this so role.attrs include the mail.
            var role = Enter(game, "reroller", new[] { new[] { 21005, 0 } }, null, r =>
            {
                r.gold = 50000;
                r.equips[0].roleId = r.id;
                r.equips[0].rdmAttrs = new[] { 1, 2, 3, 4 }.Select(a => new INFO_ATTR { attrId = (byte)a, attrVal = 10 }).ToList();
                GameServer.World.UpdateAttrs(r);
            });
            INFO_EQUIP mail = role.equips.Single();
            // heroStr is the hero's strength (attr 1), which includes the mail's 10.
            int heroStr = role.attrs.Single(a => a.attrId == 1).attrVal;
            Assert.True(game.host.Tap("MainWindow/Common/EquipBtn"));
            Assert.True(game.host.WaitFor("EquipWindow/MiddleWidget/EquipIconContainer/Grid/Chest"), game.host.Screen());
            Assert.True(game.host.Tap("EquipWindow/MiddleWidget/EquipIconContainer/Grid/Chest"));
            Assert.True(game.host.WaitFor("EquipDetailWindow/BgFrame/BottomFrame/TransformBtn"), game.host.Screen());
            Assert.True(game.host.Tap("EquipDetailWindow/BgFrame/BottomFrame/TransformBtn"));
            Assert.True(game.host.WaitFor("TransformWindow/Tabs/Tab3"), game.host.Screen());
            Assert.True(game.host.Tap("TransformWindow/Tabs/Tab3"));
            const string bars = "TransformWindow/BottomObj3/";
            Assert.True(game.WaitForText(bars + "SliderBg1/Label", "25%"), game.host.Screen());
            Assert.Equal("+10", game.Label(bars + "Value1"));

            Assert.True(game.host.Tap(bars + "BottomObj3_1/StrCheck"));
            Assert.True(game.host.Tap(bars + "BottomObj3_1/GoldBtn"));
            Assert.True(game.host.WaitFor("DeftNumsWindow/Attrs/Str"), game.host.Screen());
            Assert.True(game.host.Tap("DeftNumsWindow/Attrs/Str"));
            // Held gold is shown over the 10000 the gold reroll costs.
            Assert.True(game.WaitForText("DeftNumsWindow/Type/GoldNumBg/GoldNum", "[00dd1f]50000[ffffff]/10000"), game.host.Screen());
            Assert.True(game.host.Tap("DeftNumsWindow/Confirm"));
            Assert.True(game.host.WaitFor(bars + "BottomObj3_2/SaveBtn"), game.host.Screen());
            // The gold reroll spends 10000: 50000 - 10000 = 40000.
            Assert.Equal(40000L, role.gold);
            int rolled = role.rerollPreview.Single(a => a.attrId == 1).attrVal;
            // The preview's prompt names the round from the server's rerollDone.
            Assert.Equal("Round " + role.rerollDone + ": keep these attributes?", game.Label(bars + "BottomObj3_2/Instruction"));
            Assert.True(game.host.Tap(bars + "BottomObj3_2/SaveBtn"));
            Assert.True(game.WaitForText(bars + "Value1", "+" + rolled), game.host.Screen());
            Assert.True(game.host.WaitFor(bars + "BottomObj3_1/DiamondBtn"), game.host.Screen());
            Assert.Equal(rolled, mail.rdmAttrs.Single(a => a.attrId == 1).attrVal);
            Assert.Equal(10, mail.rdmAttrs.Single(a => a.attrId == 2).attrVal);
            // The hero's strength swaps the old 10 for the rolled value; for example, heroStr 30
            // and a roll of 14 give 34.
            Assert.Equal(heroStr - 10 + rolled, role.attrs.Single(a => a.attrId == 1).attrVal);

            // After the save nothing is checked any more, so the diamond reroll is refused and
            // DeftNumsWindow does not open.
            Assert.True(game.host.Tap(bars + "BottomObj3_1/DiamondBtn"));
            Assert.True(Tipped(game, "Choose the attributes to reroll first."));
            Assert.Null(game.host.Find("DeftNumsWindow"));
            Assert.True(game.host.Tap("TransformWindow/CloseBtn"));
            Assert.True(Until(game, () => game.host.Find("TransformWindow") == null), game.host.Screen());
            Assert.True(game.host.Tap("EquipDetailWindow/CloseBtn"));
            Assert.Null(game.host.Find("EquipDetailWindow"));

            Assert.True(game.host.Tap("EquipWindow/BottomWidget/AttrContainer/MoreAttributeBtn"));
            Assert.True(game.host.WaitFor("AttrDetailWindow/ScrollView/Table/AttrDetailItem(Clone)[1]"), game.host.Screen());
            Assert.Equal("Strength", game.Label("AttrDetailWindow/ScrollView/Table/AttrDetailItem(Clone)[1]/Text1Label"));
            Assert.Equal((heroStr - 10 + rolled).ToString(), game.Label("AttrDetailWindow/ScrollView/Table/AttrDetailItem(Clone)[1]/Value1Label"));
            // The header's grade value must match the server role's BtScore.
            Assert.Equal(role.BtScore.ToString(), game.Label("AttrDetailWindow/Head/GradeValue"));
            // The combat rows hold what the lines say strength and agility give.
            Assert.EndsWith(" +" + (heroStr - 10 + rolled) + " physical defence)", game.Label("AttrDetailWindow/ScrollView/Table/AttrDetailItem(Clone)[2]/Text2Label"));
            Assert.Equal((heroStr - 10 + rolled).ToString(), game.Label("AttrDetailWindow/ScrollView/Table/AttrDetailItem(Clone)[18]/Value1Label"));
            string agi = game.Label("AttrDetailWindow/ScrollView/Table/AttrDetailItem(Clone)[3]/Value1Label");
            Assert.Equal("(+" + agi + " critical)", game.Label("AttrDetailWindow/ScrollView/Table/AttrDetailItem(Clone)[4]/Text2Label"));
            Assert.Equal(agi, game.Label("AttrDetailWindow/ScrollView/Table/AttrDetailItem(Clone)[26]/Value1Label"));
            Assert.Empty(game.host.Exceptions);
        }
    }

    /// <summary>
    /// Path of the cloned rows in the equipment detail table; DetailRows[i] indexes them.
    /// </summary>
    private const string DetailRows = "EquipDetailWindow/BgFrame/CenterFrame/Detail/Table/EquipDetailItem(Clone)";

    /// <summary>The row of the piece's detail list that shows this part, or null.</summary>
    private static string DetailRow(Game game, string part)
    {
        // Walks rows from 0 until the first missing one and returns the row path with a trailing
        // slash, ready for child names to be appended.
        for (int i = 0; game.host.Find(DetailRows + "[" + i + "]") != null; i++)
            if (game.host.Find(DetailRows + "[" + i + "]/" + part) != null)
                return DetailRows + "[" + i + "]/";
        return null;
    }

    /// <summary>The soul make's sealed blade, one a day, smelted from its detail gives back 10 seal stones (the confirmation shows
    /// them; the result shows the 6 stones and 10 seal stones each smelt gave, onto those held); the fourth day's blade unseals for
    /// 20 of the 30 into three seal attributes; its seal rolls again for 5 stones each, twice; a third roll without stones is refused.</summary>
    [Fact]
    public void Unsealing_a_piece_and_rolling_its_seal_again_for_seal_stones()
    {
        using (var game = new Game())
        {
            // 200 melt is the only currency this test needs for the soul makes.
            var role = Enter(game, "unsealer", new int[0][], null, r => r.melt = 200);
            const string grid = "PackWindow/EquipContain/EquipWidget/ScrollView/Grid";
            Assert.True(game.host.Tap("MainWindow/Common/PackBtn"));
            // On days 1 to 3 the blade is made and smelted; on day 4 it is made and kept, and its
            // detail is left open.
            for (int day = 1; day <= 4; day++)
            {
                Assert.True(game.host.WaitFor("PackWindow/SmeltBtn") && game.host.Tap("PackWindow/SmeltBtn"));
                Assert.True(game.host.WaitFor("SmeltWindow/BgContain/BgKuang/Top/Tab4") && game.host.Tap("SmeltWindow/BgContain/BgKuang/Top/Tab4"));
                Assert.True(game.WaitForText("SmeltWindow/Contain4/Bottom/SurplusNum", "Makes left today: 1"), game.host.Screen());
                Assert.True(game.host.Tap("SmeltWindow/Contain4/Bottom/Contain4MakeBtn"));
                Assert.True(game.WaitForText("SmeltWindow/Contain4/Bottom/SurplusNum", "Makes left today: 0"), game.host.Screen());
                Assert.True(game.host.Tap("SmeltWindow/CloseBtn"));
                Assert.True(Until(game, () => game.host.Find(grid) != null && Cell(game, grid, "PackEquipItem(Clone)", "Icon_SoulBlade") != null), game.host.Screen());
                game.host.Frames(1);
                Assert.True(game.host.Tap(Cell(game, grid, "PackEquipItem(Clone)", "Icon_SoulBlade")));
                // The break leaves the fourth blade's detail window open for the unseal steps.
                if (day == 4)
                    break;
                Assert.True(game.host.WaitFor("EquipDetailWindow/BgFrame/BottomFrame/SmeltBtn") && game.host.Tap("EquipDetailWindow/BgFrame/BottomFrame/SmeltBtn"));
                Assert.True(game.WaitForText("ConfirmBox/ItemIcon/IconTips", "x10"), game.host.Screen());
                Assert.Equal("Sealed equipment is among them. Smelting it gives back these seal stones. Smelt it?", game.Label("ConfirmBox/Content2"));
                Assert.True(game.host.Tap("ConfirmBox/Type_OK_Cancel/Confirm"));
                // The blade is also counted as suit equipment, so a second confirm is needed
                // before it smelts.
                Assert.True(game.WaitForText("ConfirmBox/Content", "Suit equipment is among them. Smelt it anyway?"), game.host.Screen());
                Assert.True(game.host.Tap("ConfirmBox/Type_OK_Cancel/Confirm"));
                // Each smelted blade adds 10 of item 10200: 10, 20 and 30 after days 1, 2 and 3.
                Assert.True(Until(game, () => Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID(10200) == 10 * day), game.host.Screen());
                Assert.True(Until(game, () => game.host.Find("GoodsGetWindow/Type1/Contain/Scroll View/Gird")?.GetComponentsInChildren<UILabel>()
                    .Select(l => l.text).SequenceEqual(new[] { "x6", "x10" }) == true), game.host.Screen());
                Assert.True(game.host.Tap("GoodsGetWindow/CloseBtn"));
                Assert.Empty(role.equips);
                // Moving the server role's day back one day restores the soul make's daily count
                // for the next pass.
                role.day = role.day.AddDays(-1);
            }
            INFO_EQUIP blade = role.equips.Single();
            Assert.True(Until(game, () => DetailRow(game, "UnSealBtn") != null), game.host.Screen());
            Assert.True(game.host.Find("EquipDetailWindow/BgFrame/TopFrame/Icon/SealFrame") != null);
            // 30 are held, 20 are needed, shown in green.
            Assert.Equal("[00ff00]30/20", game.Label(DetailRow(game, "UnSealBtn") + "UnSealCost/Label"));

            Assert.True(game.host.Tap(DetailRow(game, "UnSealBtn") + "UnSealBtn"));
            Assert.True(Until(game, () => DetailRow(game, "RefreshBtn") != null), game.host.Screen());
            Assert.Null(DetailRow(game, "UnSealBtn"));
            // Unsealing uses 20 of the 30, leaving 10, and gives the blade three seal attributes.
            Assert.Equal(3, blade.sealAttrs.Count);
            Assert.Equal("[00ff00]10/5", game.Label(DetailRow(game, "RefreshBtn") + "UnSealCost/Label"));
            // Exactly three of the first 60 detail rows show Stars, one per seal attribute.
            Assert.Equal(3, Enumerable.Range(0, 60).Count(i => game.host.Find(DetailRows + "[" + i + "]/Stars") != null));
            LanveTo.INFO_ATTR first = blade.sealAttrs[0];
            // The seal label uses text id Basic_ plus attrId - 100, and the value divided by 100
            // as a percent; for example, attrVal 250 shows +2.5%.
            Assert.Contains(game.host.Find("EquipDetailWindow/BgFrame/CenterFrame/Detail/Table").GetComponentsInChildren<UILabel>(),
                l => l.text == LanguageRead.TextById("Basic_" + (first.attrId - 100)) + "+" + (first.attrVal / 100f) + "%");

            Assert.True(game.host.Tap(DetailRow(game, "RefreshBtn") + "RefreshBtn"));
            // Each roll costs 5: 10 → 5 → 0, and the count turns red once it is below the cost.
            Assert.True(game.WaitForText(DetailRow(game, "RefreshBtn") + "UnSealCost/Label", "[00ff00]5/5"), game.host.Screen());
            Assert.True(game.host.Tap(DetailRow(game, "RefreshBtn") + "RefreshBtn"));
            Assert.True(game.WaitForText(DetailRow(game, "RefreshBtn") + "UnSealCost/Label", "[ff0000]0/5"), game.host.Screen());
            Assert.True(game.host.Tap(DetailRow(game, "RefreshBtn") + "RefreshBtn"));
            Assert.True(Tipped(game, "Not enough seal stones"));
            // All of item 10200 is used up, and the refused roll leaves the three seal attributes
            // in place.
            Assert.False(role.items.Any(i => i.itemId == 10200));
            Assert.Equal(3, blade.sealAttrs.Count);
            Assert.Empty(game.host.Exceptions);
        }
    }
}
