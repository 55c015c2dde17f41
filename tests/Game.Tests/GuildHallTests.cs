using System;
using System.Linq;
using Xunit;

/// <summary>Inside a guild: its buildings and skills, its stage, its records.</summary>
public class GuildHallTests
{
    const string Main = "GuildMainWindow/", Rows = "GuildFuncInfoWindow/Scroll/Grid/FuncItem", Up = "GuildFuncUpGradeWindow/";

    static void WaitLabel(Game game, string path, string text)
    {
        Assert.True(game.WaitForText(path, text), game.host.Screen());
    }

    static void WaitTip(Game game, string tip)
    {
        for (int i = 0; i < 300 && !TipsManager.Instance.shown.Any(t => t.msg.Contains(tip)); i++)
            game.host.Frames(1);
        Assert.True(TipsManager.Instance.shown.Any(t => t.msg.Contains(tip)), game.host.Screen());
    }

    /// <summary>A new role founds the guild name for the diamonds that the world gives it, and signs in: the guild's funds and the role's guild gold are 100.</summary>
    static void FoundAndSignIn(Game game, string account, string name)
    {
        Assert.True(game.EnterTown(account), game.host.Screen());
        game.World.Find(account).diamond = 100;
        Assert.True(game.host.Tap("MainTownWindow/Buildings/Association"));
        Assert.True(game.host.WaitFor("GuildApplyWindow/CreateBtn"), game.host.Screen());
        Assert.True(game.host.Tap("GuildApplyWindow/CreateBtn"));
        Assert.True(game.host.Type("GuildApplyWindow/CreatePanel/NameInput", name));
        Assert.True(game.host.Tap("GuildApplyWindow/CreatePanel/CreateConfirmBtn"));
        Assert.True(game.host.WaitFor(Main + "SignInBtn"), game.host.Screen());
        Assert.True(game.host.Tap(Main + "SignInBtn"));
        WaitLabel(game, Main + "Info/Fund", "100");
    }

    /// <summary>After a restart, a new role joins the first guild of the list.</summary>
    static void Join(Game game, string account)
    {
        game.Restart();
        Assert.True(game.EnterTown(account), game.host.Screen());
        Assert.True(game.host.Tap("MainTownWindow/Buildings/Association"));
        Assert.True(game.host.WaitFor("GuildApplyWindow/List/Grid/ApplyGuildItem(Clone)/ApplyBtn"), game.host.Screen());
        Assert.True(game.host.Tap("GuildApplyWindow/List/Grid/ApplyGuildItem(Clone)/ApplyBtn"));
        Assert.True(game.host.WaitFor(Main + "FuncBtn"), game.host.Screen());
    }

