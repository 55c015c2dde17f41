/*
 * Tests soul activation, star upgrades, smelting and breakthrough on the equipment screen.
 * Server-side role fields are set first. A restart and login then carry them to the client, and
 * the UI is driven step by step while labels and server fields are checked. EnterHero runs the
 * restart, login, purchase and navigation in that order, so any role setup must come before
 * calling it.
 */
using System.Linq;
using Xunit;

public class SoulTests
{
    /// <summary>
    /// Path prefixes for the hero screen, the soul overview and the activate/upgrade window. Each
    /// ends with a slash so a child name can be appended.
    /// </summary>
    const string Hero = "EquipWindow/MiddleWidget/EquipIconContainer/", Horcrux = "SoulHorcruxWindow/", Up = "SoulActiveUpWindow/";

    /// <summary>Logs the role in again, so that what the test gave it arrives as on entering, buys soul crystals in the world shop
    /// (1000 gold each), and opens the hero screen.</summary>
    static void EnterHero(Game game, string account, int crystals)
    {
        // The restart comes first so that role changes made before this call are loaded fresh at
        // login.
        game.Restart();
        Assert.True(game.LogIn(account) && game.host.WaitFor("MainTownWindow/Head/Name"), game.host.Screen());
        // The purchase happens after login and before the hero screen opens, so the crystal count
        // is in place when the soul windows read it.
        game.Buy(10085, crystals);
        Assert.True(game.host.Tap("MainWindow/Common/EquipBtn"));
        Assert.True(game.host.WaitFor(Hero + "SoulsBtn"), game.host.Screen());
    }

    /// <summary>12 crystals bought in the world shop pay for activation (2) and two upgrades (3, 4); the next (5) is refused. Smelting for free
    /// returns 70% of the 9 crystals a third star holds, rounded up, and locks the soul again.</summary>
    [Fact]
    public void Crystals_and_gold_raise_a_soul_star_by_star_and_smelting_returns_part_of_them()
    {
        using (var game = new Game())
        {
            Assert.True(game.EnterTown("souler"), game.host.Screen());
            GameServer.Role role = game.World.Find("souler");
            // Gives the role an equipment record with a fresh guid before EnterHero's restart, so
            // the client receives it at login.
            role.equips.Add(new LanveTo.INFO_EQUIP { itemGuid = game.World.NewGuid(), itemId = 20001, roleId = role.id });
            // Gold trace: 112000 minus 12 crystals at 1000 each leaves 100000. Activation and two
            // upgrades then take 90000, leaving the 10000 checked below.
            role.gold = 112000;
            EnterHero(game, "souler", 12);
            Assert.True(game.host.Tap(Hero + "SoulsBtn"));
            Assert.True(game.WaitForText(Horcrux + "Crystals/Num", "x12"), game.host.Screen());
            Assert.True(game.host.Tap(Horcrux + "Souls/MainHand"));
            Assert.True(game.host.WaitFor(Up + "Active/ActiveSoulBtn"), game.host.Screen());
            // The label reads held/needed, 12 against 2 for activation, with a colour tag on the
            // held count. That tag differs once the count falls short, as the 3/5 label below
            // shows.
            Assert.Equal("[00dd1f]12[ffffff]/2", game.Label(Up + "Active/Crystals/Num"));

            Assert.True(game.host.Tap(Up + "Active/ActiveSoulBtn"));
            Assert.True(game.host.WaitFor(Up + "ActiveSuccess/Tip"), game.host.Screen());
            Assert.Equal("+2%", game.Label(Up + "ActiveSuccess/ZiBg1/Next"));
            Assert.True(game.host.Tap(Up + "ActiveSuccess/ActiveSuccessBgBtn"));
            // Each star count is awaited before its success panel is dismissed, so the two
            // upgrades are applied one after the other.
            foreach (string stars in new[] { "x2", "x3" })
            {
                Assert.True(game.host.Tap(Up + "Upgrade/UpgradeSoulBtn"));
                Assert.True(game.WaitForText(Up + "UpgradeSuccess/StarNum", stars), game.host.Screen());
                Assert.True(game.host.Tap(Up + "UpgradeSuccess/UpgradeSuccessBgBtn"));
            }
            // The attribute has gone from +2% at activation to +6% at three stars.
            Assert.Equal("+6%", game.Label(Up + "Upgrade/Attr1/Now"));
            // Crystal trace: 12 minus 2, 3 and 4 leaves 3, short of the 5 the next star needs.
            Assert.Equal("[dd0000]3[ffffff]/5", game.Label(Up + "Upgrade/Crystals/Num"));
            Assert.True(game.host.Tap(Up + "Upgrade/UpgradeSoulBtn"));
            Assert.Contains(TipsManager.Instance.shown, t => t.msg.Contains("Not enough Soul Crystal."));
            // The main-hand soul is read at key 1 of the role's souls.
            Assert.Equal(3, role.souls[1].lv);
            Assert.Equal(10000, role.gold);

            Assert.True(game.host.Tap(Up + "CloseBtn"));
            Assert.True(game.WaitForText(Horcrux + "Souls/MainHand/Star/Num", "x3"), game.host.Screen());
            Assert.NotNull(game.host.Find(Hero + "Grid/MainHand/Effect"));
            Assert.True(game.host.Tap(Horcrux + "ResetSoulBtn"));
            Assert.True(game.host.WaitFor("SoulResetWindow/ConfirmBtn"), game.host.Screen());
            // Smelting trace: 2 + 3 + 4 = 9 crystals went into the soul. 70% of 9 is 6.3, which
            // rounds up to 7, while the other tab returns all 9.
            Assert.Equal("7(70%)", game.Label("SoulResetWindow/Tab1/Back"));
            Assert.Equal("9(100%)", game.Label("SoulResetWindow/Tab2/Back"));
            Assert.True(game.host.Tap("SoulResetWindow/ConfirmBtn"));
            // The 3 crystals left plus the 7 returned give the x10 shown.
            Assert.True(game.WaitForText(Horcrux + "Crystals/Num", "x10"), game.host.Screen());
            Assert.NotNull(game.host.Find(Horcrux + "Souls/MainHand/Lock"));
            Assert.Null(game.host.Find(Hero + "Grid/MainHand/Effect"));
            // Smelting removes the soul entry from the server role rather than leaving it at level
            // zero.
            Assert.Empty(role.souls);
            Assert.Empty(game.host.Exceptions);
        }
    }

