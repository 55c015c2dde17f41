using System.Linq;
using Xunit;

public class RegenerateTests
{
    const string Hero = "EquipWindow/MiddleWidget/EquipIconContainer/", Tasks = "RegenerateWindow/Tasks/";

    static void OpenRebirth(Game game)
    {
        Assert.True(game.host.Tap(Hero + "RegenerateBtn"));
        Assert.True(game.host.WaitFor(Tasks + "Task(Clone)[1]/Progress"), game.host.Screen());
    }

    /// <summary>Rebirth asks for the top level (10, the last R2CfgRoleExp row) and reaching the last map: refused at level 1;
    /// once both are reached the role is reborn, and the hero screen shows the rebirth mark and refuses a second one.</summary>
    [Fact]
    public void Rebirth_waits_for_its_tasks_then_marks_the_hero()
    {
        using (var game = new Game())
        {
            Assert.True(game.EnterTown("phoenix"), game.host.Screen());
            GameServer.Role role = game.World.Find("phoenix");
            Assert.True(game.host.Tap("MainWindow/Common/EquipBtn"));
            Assert.True(game.host.WaitFor(Hero + "RegenerateBtn"), game.host.Screen());
            Assert.Null(game.host.Find(Hero + "RegenMark"));
            OpenRebirth(game);
            Assert.Equal("Reach level 10: [ff0000]1/[ff0000]10", game.Label(Tasks + "Task(Clone)/Progress"));
            Assert.Equal("Reach map 3002: [ff0000]1/[ff0000]3002", game.Label(Tasks + "Task(Clone)[1]/Progress"));
            Assert.True(game.host.Tap("RegenerateWindow/RegenerateBtn"));
            Assert.Contains(TipsManager.Instance.shown, t => t.msg.Contains("Finish every rebirth task first."));
            Assert.True(game.host.Tap("MainWindow/Common/EquipBtn"));
            Assert.True(game.host.WaitFor(Hero + "RegenerateBtn"), game.host.Screen());

            role.lv = 10;
            role.maxMapId = 3001;
            OpenRebirth(game);
            Assert.Equal("Reach level 10: [00ff00]10/[00ff00]10", game.Label(Tasks + "Task(Clone)/Progress"));
            Assert.True(game.host.Tap("RegenerateWindow/RegenerateBtn"));
            Assert.True(game.host.WaitFor("RegenerateAniWindow"), game.host.Screen());
            Assert.True(game.host.WaitFor("RegenerateSuccess/CloseButton"), game.host.Screen());
            Assert.Equal("Warriors reborn strike harder.", game.Label("RegenerateSuccess/Hints/Hint2"));
            Assert.Equal(1, role.regenerateLv);
            Assert.True(game.host.Tap("RegenerateSuccess/CloseButton"));
            Assert.True(game.host.Tap("MainWindow/Common/EquipBtn"));
            Assert.True(game.host.WaitFor(Hero + "RegenMark"), game.host.Screen());
            Assert.Equal("Reborn_Mark", game.host.Find(Hero + "RegenMark").GetComponent<UISprite>().spriteName);
            Assert.True(game.host.Tap(Hero + "RegenerateBtn"));
            Assert.Contains(TipsManager.Instance.shown, t => t.msg.Contains("You have been reborn already."));
            Assert.Null(game.host.Find("RegenerateWindow"));
            Assert.Empty(game.host.Exceptions);
        }
    }
}
