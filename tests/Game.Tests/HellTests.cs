using System;
using Xunit;

public class HellTests
{
    /// <summary>A new role (battle score 170) beats floor 1's boss (130), loses twice to floor 2's (500), then has no tries left and no diamonds to buy one.</summary>
    [Fact]
    public void Hell_fights_use_tries_a_win_climbs_a_floor_and_no_tries_are_refused()
    {
        using (var game = new Game())
        {
            Func<string, string, bool> shows = (path, text) =>
            {
                for (int i = 0; i < 300 && (game.host.Find(path) == null || game.Label(path) != text); i++)
                    game.host.Frames(1);
                return game.host.Find(path) != null && game.Label(path) == text;
            };
            Assert.True(game.EnterTown("hellclimber"), game.host.Screen());
            GameServer.Role role = game.World.Find("hellclimber");
            // The town's activity list asks for the hell info; HellLogic keeps only the latest
            // request's callback, so the entrance is tapped once that reply is in.
            for (int i = 0; i < 300 && Singleton<GameData>.Instance.hellData.curHellInfo == null; i++)
                game.host.Frames(1);
            Assert.True(game.host.Tap("MainTownWindow/Buildings/PVEEntrance"));
            // The hub opens over the town, and a tap beside its buttons closes it.
            Assert.True(shows("PVEEntrance/HellButton/Progress", "Floor 1") && game.host.Tap("PVEEntrance/Bg"), game.host.Screen());
            Assert.Null(game.host.Find("PVEEntrance"));
            Assert.True(game.host.Tap("MainTownWindow/Buildings/PVEEntrance"));
            Assert.True(shows("PVEEntrance/HellButton/Progress", "Floor 1"), game.host.Screen());
            Assert.True(game.host.Tap("PVEEntrance/HellButton"));
            Assert.True(shows("HellWindow/Floor", "Floor 1"), game.host.Screen());
            Assert.Equal("Imp Gatekeeper", game.Label("HellWindow/Boss/Name"));
            Assert.Equal("Tries left: 3", game.Label("HellWindow/Tries/Count"));
            Assert.True(game.host.Tap("HellWindow/BoxBtn"));
            Assert.True(game.host.WaitFor("HellBoxPreviewWindow/Grid/RewardItem(Clone)"), game.host.Screen());
            Assert.True(game.host.Tap("HellBoxPreviewWindow/CloseBtn"));
            Assert.Null(game.host.Find("HellBoxPreviewWindow"));
            Assert.NotNull(game.host.Find("HellWindow/Floor"));

            Assert.True(game.host.Tap("HellWindow/FightBtn"));
            Assert.True(shows("EliteSuccess/Panel/Center/Name/Label", "Imp Gatekeeper"), game.host.Screen());
            Assert.Equal("200", game.Label("EliteSuccess/Panel/Center/Coin_Exp/Num"));
            // The reopened window shows the boss of the hell info that the win asks for.
            for (int i = 0; i < 300 && Singleton<GameData>.Instance.hellData.curHellInfo.floorId == 0; i++)
                game.host.Frames(1);
            Assert.True(game.host.Tap("EliteSuccess/Panel/CloseBtn"));
            Assert.True(shows("HellWindow/Floor", "Floor 2"), game.host.Screen());
            Assert.Equal("Demon Warden", game.Label("HellWindow/Boss/Name"));
            Assert.Equal("Tries left: 2", game.Label("HellWindow/Tries/Count"));
            Assert.Equal(200L, role.gold);

            Assert.True(game.host.Tap("HellWindow/FightBtn"));
            Assert.True(game.host.WaitFor("EliteFail/Rechallenge"), game.host.Screen());
            Assert.True(game.host.Tap("EliteFail/Rechallenge"));
            Assert.True(game.host.WaitFor("EliteFail/Rechallenge"), game.host.Screen());
            Assert.Equal(0, role.hellLeft);
            Assert.True(game.host.Tap("EliteFail/Rechallenge"));
            Assert.True(shows("ConfirmBox/Content", "You need more diamonds. Recharge now?"), game.host.Screen());
            Assert.Equal(1, role.hellFloor);
            Assert.Equal(2, role.hellLost);
            Assert.Equal(0, Singleton<GameData>.Instance.hellData.curHellInfo.leftCnt);
            Assert.Empty(game.host.Exceptions);
        }
    }
}