    /// <summary>The master upgrades the mage tower (500 funds): refused with the 100 that signing in gave, done once the
    /// guild has 600. A skill costs the member's own guild gold: 50 of the master's 100. A plain member, with no guild
    /// gold yet, is refused a skill and may not upgrade the apartment.</summary>
    [Fact]
    public void Buildings_are_upgraded_from_the_funds_by_the_master_and_skills_learned_for_guild_gold()
    {
        using (var game = new Game())
        {
            FoundAndSignIn(game, "funcMaster", "Builders");
            GameServer.Guild guild = game.World.guilds.Single();
            Assert.True(game.host.Tap(Main + "FuncBtn"));
            WaitLabel(game, Rows + "[3]/Name", "Mage Tower");
            Assert.Equal("Diligence", game.Label(Rows + "/Name"));
            Assert.Equal("Lv.1", game.Label(Rows + "[3]/Lv"));

            Assert.True(game.host.Tap(Rows + "[3]/UpBtn"));
            Assert.True(game.host.WaitFor(Up + "UpGradeBtn"), game.host.Screen());
            Assert.Equal("500", game.Label(Up + "CostValueLab"));
            Assert.Equal("100", game.Label(Up + "HaveValueLab"));
            Assert.True(game.host.Tap(Up + "UpGradeBtn"));
            WaitTip(game, "Not enough guild funds");
            guild.fund = 600;
            Assert.True(game.host.Tap(Up + "UpGradeBtn"));
            WaitLabel(game, Up + "GuildFuncItem/Lv", "Lv.2");
            Assert.Equal("100", game.Label(Up + "HaveValueLab"));
            Assert.Equal("Guild skills up to level 3", game.Label(Up + "GuildFuncItemNext/Detail"));
            WaitLabel(game, Rows + "[3]/Lv", "Lv.2");
            Assert.Equal(100, guild.fund);

            Assert.True(game.host.Tap(Up + "CloseBtn"));
            Assert.True(game.host.Tap(Rows + "/UpBtn"));
            WaitLabel(game, Up + "CostValueLab", "50");
            Assert.True(game.host.Tap(Up + "UpGradeBtn"));
            WaitLabel(game, Up + "GuildFuncItem/Lv", "Lv.1");
            Assert.Equal("50", game.Label(Up + "HaveValueLab"));
            Assert.Equal("Idle battle experience +2%", game.Label(Up + "GuildFuncItem/Detail"));
            Assert.Equal(50, Singleton<GameData>.Instance.playerData.iGuideGold);

            Join(game, "funcMember");
            Assert.True(game.host.Tap(Main + "FuncBtn"));
            WaitLabel(game, Rows + "[3]/Lv", "Lv.2");
            Assert.True(game.host.Tap(Rows + "/UpBtn"));
            Assert.True(game.host.WaitFor(Up + "UpGradeBtn"), game.host.Screen());
            Assert.Equal("Lv.0", game.Label(Up + "GuildFuncItem/Lv"));
            Assert.True(game.host.Tap(Up + "UpGradeBtn"));
            WaitTip(game, "Not enough guild gold");
            Assert.True(game.host.Tap(Up + "CloseBtn"));
            Assert.True(game.host.Tap(Rows + "[2]/UpBtn"));
            WaitLabel(game, Up + "CostValueLab", "1000");
            guild.fund = 1000;
            Assert.True(game.host.Tap(Up + "UpGradeBtn"));
            WaitTip(game, "Only the guild master and officers can do that");
            Assert.Equal(1001, guild.buildings[0]);
            Assert.Empty(game.host.Exceptions);
        }
    }

    /// <summary>Stage 1's two monsters have 150 hp each; a new role deals its battle score (170) a challenge: the first
    /// fells one for 10 guild gold, the second passes the stage for three times that and opens stage 2. The role's two
    /// challenges are used up then; one more costs 20 diamonds, refused without them.</summary>
    [Fact]
    public void Guild_stage_challenges_fell_the_monsters_and_pass_the_stage_for_the_guild()
    {
        using (var game = new Game())
        {
            const string Stage = "GuildStageMainWindow/Stage/", Won = "EliteSuccess/Panel/";
            FoundAndSignIn(game, "stageMaster", "Raiders");
            string name = game.World.Find("stageMaster").name;
            Assert.True(game.host.Tap(Main + "CloseBtn"));
            Assert.True(game.host.Tap("MainWindow/Common/MainTownBtn"));
            Assert.True(game.host.WaitFor("MainTownWindow/Buildings/PVEEntrance"), game.host.Screen());
            Assert.True(game.host.Tap("MainTownWindow/Buildings/PVEEntrance"));
            Assert.True(game.host.WaitFor("PVEEntrance/EnterStageBtn"), game.host.Screen());
            Assert.True(game.host.Tap("PVEEntrance/EnterStageBtn"));
            WaitLabel(game, Stage + "FreeTimes", "2");
            Assert.Equal("Stage 1", game.Label(Stage + "Name"));
            Assert.Equal("2/2", game.Label(Stage + "Monsters"));
            Assert.Equal("", game.Label(Stage + "First"));

            Assert.True(game.host.Tap(Stage + "ChallengeBtn"));
            WaitLabel(game, Won + "Center/GuildStage/NumLabel", "10");
            Assert.True(game.host.Tap(Won + "CloseBtn"));
            WaitLabel(game, Stage + "Monsters", "1/2");
            Assert.Equal("1", game.Label(Stage + "FreeTimes"));
            Assert.True(game.host.Tap(Stage + "ChallengeBtn"));
            WaitLabel(game, Won + "Center/GuildStage/NumLabel", "30");
            Assert.True(game.host.Tap(Won + "CloseBtn"));
            WaitLabel(game, Stage + "First", name);
            Assert.Equal("0/2", game.Label(Stage + "Monsters"));
            Assert.Equal(140, Singleton<GameData>.Instance.playerData.iGuideGold);
            Assert.Equal(400L, game.World.Find("stageMaster").gold);

            Assert.True(game.host.Tap(Stage + "StageListBtn"));
            WaitLabel(game, "GuildStageMainWindow/List/Scroll/Grid/StageItem(Clone)[1]/Name", "Stage 2");
            Assert.True(game.host.Tap("GuildStageMainWindow/List/Scroll/Grid/StageItem(Clone)[1]"));
            WaitLabel(game, Stage + "Name", "Stage 2");
            WaitLabel(game, Stage + "Monsters", "1/1");
            Assert.True(game.host.Tap(Stage + "ChallengeBtn"));
            WaitTip(game, "No guild stage challenges left today");
            Assert.True(game.host.Tap(Stage + "BuyBtn"));
            WaitLabel(game, "ConfirmBox/Content", "You need more diamonds. Recharge now?");
            Assert.True(game.host.Tap("ConfirmBox/Type_OK_Cancel/Cancel"));
            game.World.Find("stageMaster").diamond = 20;
            Assert.True(game.host.Tap(Stage + "BuyBtn"));
            WaitLabel(game, Stage + "FreeTimes", "1");
            Assert.Equal(0, Singleton<GameData>.Instance.playerData.iDiamond);
            Assert.True(game.host.Tap(Stage + "RankBtn"));
            WaitLabel(game, "GuildRecordWindow/Best", "Best guild stage: 1, passed by " + name);
            Assert.Empty(game.host.Exceptions);
        }
    }

