using Xunit;

public class BattleTests
{
    /// <summary>The boss button shows once the map's stay is over; the server plays the fight against the map's
    /// monsters round by round and a win pays the map's gold and experience.</summary>
    [Fact]
    public void A_won_map_fight_is_logged_and_pays_the_maps_gold_and_experience()
    {
        using (var game = new Game())
        {
            Assert.True(game.EnterTown("fighter"));
            Assert.True(game.host.Tap("MainWindow/Common/BattleBtn"));
            Assert.True(game.host.WaitFor("BattleWindow/Controls/BossBtn", 600), game.host.Screen());
            Assert.Equal("0%", game.Label("BattleWindow/Top/Exp"));
            Assert.True(game.host.Tap("BattleWindow/Controls/BossBtn"));
            for (int i = 0; i < 150 && !game.host.Screen().Contains("Victory!"); i++)
                game.host.Frames(10);
            string screen = game.host.Screen();
            Assert.Contains("Forest Wolf[-] with Attack for", screen);
            Assert.Contains("Victory! Rewards: Goldx10Experiencex10", screen);
            Assert.Equal("10%", game.Label("BattleWindow/Top/Exp"));
            Assert.Equal(10L, Singleton<GameData>.Instance.playerData.iGold);
            Assert.Empty(game.host.Exceptions);
        }
    }
}
