using System.Linq;
using Xunit;

public class KingTaskTests
{
    private const string Row = "KingTaskWindow/Tasks/Grid/TaskItem(Clone)";

    /// <summary>The town's King tasks icon lists the round's tasks; a gold buy finishes the gold task, the hell tries
    /// the hell task; both claims add their points, a second claim sent before the reply is refused, and the round's
    /// award stays closed while a task is open; the ranking shows the points.</summary>
    [Fact]
    public void King_tasks_are_counted_and_each_claim_adds_its_points_once()
    {
        using (var game = new Game())
        {
            Assert.True(game.EnterTown("kingly"));
            Assert.True(game.host.Tap("MainTownWindow/Money/GoldBg"));
            Assert.True(game.WaitForText("BuyGoldWindow/Tips", "Free buys left today: 2"), game.host.Screen());
            Assert.True(game.host.Tap("BuyGoldWindow/Buy"));
            Assert.True(game.WaitForText("MainTownWindow/Money/GoldBg/Num", "1100"), game.host.Screen());
            Assert.True(game.host.Tap("BuyGoldWindow/Close"));
            GameServer.Role role = game.World.Find("kingly");
            role.kingDone[182] = 3;

            int icon = Enumerable.Range(0, 10).First(i => game.host.Find("MainTownWindow/Activitys/btn_" + i + "/Label") != null
                && game.Label("MainTownWindow/Activitys/btn_" + i + "/Label") == "King tasks");
            Assert.True(game.host.Tap("MainTownWindow/Activitys/btn_" + icon));
            Assert.True(game.host.WaitFor(Row + "[2]/Task"), game.host.Screen());
            Assert.Equal("Buy gold : 1/1", game.Label(Row + "/Task"));
            Assert.Equal("x30", game.Label(Row + "[2]/Point"));
            Assert.Equal("Challenge in the arena : 0/2", game.Label(Row + "[2]/Task"));
            Assert.Null(game.host.Find(Row + "[2]/FinishBtn"));
            Assert.Null(game.host.Find("KingTaskWindow/GetAwardBtn"));
            Assert.Equal("x50", game.Label("KingTaskWindow/Award/NumValue"));

            // Two taps before the reply: the second claim reaches the server after the first was paid.
            UnityEngine.GameObject finish = game.host.Find(Row + "/FinishBtn");
            Assert.True(UICamera.Tap(finish) && UICamera.Tap(finish));
            Assert.True(game.host.WaitFor(Row + "/Done"), game.host.Screen());
            Assert.True(game.host.Tap(Row + "[1]/FinishBtn"));
            Assert.True(game.host.WaitFor(Row + "[1]/Done"), game.host.Screen());
            Assert.Contains(TipsManager.Instance.shown, t => t.msg.Contains("This king task was already claimed"));
            Assert.Equal(30, role.kingIntegral);
            Assert.Equal(30, TaskData.Data.kingTaskInfo.integral);
            Assert.Null(game.host.Find("KingTaskWindow/GetAwardBtn"));
            Assert.Equal(0, role.diamond);

            // The ranking orders the roles by their points, beside the activity's reward tiers; opened, closed and opened
            // again before the server answers, it gets both replies and still shows each tier once.
            lock (game.World)
                Assert.True(game.host.Tap("KingTaskWindow/RankBtn") && game.host.Tap("KingTaskRankWindow/CloseBtn") && game.host.Tap("KingTaskWindow/RankBtn"));
            Assert.True(game.WaitForText("KingTaskRankWindow/MyPoint", "My points: 30"), game.host.Screen());
            Assert.True(game.WaitForText("KingTaskRankWindow/RankScroll/Wrap/RankItem(Clone)/Point", "x30"), game.host.Screen());
            Assert.Equal("50~", game.Label("KingTaskRankWindow/Rewards/Grid/2/RankValue"));
            game.host.Frames(30);
            Assert.Null(game.host.Find("KingTaskRankWindow/Rewards/Grid/0[1]"));
            Assert.Empty(game.host.Exceptions);
        }
    }
}
