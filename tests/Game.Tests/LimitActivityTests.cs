using System.Linq;
using Xunit;

public class LimitActivityTests
{
    private const string Goal = "OPActivityWindow1/ScrollView/Grid/ActivityItem";
    private const string Exchange = "FestivalActivityWindow/ScrollView/Grid/FestivalItem";

    /// <summary>Taps the town's activity icon that shows sprite.</summary>
    private static void TapIcon(Game game, string sprite)
    {
        for (int f = 0; f < 300; f++)
        {
            for (int i = 0; i < 20; i++)
            {
                UnityEngine.GameObject icon = game.host.Find("MainTownWindow/Activitys/btn_" + i + "/SpritePanel/Sprite");
                if (icon != null && icon.GetComponent<UISprite>().spriteName == sprite)
                {
                    Assert.True(game.host.Tap("MainTownWindow/Activitys/btn_" + i));
                    return;
                }
            }
            game.host.Frames(1);
        }
        Assert.Fail(game.host.Screen());
    }

    /// <summary>The level race shows its goals against the role's level; a goal not reached is refused, the first
    /// pays experience (the next level) and lanterns, the second its gold; the festival trades the lanterns once per
    /// exchange, a second exchange sent before the reply being refused.</summary>
    [Fact]
    public void Activity_goals_are_paid_once_when_reached_and_the_festival_trades_their_lanterns()
    {
        using (var game = new Game())
        {
            Assert.True(game.EnterTown("festive"));
            GameServer.Role role = game.World.Find("festive");
            // The OP window lists the OP activities whose details came in after the activity list: it opens once they did.
            for (int i = 0; i < 300 && Singleton<GameData>.Instance.opActivityData.GetServerOpActivity(LanveTo.ActivityType.OPActivtity) == null; i++)
                game.host.Frames(1);
            // Opening the activities asks for their list again, which drops every activity's details until they come
            // again: a tap on the level race's row once the list and the details that follow it came finds its tab.
            for (int i = 0; i < 10; i++)
            {
                ActivityData listed = Singleton<ActivityLogic>.Instance.activityDataList[0];
                Assert.True(game.host.Tap("MainTownWindow/Buttons/Activity"));
                for (int f = 0; f < 300 && (Singleton<ActivityLogic>.Instance.activityDataList[0] == listed
                    || Singleton<GameData>.Instance.opActivityData.GetServerOpActivity(LanveTo.ActivityType.OPActivtity) == null); f++)
                    game.host.Frames(1);
                Assert.True(game.host.Tap("ActivityWindow/Bottom/ScrollView/Grid/ActivityBottomItem(Clone)/Bg"));
                Assert.True(game.host.WaitFor("OPActivityWindow1/ScrollView1/Grid/Tab0", 30), game.host.Screen());
                Assert.True(game.host.Tap("OPActivityWindow1/CloseBtn") && game.host.Tap("ActivityWindow/CloseBtn"));
            }
            TapIcon(game, "Icon_ConsumerTimes");
            Assert.True(game.WaitForText(Goal + "2/ProgressLab", "1/5"), game.host.Screen());
            Assert.Equal("Level race", game.Label("OPActivityWindow1/Tips/NameLab"));
            Assert.Equal("1/1", game.Label(Goal + "0/ProgressLab"));
            Assert.Equal("x3", game.Label(Goal + "0/Reward/RewardItem1/NumValue"));

            Assert.True(game.host.Tap(Goal + "1/RewardBtn"));
            Assert.True(game.host.Tap(Goal + "0/RewardBtn"));
            Assert.True(game.WaitForText(Goal + "1/ProgressLab", "2/2"), game.host.Screen());
            Assert.Contains(TipsManager.Instance.shown, t => t.msg.Contains("This goal is not reached yet"));
            Assert.Equal("Claimed", game.Label(Goal + "0/RewardState"));
            Assert.True(game.host.Tap(Goal + "1/RewardBtn"));
            Assert.True(game.host.WaitFor(Goal + "1/RewardState"), game.host.Screen());
            Assert.Equal(2, role.lv);
            Assert.Equal(500, role.gold);
            Assert.True(game.host.Tap("OPActivityWindow1/CloseBtn"));

            TapIcon(game, "Icon_Festival");
            Assert.True(game.WaitForText("FestivalActivityWindow/Reward/RewardItem0/NumValue", "x5"), game.host.Screen());
            Assert.Equal("x3", game.Label(Exchange + "0/Item1/NumValue"));
            Assert.Equal("x5", game.Label(Exchange + "1/Item1/NumValue"));
            // Two taps before the reply: the second exchange reaches the server after the first was made.
            UnityEngine.GameObject trade = game.host.Find(Exchange + "0/ExchangeBtn");
            Assert.True(UICamera.Tap(trade) && UICamera.Tap(trade));
            Assert.True(game.WaitForText("FestivalActivityWindow/Reward/RewardItem0/NumValue", "x2"), game.host.Screen());
            for (int i = 0; i < 300 && !TipsManager.Instance.shown.Any(t => t.msg.Contains("already claimed")); i++)
                game.host.Frames(1);
            Assert.Contains(TipsManager.Instance.shown, t => t.msg.Contains("This reward was already claimed"));
            Assert.True(game.host.Tap(Exchange + "1/ExchangeBtn"));
            Assert.Contains(TipsManager.Instance.shown, t => t.msg.Contains("Not enough festival items"));
            Assert.Equal(30, role.diamond);
            Assert.Equal(2, role.items.Where(i => i.itemId == 27000).Sum(i => i.stack));
            Assert.Empty(game.host.Exceptions);
        }
    }
}
