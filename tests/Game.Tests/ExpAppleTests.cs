using System.Linq;
using Xunit;

public class ExpAppleTests
{
    /// <summary>A role far below the world's level gets the EXP apple icon; without diamonds the gold apple is refused,
    /// the small-recharge apple stays unpaid; the ranking lists the level 30 elder; the gold apple bought with the newbie
    /// task's diamonds gives a level's experience and works for a while, so a second buy is refused; the icon stays while the role
    /// is still behind, and the apple at work shows after logging in again.</summary>
    [Fact]
    public void The_gold_apple_costs_its_price_and_gives_a_level_once_while_it_works()
    {
        using (var game = new Game())
        {
            game.World.Create("elder", "Elder", 1, 0).lv = 30;
            Assert.True(game.EnterTown("appler"));
            GameServer.Role role = game.World.Find("appler");
            int icon = Icon(game, "EXP apple");
            Assert.True(game.host.Tap("MainTownWindow/Activitys/btn_" + icon), game.host.Screen());
            Assert.True(game.WaitForText("EXPAppleWindow/Gap", "Level gap: 15"), game.host.Screen());
            Assert.Equal("World level: 16", game.Label("EXPAppleWindow/WorldLv"));
            Assert.Equal("20", game.Label("EXPAppleWindow/GoldBtn/Price"));
            Assert.True(game.host.Tap("EXPAppleWindow/GoldBtn"));
            Assert.True(game.WaitForText("ConfirmBox/Content", "You need more diamonds. Recharge now?"), game.host.Screen());
            Assert.True(game.host.Tap("ConfirmBox/Type_OK_Cancel/Cancel"));
            Assert.True(game.host.Tap("EXPAppleWindow/SilverBtn"));
            Assert.True(game.host.Tap("EXPAppleWindow/CloseBtn"));

            // The newbie task's award pays the apple's 20 diamonds.
            Assert.True(game.host.Tap("MainTownWindow/Money/GoldBg"));
            Assert.True(game.WaitForText("BuyGoldWindow/Tips", "Free buys left today: 2"), game.host.Screen());
            Assert.True(game.host.Tap("BuyGoldWindow/Buy"));
            Assert.True(game.host.WaitFor("NewGuideTaskWindow/NewGuideTaskBtn/Choosed"), game.host.Screen());
            Assert.True(game.host.Tap("BuyGoldWindow/Close"));
            Assert.True(game.host.Tap("NewGuideTaskWindow/NewGuideTaskBtn"));
            Assert.True(game.host.WaitFor("GuideTaskWindow/ScrollView/Grid/0/GetRewardBtn"), game.host.Screen());
            Assert.True(game.host.Tap("GuideTaskWindow/ScrollView/Grid/0/GetRewardBtn"));
            Assert.True(game.WaitForText("MainTownWindow/Money/DiamondBg/Num", "20"), game.host.Screen());
            Assert.True(game.host.Tap("GuideTaskWindow/CloseBtn"));
            Assert.Equal(1, role.lv);
            Assert.Equal(0, role.appleExpire);

            // The elder's level 30 in the apple's level ranking: its experience to that level.
            Assert.True(game.host.Tap("MainTownWindow/Activitys/btn_" + icon));
            Assert.True(game.WaitForText("EXPAppleWindow/MyLv", "My level: 1"), game.host.Screen());
            Assert.True(game.host.Tap("EXPAppleWindow/RankBtn"));
            Assert.True(game.WaitForText("RankingListPanel/Scroll/Grid/Template(Clone)[0]/Lv", "Lv.30"), game.host.Screen());
            Assert.Equal("Elder", game.Label("RankingListPanel/Scroll/Grid/Template(Clone)[0]/Name"));
            Assert.Equal("249.5K", game.Label("RankingListPanel/Scroll/Grid/Template(Clone)[0]/Value"));
            Assert.True(game.host.Tap("RankingListPanel/CloseBtn"));
            // Nine levels' experience (set through the world) and the apple's 100 pass level 10; a third role (level 24) keeps the world level 11 above.
            role.expr = 11400;
            game.World.Create("young", "Young", 1, 0).lv = 24;
            // Two taps before the reply: the second buy reaches the server while the first apple works.
            UnityEngine.GameObject gold = game.host.Find("EXPAppleWindow/GoldBtn");
            Assert.True(UICamera.Tap(gold) && UICamera.Tap(gold));
            Assert.True(game.host.WaitFor("EXPAppleWindow/GoldBtn/Effect"), game.host.Screen());
            Assert.True(game.WaitForText("EXPAppleWindow/MyLv", "My level: 11"), game.host.Screen());
            Assert.True(game.WaitForText("EXPAppleWindow/Gap", "Level gap: 11"), game.host.Screen());
            // The new level opens the level shop, whose icon comes before the apple's, which stays.
            Assert.True(Icon(game, "Level shop") >= 0 && Icon(game, "EXP apple") >= 0, game.host.Screen());
            for (int i = 0; i < 300 && !TipsManager.Instance.shown.Any(t => t.msg.Contains("still at work")); i++)
                game.host.Frames(1);
            Assert.Contains(TipsManager.Instance.shown, t => t.msg.Contains("An EXP apple is still at work"));
            Assert.Equal(0, role.diamond);
            Assert.Equal(11, role.lv);
            // Logged in again, the apple at work shows on the battle screen and in its window, which refuses a buy.
            game.Restart();
            Assert.True(game.LogIn("appler") && game.host.WaitFor("MainTownWindow/Head/Name"), game.host.Screen());
            Assert.True(game.host.Tap("MainWindow/Common/BattleBtn") && game.host.WaitFor("BattleWindow/Buffs/AppleMark"), game.host.Screen());
            Assert.True(game.host.Tap("MainWindow/Common/MainTownBtn") && game.host.Tap("MainTownWindow/Activitys/btn_" + Icon(game, "EXP apple")));
            Assert.True(game.host.WaitFor("EXPAppleWindow/GoldBtn/Effect") && game.host.Tap("EXPAppleWindow/GoldBtn"), game.host.Screen());
            Assert.Contains("still at work", TipsManager.Instance.shown.Last().msg);
            Assert.Empty(game.host.Exceptions);
        }
    }

    /// <summary>The index of the town's activity icon labelled label, once it shows; -1 if it does not.</summary>
    static int Icon(Game game, string label)
    {
        int icon = -1;
        for (int f = 0; f < 300 && icon < 0; f++, game.host.Frames(1))
            icon = Enumerable.Range(0, 20).FirstOrDefault(i => game.host.Find("MainTownWindow/Activitys/btn_" + i + "/Label") != null
                && game.Label("MainTownWindow/Activitys/btn_" + i + "/Label") == label, -1);
        return icon;
    }
}
