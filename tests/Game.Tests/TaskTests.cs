/*
 * Opens the task window for a new role and checks the daily tab's first task and its liveness
 * total. Claiming liveness boxes before any is reached must be refused. The test then claims the
 * one finished growth task and follows the server's reply through the task's next step and the
 * town's gold count.
 */
using Xunit;

public class TaskTests
{
    [Fact]
    public void The_task_window_lists_daily_and_growth_tasks_and_a_finished_growth_task_pays_its_gold()
    {
        using (var game = new Game())
        {
            Assert.True(game.EnterTown("tasker"));
            Assert.True(game.host.Tap("MainTownWindow/Buttons/Aufgabe"));
            Assert.True(game.host.WaitFor("TaskWindow/S1/ScrollView/Grid/2/NameLab"), game.host.Screen());
            Assert.Equal("Buy gold in the shop (0/1)", game.Label("TaskWindow/S1/ScrollView/Grid/0/DetailLab"));
            Assert.Equal("0", game.Label("TaskWindow/S1/BottomUI/CurValue"));
            // No liveness box is reached yet: claiming them only shows the refusal tip.
            Assert.True(game.host.Tap("TaskWindow/S1/BottomUI/GetRewardBtn"));
            // The refusal is read from the Tips label right after the tap, without polling.
            Assert.Contains("No liveness box to claim yet", game.Label("Tips"));

            Assert.True(game.host.Tap("TaskWindow/TabWidget/GrowTab"));
            Assert.True(game.host.WaitFor("TaskWindow/S2/ScrollView/Grid/0/GetRewardBtn"), game.host.Screen());
            Assert.Equal("Role level: 1/1", game.Label("TaskWindow/S2/ScrollView/Grid/0/DetailLab"));
            // An unfinished task has no claim button.
            Assert.Equal("Battle score: 234/1000", game.Label("TaskWindow/S2/ScrollView/Grid/1/DetailLab"));
            // Row 1's score is short of its goal, so that row has no claim button.
            Assert.Null(game.host.Find("TaskWindow/S2/ScrollView/Grid/1/GetRewardBtn"));

            Assert.True(game.host.Tap("TaskWindow/S2/ScrollView/Grid/0/GetRewardBtn"));
            // The server's reply moves the task to its next step, not yet reached.
            for (int i = 0; i < 300 && game.host.Find("TaskWindow/S2/ScrollView/Grid/0/GetRewardBtn") != null; i++)
                game.host.Frames(1);
            Assert.Null(game.host.Find("TaskWindow/S2/ScrollView/Grid/0/GetRewardBtn"));
            // The task keeps row 0, but its goal moves from 1 to 5. Level is still 1, so it reads
            // 1/5 with no claim button.
            Assert.Equal("Role level: 1/5", game.Label("TaskWindow/S2/ScrollView/Grid/0/DetailLab"));
            Assert.True(game.host.Tap("MainWindow/Common/MainTownBtn"));
            Assert.True(game.host.WaitFor("MainTownWindow/Money/GoldBg/Num"));
            // A new role starts with 0 gold, as the role creation test shows, so the 500 here is
            // the task's reward.
            Assert.Equal("500", game.Label("MainTownWindow/Money/GoldBg/Num"));
            Assert.Empty(game.host.Exceptions);
        }
    }
}
