using System.Linq;
using Xunit;

public class NewbieTaskTests
{
    private const string Row = "GuideTaskWindow/ScrollView/Grid/0/";

    /// <summary>The town's newbie shortcut lists the open task; a gold buy finishes it, its award is paid once (a
    /// second claim sent before the reply is refused) and opens the next task, which the next gold buy finishes.</summary>
    [Fact]
    public void Newbie_tasks_open_one_at_a_time_and_each_award_is_paid_once()
    {
        using (var game = new Game())
        {
            Assert.True(game.EnterTown("newbie"));
            GameServer.Role role = game.World.Find("newbie");
            Assert.True(game.host.WaitFor("NewGuideTaskWindow/NewGuideTaskBtn"), game.host.Screen());
            Assert.True(game.host.Tap("NewGuideTaskWindow/NewGuideTaskBtn"));
            Assert.True(game.WaitForText(Row + "DetailLab", "Buy gold once (0/1)"), game.host.Screen());
            Assert.Equal("x20", game.Label(Row + "RewardItem/NumValue"));
            Assert.Null(game.host.Find(Row + "GetRewardBtn"));
            Assert.True(game.host.Tap("GuideTaskWindow/CloseBtn"));

            for (int round = 0; round < 2; round++)
            {
                Assert.True(game.host.WaitFor("MainTownWindow/Money/GoldBg"), game.host.Screen());
                Assert.True(game.host.Tap("MainTownWindow/Money/GoldBg"));
                Assert.True(game.WaitForText("BuyGoldWindow/Tips", "Free buys left today: " + (2 - round)), game.host.Screen());
                Assert.True(game.host.Tap("BuyGoldWindow/Buy"));
                Assert.True(game.host.WaitFor("NewGuideTaskWindow/NewGuideTaskBtn/Choosed"), game.host.Screen());
                Assert.True(game.host.Tap("BuyGoldWindow/Close"));
                Assert.True(game.host.Tap("NewGuideTaskWindow/NewGuideTaskBtn"));
                Assert.True(game.host.WaitFor(Row + "GetRewardBtn"), game.host.Screen());
                // Two taps before the reply: the second claim reaches the server after the first was paid.
                UnityEngine.GameObject claim = game.host.Find(Row + "GetRewardBtn");
                Assert.True(UICamera.Tap(claim) && (round == 1 || UICamera.Tap(claim)));
                Assert.True(game.WaitForText(Row + "DetailLab", round == 0 ? "Buy gold once more (0/1)" : "Challenge the hell trial (0/1)"), game.host.Screen());
                Assert.True(game.host.Tap("GuideTaskWindow/CloseBtn"));
            }
            Assert.Contains(TipsManager.Instance.shown, t => t.msg.Contains("Task finished: First gold"));
            Assert.Contains(TipsManager.Instance.shown, t => t.msg.Contains("This newbie task award was already taken"));
            Assert.Equal(20, role.diamond);
            Assert.Equal(2500, role.gold);
            Assert.Empty(game.host.Exceptions);
        }
    }
}
