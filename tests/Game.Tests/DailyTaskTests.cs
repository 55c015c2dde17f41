/*
 * Drives one test game session through a daily gold buy and the liveness boxes, checking the
 * client's labels and the server's role object side by side. The buy has to finish before the task
 * window opens. The claim has to come before the repeated tap, because the refusal is only
 * meaningful once the box is paid.
 */
using System.Linq;
using Xunit;

public class DailyTaskTests
{
    /// <summary>A gold buy counts for the daily gold task; with the hell tries of the day the liveness reaches two
    /// boxes, which the claim button pays; a tap on a paid box is refused by the server.</summary>
    [Fact]
    public void Daily_tasks_count_what_the_role_did_and_fill_the_liveness_boxes_each_paid_once()
    {
        using (var game = new Game())
        {
            Assert.True(game.EnterTown("lively"));
            Assert.True(game.host.Tap("MainTownWindow/Money/GoldBg"));
            Assert.True(game.WaitForText("BuyGoldWindow/Tips", "Free buys left today: 2"), game.host.Screen());
            Assert.True(game.host.Tap("BuyGoldWindow/Buy"));
            Assert.True(game.WaitForText("MainTownWindow/Money/GoldBg/Num", "1100"), game.host.Screen());
            Assert.True(game.host.Tap("BuyGoldWindow/Close"));
            GameServer.Role role = game.World.Find("lively");
            // Written straight on the server's role object, not through the client, so the task
            // window reads the new count when it is opened after this.
            role.dailyDone[2] = 3;

            Assert.True(game.host.Tap("MainTownWindow/Buttons/Aufgabe"));
            Assert.True(game.WaitForText("TaskWindow/S1/BottomUI/CurValue", "50"), game.host.Screen());
            Assert.Contains(Enumerable.Range(0, 5), i => game.Label("TaskWindow/S1/ScrollView/Grid/" + i + "/DetailLab") == "Buy gold in the shop (1/1)");
            // BoxBtn1 shows its claim effect and BoxBtn2 shows none, so 50 liveness is short of
            // that next box.
            Assert.NotNull(game.host.Find("TaskWindow/S1/BottomUI/Boxs/BoxBtn1/Effect"));
            Assert.Null(game.host.Find("TaskWindow/S1/BottomUI/Boxs/BoxBtn2/Effect"));

            Assert.True(game.host.Tap("TaskWindow/S1/BottomUI/GetRewardBtn"));
            Assert.True(game.host.WaitFor("TaskWindow/S1/BottomUI/Boxs/BoxBtn1/Rewared"), game.host.Screen());
            Assert.True(game.host.WaitFor("TaskWindow/S1/BottomUI/Boxs/BoxBtn0/Rewared"), game.host.Screen());
            // One claim pays both reached boxes: gold goes from 1100 to 1300 and diamonds go to
            // 10.
            Assert.Equal(1300, role.gold);
            Assert.Equal(10, role.diamond);

            Assert.True(game.host.Tap("TaskWindow/S1/BottomUI/Boxs/BoxBtn0"));
            // Polls up to 300 frames for the refusal tip; the gold check after it shows that the
            // box paid nothing twice.
            for (int i = 0; i < 300 && !TipsManager.Instance.shown.Any(t => t.msg.Contains("already claimed")); i++)
                game.host.Frames(1);
            Assert.Contains(TipsManager.Instance.shown, t => t.msg.Contains("This liveness box was already claimed"));
            Assert.Equal(1300, role.gold);
            Assert.Empty(game.host.Exceptions);
        }
    }
}
