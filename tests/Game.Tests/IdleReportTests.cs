/*
 * Checks the idle pay shown at login and by a rush, driving the client through its UI while
 * changing the in-process server's role directly. Each test enters town, edits the role on the
 * server side, taps through the windows and compares labels with server values. A test passes only
 * if no exception was logged during it.
 */
using Xunit;

public class IdleReportTests
{
    /// <summary>After an hour away the idle battle has gone on at the map's rate (map 1: a fight each 20 s, 10 gold and
    /// 10 experience each): the gold is paid and the report shows it among the login pop-ups.</summary>
    [Fact]
    public void Entering_after_an_hour_away_reports_and_pays_the_idle_battle_of_that_hour()
    {
        using (var game = new Game())
        {
            Assert.True(game.EnterTown("traveller"), game.host.Screen());
            // The logout time is set between the restart and the next login, so the login that
            // follows counts one hour away: 3600 s at a fight each 20 s is 180 fights, and 180 ×
            // 10 gives 1800 gold and 1800 experience.
            game.Restart();
            game.World.Find("traveller").lastLogout = GameServer.World.Now() - 3600;
            Assert.True(game.LogIn("traveller"));
            // The check-in window is shown and closed before the report, so the test waits for
            // that one first.
            Assert.True(game.host.WaitFor("CheckInWindow/CloseBtn", 600), game.host.Screen());
            Assert.True(game.host.Tap("CheckInWindow/CloseBtn"));
            Assert.True(game.host.WaitFor("ReportWindow/Gold/Num", 600), game.host.Screen());
            Assert.Equal("1 h", game.Label("ReportWindow/Time/Num"));
            Assert.Equal("+1800", game.Label("ReportWindow/Gold/Num"));
            Assert.Equal("+1800", game.Label("ReportWindow/Exp/Num"));
            Assert.Equal("Forest Edge", game.Label("ReportWindow/Map"));
            // The gold is already on the server role while the report is still open.
            Assert.Equal(1800, game.World.Find("traveller").gold);
            Assert.True(game.host.Tap("ReportWindow/CloseBtn"));
            // The town's gold label shows the sum only after the report closes.
            Assert.True(game.WaitForText("MainTownWindow/Money/GoldBg/Num", "1800"), game.host.Screen());
            game.host.Frames(5);
            Assert.Null(game.host.Find("ReportWindow"));
            Assert.Empty(game.host.Exceptions);
        }
    }

    /// <summary>A rush fights two hours of the current map's idle battle at once (past map 1, on map 2: 360 fights of 12
    /// gold) and its report names that map: the day's free rush first, then one bought for its R2CfgCounter price; the
    /// next buy is refused without diamonds.</summary>
    [Fact]
    public void A_free_rush_and_a_bought_one_report_two_hours_of_gold_and_the_next_is_refused_without_diamonds()
    {
        using (var game = new Game())
        {
            Assert.True(game.EnterTown("sweeper"), game.host.Screen());
            // The role fields are changed after entering town, on the same object the server
            // keeps, so the later taps see the new map, rush count and 20 diamonds.
            GameServer.Role role = game.World.Find("sweeper");
            role.maxMapId = 1;
            role.rushCnt = 1;
            role.diamond = 20;
            Assert.True(game.host.Tap("MainWindow/Common/BattleBtn"));
            Assert.True(game.host.Tap("BattleWindow/Tabs/MapTab"));
            Assert.True(game.host.WaitFor("BattleWindow/MapPanel/Maps/Map"), game.host.Screen());
            Assert.True(game.host.Tap("BattleWindow/MapPanel/Maps/Map"));
            // The map list is tapped and then polled for up to 100 frames until the first map
            // counts as cleared, and the second map's tap waits the same way for the current map
            // to become 2.
            for (int i = 0; i < 100 && Singleton<GameData>.Instance.mapdata.LatestMapID != 1; i++)
                game.host.Frames(1);
            Assert.True(game.host.Tap("BattleWindow/MapPanel/Maps/Map[1]"));
            for (int i = 0; i < 100 && Singleton<GameData>.Instance.mapdata.CurMapID != 2; i++)
                game.host.Frames(1);
            // Each round checks the price shown in the confirm box before confirming. Two hours of
            // map 2 are 7200 / 20 = 360 fights, and 360 × 12 = 4320 gold, so two rushes give 8640.
            foreach (string price in new[] { "x1", "x20" })
            {
                Assert.True(game.host.Tap("BattleWindow/Controls/RushBtn"));
                Assert.True(game.host.WaitFor("ConfirmBox/Type_OK_Cancel/Confirm"), game.host.Screen());
                Assert.Equal(price, game.Label("ConfirmBox/Icon/IconTips"));
                Assert.True(game.host.Tap("ConfirmBox/Type_OK_Cancel/Confirm"));
                Assert.True(game.host.WaitFor("ReportWindow/Gold/Num", 600), game.host.Screen());
                Assert.Equal("+4320", game.Label("ReportWindow/Gold/Num"));
                Assert.Equal("Old Road", game.Label("ReportWindow/Map"));
                Assert.Equal("2 h", game.Label("ReportWindow/Time/Num"));
                Assert.True(game.host.Tap("ReportWindow/CloseBtn"));
                game.host.Frames(5);
            }
            // After one bought rush the 20 diamonds are gone, so the next buy, priced x40, must be
            // refused.
            Assert.Equal(8640, role.gold);
            Assert.Equal(0, role.diamond);
            Assert.True(game.host.Tap("BattleWindow/Controls/RushBtn"));
            Assert.True(game.host.WaitFor("ConfirmBox/Type_OK_Cancel/Confirm"), game.host.Screen());
            Assert.Equal("x40", game.Label("ConfirmBox/Icon/IconTips"));
            Assert.True(game.host.Tap("ConfirmBox/Type_OK_Cancel/Confirm"));
            Assert.True(game.WaitForText("ConfirmBox/Content", "You need more diamonds. Recharge now?"), game.host.Screen());
            Assert.Contains(TipsManager.Instance.shown, t => t.msg.Contains("Not enough diamonds."));
            Assert.Null(game.host.Find("ReportWindow"));
            // The refused buy leaves the buy count at 1 and the gold unchanged, and no report
            // opens.
            Assert.Equal(1, role.rushBuy);
            Assert.Equal(8640, role.gold);
            Assert.Empty(game.host.Exceptions);
        }
    }
}