    /// <summary>At five stars (the R2CfgSoulRes row with toGrade) the next star is refused until the soul breaks through:
    /// 2500 prestige for the first soul, which opens the second attribute; then it rises to the top, six stars.</summary>
    [Fact]
    public void A_soul_breaks_through_for_prestige_before_its_next_star()
    {
        using (var game = new Game())
        {
            Assert.True(game.EnterTown("breaker"), game.host.Screen());
            GameServer.Role role = game.World.Find("breaker");
            // Starts the chest soul at five stars with needBreak set, so the next upgrade tap gets
            // the breakthrough tip. Key 3 is read back at the end.
            role.souls[3] = new LanveTo.INFO_SOUL { bodyId = 3, lv = 5, reallyLv = 5, needBreak = 1 };
            role.gold = 88000;
            role.prestige = 3000;
            EnterHero(game, "breaker", 8);
            Assert.True(game.host.Tap(Hero + "SoulsBtn"));
            Assert.True(game.WaitForText(Horcrux + "Souls/Chest/Star/Num", "x5"), game.host.Screen());
            Assert.True(game.host.Tap(Horcrux + "Souls/Chest"));
            Assert.True(game.host.WaitFor(Up + "Upgrade/Cover/GlassBtn"), game.host.Screen());
            // +0 shows that the second attribute is still closed before breakthrough.
            Assert.Equal("+0", game.Label(Up + "Upgrade/Attr2/Now"));
            Assert.True(game.host.Tap(Up + "Upgrade/UpgradeSoulBtn"));
            for (int i = 0; i < 300 && !TipsManager.Instance.shown.Any(t => t.msg.Contains("Break through this soul first.")); i++)
                game.host.Frames(1);
            Assert.Contains(TipsManager.Instance.shown, t => t.msg.Contains("Break through this soul first."));

            Assert.True(game.host.Tap(Up + "Upgrade/Cover/GlassBtn"));
            Assert.True(game.host.WaitFor("ConfirmBox/Type_OK_Cancel/Confirm"), game.host.Screen());
            // 3000 prestige held against 2500 needed. Paying leaves the 500 checked below.
            Assert.Equal("[00dd1f]3000[ffffff]/2500", game.Label("ConfirmBox/Icon/IconTips"));
            Assert.True(game.host.Tap("ConfirmBox/Type_OK_Cancel/Confirm"));
            Assert.True(game.host.WaitFor(Up + "ActiveSuccess/ZiBg2"), game.host.Screen());
            Assert.Equal("+25", game.Label(Up + "ActiveSuccess/ZiBg1/Next"));
            Assert.Equal(500, role.prestige);
            Assert.Equal("+25", game.Label(Up + "Upgrade/Attr2/Now"));
            Assert.True(game.host.Tap(Up + "Upgrade/UpgradeSoulBtn"));
            // The button label changing to Top level marks the sixth star as the last.
            Assert.True(game.WaitForText(Up + "Upgrade/UpgradeSoulBtn/Label", "Top level"), game.host.Screen());
            Assert.Equal(6, role.souls[3].lv);
            // isDoubleAttr set to 1 is the server-side record of the second attribute that
            // breakthrough opened.
            Assert.Equal(1, role.souls[3].isDoubleAttr);
            Assert.Empty(game.host.Exceptions);
        }
    }
}
