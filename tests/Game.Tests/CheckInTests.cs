/*
 * Opens daily check-in from the activity window and claims the daily reward, which pays 100 gold.
 * It then claims the monthly reward, which pays 50 more and closes the window. On reopening, the
 * month counter reads 1 and a second monthly claim is refused with a tip. Gold stays at 150 and
 * the server's monthCheckIn stays at 1. The local shows function does the waiting, because each
 * label changes only after a server reply.
 */
using System;
using Xunit;

public class CheckInTests
{
    [Fact]
    public void Checking_in_from_the_activities_pays_the_day_and_the_month_then_a_second_check_in_is_refused()
    {
        using (var game = new Game())
        {
            Func<string, string, bool> shows = (path, text) =>
            {
                // The Find check comes first, so Label is never read from an object that is not
                // yet built; the loop stops after 300 frames.
                for (int i = 0; i < 300 && (game.host.Find(path) == null || game.Label(path) != text); i++)
                    game.host.Frames(1);
                return game.host.Find(path) != null && game.Label(path) == text;
            };
            // The check-in entry is the fifth cloned bottom item (index 4), and the third one
            // (index 2) is Turnplate.
            const string signIn = "ActivityWindow/Bottom/ScrollView/Grid/ActivityBottomItem(Clone)[4]";
            Assert.True(game.EnterTown("checkinner"), game.host.Screen());
            Assert.True(game.host.Tap("MainTownWindow/Buttons/Activity"));
            Assert.True(shows(signIn + "/Instruction", "Daily check-in"), game.host.Screen());
            Assert.Equal("Turnplate", game.Label("ActivityWindow/Bottom/ScrollView/Grid/ActivityBottomItem(Clone)[2]/Instruction"));

            Assert.True(game.host.Tap(signIn + "/Bg"));
            Assert.True(shows("CheckInWindow/Top/InfoName", "Checked in 0 day(s)"), game.host.Screen());
            Assert.Equal("x100", game.Label("CheckInWindow/Top/IconBg1/Label"));
            // The Get mark on the daily icon is absent before the claim and present after it,
            // which shows the claim was recorded.
            Assert.Null(game.host.Find("CheckInWindow/Top/IconBg1/Get"));
            Assert.True(game.host.Tap("CheckInWindow/Top/GetBtn"));
            Assert.True(shows("CheckInWindow/Top/InfoName", "Checked in 1 day(s)"), game.host.Screen());
            Assert.NotNull(game.host.Find("CheckInWindow/Top/IconBg1/Get"));
            Assert.True(shows("MainTownWindow/Money/GoldBg/Num", "100"), game.host.Screen());

            Assert.True(shows("CheckInWindow/Bottom/InfoName", "Checked in 0 day(s) this month"), game.host.Screen());
            Assert.Equal("x50", game.Label("CheckInWindow/Bottom/ScrollView/Grid/CheckInBottomItem(Clone)/Num"));
            // The monthly confirm adds the x50 shown on the month's item, raising gold from 100 to
            // 150.
            Assert.True(game.host.Tap("CheckInWindow/Bottom/Confirm"));
            Assert.True(shows("MainTownWindow/Money/GoldBg/Num", "150"), game.host.Screen());
            // The monthly claim closes the check-in window; this waits up to 100 frames for it to
            // go.
            for (int i = 0; i < 100 && game.host.Find("CheckInWindow") != null; i++)
                game.host.Frames(1);
            Assert.Null(game.host.Find("CheckInWindow"));

            Assert.True(game.host.Tap("MainTownWindow/Buttons/Activity"));
            Assert.True(game.host.WaitFor(signIn + "/Bg"), game.host.Screen());
            Assert.True(game.host.Tap(signIn + "/Bg"));
            Assert.True(shows("CheckInWindow/Bottom/InfoName", "Checked in 1 day(s) this month"), game.host.Screen());
            Assert.NotNull(game.host.Find("CheckInWindow/Bottom/ScrollView/Grid/CheckInBottomItem(Clone)/Get"));
            Assert.True(game.host.Tap("CheckInWindow/Bottom/Confirm"));
            Assert.Contains(TipsManager.Instance.shown, t => t.msg.Contains("You have already claimed today's monthly check-in."));
            // Thirty frames let any late reply land before checking that the refused claim left
            // gold at 150.
            game.host.Frames(30);
            Assert.Equal("150", game.Label("MainTownWindow/Money/GoldBg/Num"));
            Assert.Equal(1, game.World.Find("checkinner").monthCheckIn);
            Assert.Empty(game.host.Exceptions);
        }
    }
}
