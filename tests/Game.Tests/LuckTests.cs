/*
 * Drives the turnplate, fruit machine and diamond pool from their town icons. First each is opened
 * with nothing to pay, which brings up a recharge or refusal box. Then the role is given funds on
 * the server and spun or drawn twice. Icon finds an activity by its label, Won waits out a spin
 * and reads the prize name, and NameOf turns a configured prize into the same text, so a prize
 * shown on screen can be matched against the activity's reward list.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The luck activities: the turnplate, the fruit machine and the diamond pool.</summary>
public class LuckTests
{
    /// <summary>The town's activity icon whose label reads text, or null.</summary>
    private static string Icon(Game game, string text)
    {
        // Up to 300 frames are tried. Each frame scans icon slots 0 to 19, and the frame advances
        // only after a full scan with no match.
        for (int f = 0; f < 300; f++, game.host.Frames(1))
            for (int i = 0; i < 20; i++)
            {
                string path = "MainTownWindow/Activitys/btn_" + i;
                if (game.host.Find(path + "/Label") != null && game.Label(path + "/Label") == text)
                    return path;
            }
        // Null means no slot showed that label within 300 frames.
        return null;
    }

    /// <summary>Waits out a spin: the prize window shows the prize's name; returns it after closing the window.</summary>
    private static string Won(Game game)
    {
        // A spin animates before the prize window opens, so the wait is up to 2000 frames.
        Assert.True(game.host.WaitFor("RewardItemWindow/CloseBtn", 2000), game.host.Screen());
        string name = game.Label("RewardItemWindow/RewardItem/NumValue");
        Assert.True(game.host.Tap("RewardItemWindow/CloseBtn"));
        // The loop waits for the window to be gone, so the next tap does not land on it.
        for (int i = 0; i < 100 && game.host.Find("RewardItemWindow") != null; i++)
            game.host.Frames(1);
        return name;
    }

    private static string NameOf(LanveTo.INFO_ACTIVITY_ITEM prize)
    {
        // The item id is mapped through the item config to its name's text id, and then through
        // LanguageRead, so it yields the same string the prize label shows.
        return LanguageRead.TextById(OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap[prize.itemID].lanNameID);
    }

    /// <summary>Without diamonds the turnplate offers a recharge; with 40 it spins twice (20 a spin), each time
    /// showing a prize of its five.</summary>
    [Fact]
    public void The_turnplate_spins_for_diamonds_and_shows_the_prize()
    {
        using (var game = new Game())
        {
            const string wheel = "TurnplateWindow/";
            Assert.True(game.EnterTown("spinner"), game.host.Screen());
            string icon = Icon(game, "Turnplate");
            Assert.True(icon != null && game.host.Tap(icon), game.host.Screen());
            Assert.True(game.WaitForText(wheel + "TopContain/NumLab", "Spins: 0"), game.host.Screen());
            Assert.Equal("20 diamonds a spin", game.Label(wheel + "TopContain/CostLab"));
            Assert.Equal("x500", game.Label(wheel + "Turnplate/RewardItem1/NumValue"));
            Assert.True(game.host.Tap(wheel + "TurnBtn"));
            Assert.True(game.WaitForText("ConfirmBox/Content", "You need more diamonds for a spin. Recharge now?"), game.host.Screen());
            Assert.True(game.host.Tap("ConfirmBox/Type_OK_Cancel/Cancel"));
            Assert.True(game.host.Tap(wheel + "CloseBtn"));
            // The window must be gone before the icon is tapped again.
            for (int i = 0; i < 100 && game.host.Find("TurnplateWindow") != null; i++)
                game.host.Frames(1);

            GameServer.Role role = game.World.Find("spinner");
            role.diamond = 40;
            Assert.True(game.host.Tap(icon));
            Assert.True(game.WaitForText(wheel + "TopContain/NumLab", "Spins: 2"), game.host.Screen());
            // The prize names come from activity 3's first sub list, as the client received it.
            var prizes = Singleton<GameData>.Instance.opActivityData.GetOPActivityInfoById(3).subList[0].reward.Select(NameOf).ToList();
            for (int spin = 0; spin < 2; spin++)
            {
                int before = role.diamond;
                Assert.True(game.host.Tap(wheel + "TurnBtn"));
                string won = Won(game);
                Assert.Contains(won, prizes);
                // The spins are what the diamonds cover: a spin costs 20, a prize may be diamonds.
                Assert.Equal(before - 20 + (won == "Diamonds" ? 30 : 0), role.diamond);
                // The spin count is the diamonds divided by 20, rounded down: 20 gives 1, and 50
                // gives 2.
                Assert.True(game.WaitForText(wheel + "TopContain/NumLab", "Spins: " + role.diamond / 20), game.host.Screen());
            }
            Assert.Empty(game.host.Exceptions);
        }
    }

    /// <summary>Without gold the fruit machine turns nothing; with 600 gold it spins twice (300 a spin), each light
    /// stopping on one of its eight prizes.</summary>
    [Fact]
    public void The_fruit_machine_spins_for_gold_and_shows_the_prize()
    {
        using (var game = new Game())
        {
            const string machine = "FruitMachineWindow/";
            Assert.True(game.EnterTown("fruitSpinner"), game.host.Screen());
            string icon = Icon(game, "Fruit machine");
            Assert.True(icon != null && game.host.Tap(icon), game.host.Screen());
            Assert.True(game.WaitForText(machine + "TopContain/NumLab", "Spins: 0"), game.host.Screen());
            Assert.Equal("300 gold a spin", game.Label(machine + "TopContain/CostLab"));
            Assert.Equal("x1", game.Label(machine + "Reward/RewardItem7/NumValue"));
            Assert.True(game.host.Tap(machine + "TurnBtn"));
            Assert.True(game.WaitForText("ConfirmBox/Content", "You need more gold for a spin."), game.host.Screen());
            Assert.True(game.host.Tap("ConfirmBox/Type_OK_Cancel/Cancel"));
            Assert.True(game.host.Tap(machine + "CloseBtn"));
            for (int i = 0; i < 100 && game.host.Find("FruitMachineWindow") != null; i++)
                game.host.Frames(1);

            GameServer.Role role = game.World.Find("fruitSpinner");
            role.gold = 600;
            Assert.True(game.host.Tap(icon));
            Assert.True(game.WaitForText(machine + "TopContain/NumLab", "Spins: 2"), game.host.Screen());
            // Activity 18's first sub list holds the fruit machine's prizes.
            var prizes = Singleton<GameData>.Instance.opActivityData.GetOPActivityInfoById(18).subList[0].reward.Select(NameOf).ToList();
            for (int spin = 0; spin < 2; spin++)
            {
                long before = role.gold;
                Assert.True(game.host.Tap(machine + "TurnBtn"));
                Assert.Contains(Won(game), prizes);
                // Starting from 600 gold, a spin leaves 300, or 500 with a 200 prize, or 900 with
                // a 600 prize.
                Assert.True(role.gold == before - 300 || role.gold == before - 100 || role.gold == before + 300, "a spin costs 300 gold; a prize may be 200 or 600");
                // The spins shown are the gold divided by 300, rounded down: 500 gives 1, and 900
                // gives 3.
                Assert.True(game.WaitForText(machine + "TopContain/NumLab", "Spins: " + role.gold / 300), game.host.Screen());
            }
            Assert.Empty(game.host.Exceptions);
        }
    }

    /// <summary>The diamond pool refuses a draw without 20 diamonds; with them it draws twice, each draw's price going
    /// into the pool, and lists the draws in its log.</summary>
    [Fact]
    public void The_diamond_pool_draws_for_diamonds_into_the_pool_and_logs_the_draws()
    {
        using (var game = new Game())
        {
            const string pool = "DiamondPoolWindow/";
            Assert.True(game.EnterTown("poolDrawer"), game.host.Screen());
            string icon = Icon(game, "Diamond pool");
            Assert.True(icon != null && game.host.Tap(icon), game.host.Screen());
            Assert.True(game.WaitForText(pool + "Pool/Num", "[i]1,000[/i]"), game.host.Screen());
            // The pool window replaces the town window while it is open.
            Assert.Null(game.host.Find("MainTownWindow"));
            Assert.Equal("x300", game.Label(pool + "Slots/Slot(Clone)/NumValue"));
            Assert.True(game.host.Tap(pool + "DrawOne"));
            Assert.True(game.WaitForText("ConfirmBox/Content", "You need more diamonds. Recharge now?"), game.host.Screen());
            Assert.True(game.host.Tap("ConfirmBox/Type_OK_Cancel/Cancel"));
            Assert.True(game.host.Tap(pool + "BackBtn"));
            Assert.True(game.host.WaitFor("MainTownWindow/Head/Name"), game.host.Screen());

            GameServer.Role role = game.World.Find("poolDrawer");
            role.diamond = 40;
            // The role gets its 40 diamonds and then logs in afresh before the pool is opened
            // again.
            game.Restart();
            Assert.True(game.LogIn("poolDrawer") && game.host.WaitFor("MainTownWindow/Head/Name"), game.host.Screen());
            Assert.True(game.host.Tap(Icon(game, "Diamond pool")));
            Assert.True(game.WaitForText(pool + "Pool/Num", "[i]1,000[/i]"), game.host.Screen());
            var prizes = Singleton<GameData>.Instance.opActivityData.GetOPActivityInfoById(44).subList[0].reward.Select(NameOf).ToList();
            for (int draw = 1; draw <= 2; draw++)
            {
                Assert.True(game.host.Tap(pool + "DrawOne"));
                Assert.Contains(Won(game), prizes);
                // Each draw adds exactly one entry to the server's pool log.
                Assert.Equal(draw, game.World.poolLog.Count);
            }
            // The pool starts at 1000, and two draws of 20 add 40 to make 1040, unless one of the
            // logged draws won 1000 or more.
            Assert.True(game.World.diamondPool == 1040 || game.World.poolLog.Any(l => l.num >= 1000), "the draws' prices go into the pool until a draw wins it");
            Assert.Equal(role.name, game.World.poolLog[0].name);
            // Only the active rows of the log list are searched, and one of them must name the
            // role.
            Transform log = game.host.Find(pool + "LogScroll/Log").transform;
            Assert.Contains(Enumerable.Range(0, log.childCount).Select(log.GetChild).Where(t => t.gameObject.activeSelf),
                t => t.Find("Info").GetComponent<UILabel>().text.Contains(role.name));

            // Five draws for 90, then Again on their results: the back button waits for that spin too.
            role.diamond = 180;
            // 180 diamonds pay for the five draws and for the five drawn again by Again.
            game.Restart();
            Assert.True(game.LogIn("poolDrawer") && game.host.WaitFor("MainTownWindow/Head/Name"), game.host.Screen());
            Assert.True(game.host.Tap(Icon(game, "Diamond pool")));
            // The expected label is the server's current pool with thousands separators, because
            // the earlier draws changed it.
            Assert.True(game.WaitForText(pool + "Pool/Num", "[i]" + string.Format("{0:n0}", game.World.diamondPool) + "[/i]"), game.host.Screen());
            Assert.True(game.host.Tap(pool + "DrawFive"));
            Assert.True(game.host.WaitFor(pool + "Rewards/AgainBtn", 3000) && game.host.Tap(pool + "Rewards/AgainBtn"), game.host.Screen());
            // Back is tapped while the second five are still spinning, and the results with Again
            // must still appear.
            Assert.True(game.host.Tap(pool + "BackBtn"));
            Assert.True(game.host.WaitFor(pool + "Rewards/AgainBtn", 3000), game.host.Screen());
            // Two single draws plus two rounds of five make 12 log entries.
            Assert.Equal(12, game.World.poolLog.Count);
            Assert.Empty(game.host.Exceptions);
        }
    }
}
