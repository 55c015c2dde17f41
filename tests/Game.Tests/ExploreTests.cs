/*
 * Sends one mercenary on an explore task through the trials hub and collects it, checking the
 * client windows against the server role's explore list, gold and items. A mercenary is added on
 * the server and the session is restarted so the client knows it. Rather than waiting two hours,
 * the test pulls the task's deadline into the past on the server. Reopening the explore window
 * then fetches the lists again with the task done. The local shows helper polls until a label
 * exists and reads a given text.
 */
using System;
using System.Linq;
using Xunit;

public class ExploreTests
{
    /// <summary>
    /// Path prefixes for a waiting task's row, a running task's row and the task detail window.
    /// </summary>
    private const string Wait = "ExploreWindow/Offset/PanelCenter1/Scroll View/WrapContent/QuestPrefab(Clone)/";
    private const string Run = "ExploreWindow/Offset/PanelCenter2/Scroll View/WrapContent/InQuestPrefab(Clone)/Part1/";
    private const string Quest = "ExploreQuestWindow/Offset/";

    /// <summary>The waiting tasks show; Start with no team is refused; with a chosen Guard the task runs for its 2 hours;
    /// once its time is up, Collect pays the rewards its 90% reaches (500 gold and 2 potions).</summary>
    [Fact]
    public void A_task_goes_out_with_a_chosen_team_and_pays_when_done_and_no_team_is_refused()
    {
        using (var game = new Game())
        {
            // Polls up to 300 frames until the object exists and its label equals text, then
            // checks once more so a late match still counts.
            Func<string, string, bool> shows = (path, text) =>
            {
                for (int i = 0; i < 300 && (game.host.Find(path) == null || game.Label(path) != text); i++)
                    game.host.Frames(1);
                return game.host.Find(path) != null && game.Label(path) == text;
            };
            Assert.True(game.EnterTown("explorer"));
            GameServer.Role role = game.World.Find("explorer");
            role.mercenaries.Add(new LanveTo.INFO_MERCENARY { mercenaryId = 1001, curStar = 1 });
            game.Restart();
            Assert.True(game.LogIn("explorer") && game.host.WaitFor("MainTownWindow/Head/Name"), game.host.Screen());

            // HellLogic keeps only the latest hell info request's callback, so the trials hub is tapped once it is in.
            for (int i = 0; i < 300 && Singleton<GameData>.Instance.hellData.curHellInfo == null; i++)
                game.host.Frames(1);
            Assert.True(game.host.Tap("MainTownWindow/Buildings/PVEEntrance"));
            Assert.True(game.host.WaitFor("PVEEntrance/ExploreButton"), game.host.Screen());
            Assert.True(game.host.Tap("PVEEntrance/ExploreButton"));
            // The list's name label carries a color tag in front of the task name; the detail
            // window's title has none.
            Assert.True(shows(Wait + "Title/NameLabel", "[66ccff]Scout the wolf den"), game.host.Screen());
            Assert.Equal("02:00:00", game.Label(Wait + "Title/TimeLabel"));
            Assert.True(shows("ExploreWindow/Offset/PanelCenter1/MercNumTitle/Label", "Free mercenaries: 1"), game.host.Screen());

            Assert.True(game.host.Tap(Wait + "QuestButton"));
            Assert.True(shows(Quest + "PanelBg/Title/Label", "Scout the wolf den"), game.host.Screen());
            Assert.True(game.host.Tap(Quest + "PanelBottom/StartButton"));
            Assert.Contains(TipsManager.Instance.shown, t => t.msg.Contains("Choose mercenaries first."));
            // Nothing reached the server: the role has no running explore task.
            Assert.Empty(role.exploreDo);

            Assert.True(game.host.Tap(Quest + "PanelCenter/SelectMerc/AddMercGrid/Add1"));
            const string cell = "ExploreMercSelectWindow/Offset/Scroll View/WrapContent/MercGroupPrefab(Clone)/Grid/MercItemPrefab(Clone)";
            Assert.True(game.host.WaitFor(cell), game.host.Screen());
            Assert.True(game.host.Tap(cell));
            Assert.True(game.host.Tap("ExploreMercSelectWindow/Offset/PanelBg/ConfirmButton"));
            Assert.True(shows(Quest + "PanelCenter/ForecastSlider/ForecastValue/Label", "90%"), game.host.Screen());
            Assert.True(game.host.Tap(Quest + "PanelBottom/StartButton"));
            Assert.True(game.host.Tap("ExploreWindow/Offset/PanelTop/TAB/Tab2_Button"));
            Assert.True(shows(Run + "Title/NameLabel", "[66ccff]Scout the wolf den"), game.host.Screen());
            // The tab counts running tasks against the 3 shown in its label.
            Assert.Equal("Exploring 1/3", game.Label("ExploreWindow/Offset/PanelTop/TAB/Tab2_Button/Label"));
            LanveTo.INFO_MER_EXPLORE_ING task = role.exploreDo.Single();
            Assert.Equal(new short[] { 1001 }, task.merIdList);
            // Two hours is 7200 seconds; the range allows up to 10 seconds to pass after the
            // start.
            Assert.InRange(task.deadline - GameServer.World.Now(), 7190, 7200);
            Assert.True(game.host.Find(Run + "SkipButton").activeInHierarchy);

            // Moves the deadline one second into the past so the task counts as finished.
            task.deadline = GameServer.World.Now() - 1;
            // Back reopens the trials hub; the explore window opened again asks for the lists.
            Assert.True(game.host.Tap("ExploreWindow/Offset/BackButton"));
            Assert.True(game.host.WaitFor("PVEEntrance/ExploreButton"), game.host.Screen());
            Assert.True(game.host.Tap("PVEEntrance/ExploreButton"));
            Assert.True(game.host.Tap("ExploreWindow/Offset/PanelTop/TAB/Tab2_Button"));
            // Waits up to 300 frames for the collect button to exist and be active in the
            // hierarchy.
            for (int i = 0; i < 300 && (game.host.Find(Run + "CollectButton") == null || !game.host.Find(Run + "CollectButton").activeInHierarchy); i++)
                game.host.Frames(1);
            Assert.True(game.host.Tap(Run + "CollectButton"), game.host.Screen());
            Assert.True(shows("ExploreWindow/Offset/PanelTop/TAB/Tab2_Button/Label", "Exploring 0/3"), game.host.Screen());
            Assert.Empty(role.exploreDo);
            Assert.Equal(500L, role.gold);
            Assert.Equal(2, role.items.Single(i => i.itemId == 10301).stack);
            // Gold matches on the server role and in the client's player data.
            Assert.Equal(500L, Singleton<GameData>.Instance.playerData.iGold);
            Assert.Empty(game.host.Exceptions);
        }
    }
}
