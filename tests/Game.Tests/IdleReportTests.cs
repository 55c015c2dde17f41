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
            game.Restart();
            game.World.Find("traveller").lastLogout = GameServer.World.Now() - 3600;
            Assert.True(game.LogIn("traveller"));
            Assert.True(game.host.WaitFor("CheckInWindow/CloseBtn", 600), game.host.Screen());
            Assert.True(game.host.Tap("CheckInWindow/CloseBtn"));
            Assert.True(game.host.WaitFor("ReportWindow/Gold/Num", 600), game.host.Screen());
            Assert.Equal("1 h", game.Label("ReportWindow/Time/Num"));
            Assert.Equal("+1800", game.Label("ReportWindow/Gold/Num"));
            Assert.Equal("+1800", game.Label("ReportWindow/Exp/Num"));
            Assert.Equal("Forest Edge", game.Label("ReportWindow/Map"));
            Assert.Equal(1800, game.World.Find("traveller").gold);
            Assert.True(game.host.Tap("ReportWindow/CloseBtn"));
            Assert.True(game.WaitForText("MainTownWindow/Money/GoldBg/Num", "1800"), game.host.Screen());
            game.host.Frames(5);
            Assert.Null(game.host.Find("ReportWindow"));
            Assert.Empty(game.host.Exceptions);
        }
    }
}
