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

    /// <summary>Closing a won elite stage's dialog with map 3001 passed asks for a Google Play rating (GuidelinesPraiseWindow):
    /// rating opens the store page, the server keeps it and pays the 20 diamonds, and the window thanks the player;
    /// its rate button then only closes it.</summary>
    [Fact]
    public void After_an_elite_win_at_map_3001_rating_the_game_pays_its_reward_once()
    {
        using (var game = new Game())
        {
            Assert.True(game.EnterTown("rater"), game.host.Screen());
            GameServer.Role role = game.World.Find("rater");
            role.maxMapId = 3001;
            Assert.True(game.host.Tap("MainWindow/Common/BattleBtn"));
            Assert.True(game.host.Tap("BattleWindow/Tabs/MapTab"));
            Assert.True(game.host.WaitFor("BattleWindow/MapPanel/Maps/Map") && game.host.Tap("BattleWindow/MapPanel/Maps/Map"));
            for (int i = 0; i < 100 && Singleton<GameData>.Instance.mapdata.LatestMapID != 3001; i++)
                game.host.Frames(1);
            Assert.True(game.host.Tap("BattleWindow/MapPanel/EliteToggle"));
            Assert.True(game.WaitForText("BattleWindow/MapPanel/Maps/Map/Name", "Wolf Den"), game.host.Screen());
            Assert.True(game.host.Tap("BattleWindow/MapPanel/Maps/Map"));
            Assert.True(game.host.WaitFor("BattleWindow/Dialog/Mask"), game.host.Screen());
            for (int i = 0; i < 20 && game.host.Find("BattleWindow/Dialog") != null; i++)
            {
                Assert.True(game.host.Tap("BattleWindow/Dialog/Mask"));
                game.host.Frames(5);
            }
            Assert.True(game.host.WaitFor("EliteSuccess/Panel/CloseBtn", 300), game.host.Screen());
            Assert.True(game.host.Tap("EliteSuccess/Panel/CloseBtn"));
            Assert.True(game.WaitForText("GuidelinesPraiseWindow/Info", "Enjoying the game? Rate it on Google Play and get a reward!"), game.host.Screen());
            Assert.Equal("x20", game.Label("GuidelinesPraiseWindow/Reward/Num"));
            Assert.True(game.host.Tap("GuidelinesPraiseWindow/CancelButton"));
            Assert.True(game.WaitForText("GuidelinesPraiseWindow/Info", "Thank you for rating the game! Your reward is in your purse."), game.host.Screen());
            Assert.Equal("Great", game.Label("GuidelinesPraiseWindow/CancelButton/Label"));
            Assert.True(game.host.Tap("GuidelinesPraiseWindow/CancelButton"));
            game.host.Frames(30);
            Assert.Null(game.host.Find("GuidelinesPraiseWindow"));
            Assert.Equal(1, role.rateGP);
            Assert.Equal(20, role.diamond);
            Assert.Empty(game.host.Exceptions);
        }
    }
}
