/*
 * Runs the elite stages of the battle screen for one role whose server state is edited first: two
 * maps open, two challenges for the day, and minimum and maximum attack set to 5 so that the
 * second fight is lost. The test walks a fixed chain of windows: story dialog, success panel,
 * skip, fail panel, buff view and buy confirm. After each step it compares the client's labels
 * with the server role's fields. A restart and new login then check that the client's map data is
 * rebuilt from what the server stored.
 */
using Xunit;

public class EliteTests
{
    /// <summary>The map tab's elite list: the first elite stage plays its story once, then is won (its gold and crystals paid,
    /// the next stage opened); the next one (the Ogre King) is lost by a weak hero, its fighter shown without buffs as the fight starts; with the day's challenges gone a bought one is refused
    /// without diamonds; the story seen comes back on entering again.</summary>
    [Fact]
    public void An_elite_stage_is_won_after_its_story_the_next_is_lost_and_a_bought_challenge_needs_diamonds()
    {
        using (var game = new Game())
        {
            Assert.True(game.EnterTown("elite"), game.host.Screen());
            GameServer.Role role = game.World.Find("elite");
            // These are set on the server role after entering town, so the battle window's
            // requests already see them.
            role.maxMapId = 2;
            role.eliteTimes = 2;
            role.attrs.FindAll(a => a.attrId == (byte)AttrEnum.ATTR_ATT_MIN || a.attrId == (byte)AttrEnum.ATTR_ATT_MAX).ForEach(a => a.attrVal = 5);
            Assert.True(game.host.Tap("MainWindow/Common/BattleBtn"));
            Assert.True(game.host.Tap("BattleWindow/Tabs/MapTab"));
            Assert.True(game.host.Tap("BattleWindow/MapPanel/EliteToggle"));
            Assert.True(game.WaitForText("BattleWindow/MapPanel/Maps/Map/Name", "Wolf Den"), game.host.Screen());

            Assert.True(game.host.Tap("BattleWindow/MapPanel/Maps/Map"));
            Assert.True(game.host.WaitFor("BattleWindow/Dialog/DialogItem_Type2/Text"), game.host.Screen());
            // Taps the dialog mask at most 20 times, five frames apart, until the story window is
            // gone.
            for (int i = 0; i < 20 && game.host.Find("BattleWindow/Dialog") != null; i++)
            {
                Assert.True(game.host.Tap("BattleWindow/Dialog/Mask"));
                game.host.Frames(5);
            }
            Assert.True(game.host.WaitFor("EliteSuccess/Panel/Center/Items/Item(Clone)/Count", 300), game.host.Screen());
            Assert.Equal("100", game.Label("EliteSuccess/Panel/Center/Coin_Exp/Num"));
            Assert.Equal("x5", game.Label("EliteSuccess/Panel/Center/Items/Item(Clone)/Count"));
            Assert.Equal("E1-1", game.Label("EliteSuccess/Panel/Center/Name/Label"));
            Assert.True(game.host.Tap("EliteSuccess/Panel/CloseBtn"));
            Assert.True(game.host.WaitFor("BattleWindow/Controls/SkipBtn") && game.host.Tap("BattleWindow/Controls/SkipBtn"));
            // The win opened stage 1902, put the five items shown as x5 into the bag, and recorded
            // story 1901 as seen.
            Assert.Equal(1902, role.eliteMapId);
            Assert.Equal(5, role.items.Find(i => i.itemId == 10001).stack);
            Assert.Equal(new short[] { 1901 }, role.dramas);

            Assert.True(game.host.WaitFor("BattleWindow/MapPanel/Maps/Map[1]") && game.host.Tap("BattleWindow/MapPanel/Maps/Map[1]"));
            Assert.True(game.host.WaitFor("EliteFail/CloseBtn", 300), game.host.Screen());
            Assert.Equal("E1-2", game.Label("EliteFail/Center/MapRank/Label"));
            Assert.True(game.host.Tap("EliteFail/CloseBtn"));
            Assert.True(game.host.Tap("BattleWindow/RightTeam"));
            Assert.True(game.host.WaitFor("ActorBuffInfo/NoneBuff"), game.host.Screen());
            Assert.Equal("Avatar_Ogre", game.host.Find("ActorBuffInfo/Roles/Role1/Avatar").GetComponent<UISprite>().spriteName);
            Assert.True(game.host.Tap("ActorBuffInfo/CloseBtn"));
            Assert.True(game.host.WaitFor("BattleWindow/Controls/SkipBtn") && game.host.Tap("BattleWindow/Controls/SkipBtn"));
            // The lost fight still used a challenge, so none are left, and eliteSweep holds 1901.
            Assert.Equal(1901, role.eliteSweep);
            Assert.Equal(0, role.eliteTimes);

            Assert.True(game.host.WaitFor("BattleWindow/MapPanel/Maps/Map") && game.host.Tap("BattleWindow/MapPanel/Maps/Map"));
            Assert.True(game.host.WaitFor("ConfirmBox/Type_OK_Cancel/Confirm"), game.host.Screen());
            // With no challenges left, tapping the map offers a bought challenge priced x50.
            Assert.Equal("x50", game.Label("ConfirmBox/Icon/IconTips"));
            Assert.True(game.host.Tap("ConfirmBox/Type_OK_Cancel/Confirm"));
            Assert.True(game.WaitForText("ConfirmBox/Content", "You need more diamonds. Recharge now?"), game.host.Screen());
            Assert.Contains(TipsManager.Instance.shown, t => t.msg.Contains("Not enough diamonds."));
            // The refusal leaves eliteBuys at 0 and starts no fight.
            Assert.Equal(0, role.eliteBuys);
            Assert.Null(game.host.Find("EliteSuccess"));
            Assert.Empty(game.host.Exceptions);

            game.Restart();
            Assert.True(game.LogIn("elite") && game.host.WaitFor("MainTownWindow/Head/Name", 600), game.host.Screen());
            // After the restart the client's map data holds the seen story and the latest elite
            // map, both sent by the server at login.
            Assert.Equal(new short[] { 1901 }, Singleton<GameData>.Instance.mapdata.DialogInfo);
            Assert.Equal(1902, Singleton<GameData>.Instance.mapdata.LatestEliteMapID);
            Assert.Empty(game.host.Exceptions);
        }
    }
}
