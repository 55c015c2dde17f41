using System;
using Xunit;

public class MapTests
{
    /// <summary>Beating a map's boss passes the map: the next one opens in the map tab and becomes the idle battle's map;
    /// a lost boss fight (map 3's Ogre King is too strong for a new role) keeps the map.</summary>
    [Fact]
    public void A_won_boss_fight_opens_the_next_map_and_a_lost_one_keeps_it()
    {
        using (var game = new Game())
        {
            MapData maps = Singleton<GameData>.Instance.mapdata;
            // Taps Boss, closes the result dialog, skips the rest of the fight's replay.
            Func<string, string, bool> fightBoss = (dialog, close) =>
            {
                bool shown = game.host.WaitFor("BattleWindow/Controls/BossBtn", 600) && game.host.Tap("BattleWindow/Controls/BossBtn")
                    && game.host.WaitFor(dialog, 300) && (dialog != "EliteSuccess" || game.Label("EliteSuccess/Panel/Center/Coin_Exp/Num") != "")
                    && game.host.Tap(dialog + "/" + close)
                    && game.host.WaitFor("BattleWindow/Controls/SkipBtn") && game.host.Tap("BattleWindow/Controls/SkipBtn");
                game.host.Frames(5);
                return shown && BattleLogic.Instance.CurrentStatus != BattleStateStatus.Fight;
            };
            Assert.True(game.EnterTown("mapper"));
            Assert.True(game.host.Tap("MainWindow/Common/BattleBtn"));
            Assert.True(game.host.Tap("BattleWindow/Tabs/MapTab"));
            Assert.NotNull(game.host.Find("BattleWindow/MapPanel/Maps/Map[1]/Locked"));
            Assert.True(fightBoss("EliteSuccess", "Panel/CloseBtn"), game.host.Screen());
            Assert.Equal(2, maps.CurMapID);
            Assert.Equal(1, maps.LatestMapID);
            Assert.Equal("Chapter 1: The Forest 1-2", game.Label("BattleWindow/Top/SceneName"));
            Assert.True(game.host.Tap("BattleWindow/Tabs/MapTab"));
            Assert.True(game.host.WaitFor("BattleWindow/MapPanel/Maps/Map[1]"));
            Assert.Null(game.host.Find("BattleWindow/MapPanel/Maps/Map[1]/Locked"));
            Assert.NotNull(game.host.Find("BattleWindow/MapPanel/Maps/Map[2]/Locked"));

            Assert.True(fightBoss("EliteSuccess", "Panel/CloseBtn"), game.host.Screen());
            Assert.Equal(3, maps.CurMapID);
            Assert.True(fightBoss("EliteFail", "CloseBtn"), game.host.Screen());
            Assert.Equal(3, maps.CurMapID);
            Assert.Equal(2, maps.LatestMapID);
            Assert.Equal(2, game.World.Find("mapper").maxMapId);
            Assert.Equal("Chapter 1: The Forest 1-3", game.Label("BattleWindow/Top/SceneName"));
            Assert.Empty(game.host.Exceptions);
        }
    }
}