    /// <summary>The guild's records show its events as they happened: the master's sign-in, then a member's joining,
    /// sign-in and, once the records were opened, donation of 1000 gold; the guild has passed no stage yet.</summary>
    [Fact]
    public void Guild_records_show_the_members_events()
    {
        using (var game = new Game())
        {
            FoundAndSignIn(game, "recMaster", "Chroniclers");
            Join(game, "recMember");
            string member = game.World.Find("recMember").name;
            Assert.True(game.host.Tap(Main + "SignInBtn"));
            WaitLabel(game, Main + "Info/Fund", "200");
            // The member's sign-in as late as the second of the donation below: the records opened in between still get it.
            game.World.guilds.Single().records.Last().timestamp += 2;
            Func<int, string[]> records = count =>
            {
                Assert.True(game.host.Tap(Main + "RecordBtn"));
                WaitLabel(game, "GuildRecordWindow/Best", "The guild has passed no stage yet");
                string[] shown = null;
                for (int i = 0; i < 300 && (shown == null || shown.Length < count); i++)
                {
                    game.host.Frames(1);
                    shown = game.host.Find("GuildRecordWindow/Scroll/Wrap").GetComponentsInChildren<GuildRecordItem>()
                        .Select(r => r.infoLabel.text).ToArray();
                }
                return shown;
            };
            Assert.Equal(3, records(3).Length);
            Assert.True(game.host.Tap("GuildRecordWindow/CloseBtn"));
            game.World.Find("recMember").gold = 1000;
            Assert.True(game.host.Tap(Main + "DonateBtn"));
            Assert.True(game.host.WaitFor("GuildDonateWindow/Items/Item1/DonateBtn"), game.host.Screen());
            Assert.True(game.host.Tap("GuildDonateWindow/Items/Item1/DonateBtn"));
            WaitLabel(game, Main + "Info/Fund", "300");
            string[] rows = records(4);
            Assert.Equal(4, rows.Length);
            Assert.Equal(2, rows.Count(r => r.EndsWith("signed in.")));
            Assert.Single(rows, r => r.Contains(member) && r.EndsWith("joined Chroniclers."));
            Assert.Single(rows, r => r.Contains(member) && r.EndsWith("donated 1000 gold."));
            Assert.Empty(game.host.Exceptions);
        }
    }
}
