using Xunit;

public class GuideTests
{
    /// <summary>A new role's guide (the R2CfgGuideSteps rows of group 1): the first step points at Battle in the town,
    /// the next at the battle screen's map tab; the server keeps the progress, so after entering again the guide goes
    /// on from the step it reached.</summary>
    [Fact]
    public void The_guide_leads_a_new_role_to_the_battle_screen_and_its_map_and_goes_on_after_entering_again()
    {
        using (var game = new Game())
        {
            Assert.True(game.EnterTown("newbie"), game.host.Screen());
            Assert.True(game.WaitForText("GuideWindow/Tips/Label", "Your hero fights on by itself. Tap Battle to watch."), game.host.Screen());
            Assert.NotNull(game.host.Find("GuideWindow/Slider"));
            Assert.True(game.host.Tap("MainWindow/Common/BattleBtn"));
            Assert.True(game.WaitForText("GuideWindow/Tips/Label", "Open the map to see the stages ahead."), game.host.Screen());
            Assert.Equal(1901, game.World.Find("newbie").guideStep);

            game.Restart();
            Assert.True(game.LogIn("newbie") && game.host.WaitFor("MainTownWindow/Head/Name"), game.host.Screen());
            game.host.Frames(30);
            Assert.Null(game.host.Find("GuideWindow"));
            Assert.True(game.host.Tap("MainWindow/Common/BattleBtn"));
            Assert.True(game.WaitForText("GuideWindow/Tips/Label", "Open the map to see the stages ahead."), game.host.Screen());
            Assert.True(game.host.Tap("BattleWindow/Tabs/MapTab"));
            game.host.Frames(5);
            Assert.Null(game.host.Find("GuideWindow"));
            Assert.Equal(1, game.World.Find("newbie").guideId);
            Assert.Equal(1902, game.World.Find("newbie").guideStep);
            Assert.Empty(game.host.Exceptions);
        }
    }
}
