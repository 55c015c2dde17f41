using System.Linq;
using Xunit;

public class BattleTests
{
    /// <summary>The boss button shows once the map's stay is over; the server plays the fight against the map's
    /// monsters round by round and a win pays the map's gold and experience, skill EXP (its experience times
    /// BossSkillExpr), a medal (medalRate 100) and a piece of the chapter's equipment (a price, base attributes
    /// rolled), which the bag shows and the hero puts on; the skill EXP pays Cleave's next level. Cleave hits for the
    /// 120% that its row shows and leaves the wolf Weakened, which its team's buff window lists; the hero's side shows
    /// the hero's portrait; the next map's boss button is there after its stay ran out on another screen.</summary>
    [Fact]
    public void A_won_map_fight_is_logged_and_pays_the_maps_gold_experience_skill_exp_medals_and_equipment()
    {
        using (var game = new Game())
        {
            Assert.True(game.EnterTown("fighter"));
            GameServer.Role role = game.World.Find("fighter");
            Assert.True(game.host.Tap("MainWindow/Common/BattleBtn"));
            Assert.True(game.host.WaitFor("BattleWindow/Controls/BossBtn", 600), game.host.Screen());
            Assert.Equal("0%", game.Label("BattleWindow/Top/Exp"));
            role.attrs.FindAll(a => a.attrId == (byte)AttrEnum.ATTR_ATT_MIN || a.attrId == (byte)AttrEnum.ATTR_ATT_MAX).ForEach(a => a.attrVal = 20);
            Assert.True(game.host.Tap("BattleWindow/Controls/BossBtn"));
            // During the fight the boss button is gone and a map can't be chosen.
            for (int i = 0; i < 100 && game.host.Find("BattleWindow/Controls/BossBtn") != null; i++)
                game.host.Frames(1);
            Assert.Null(game.host.Find("BattleWindow/Controls/BossBtn"));
            Assert.True(game.host.Tap("BattleWindow/Tabs/MapTab") && game.host.Tap("BattleWindow/MapPanel/Maps/Map[0]"));
            Assert.Contains(TipsManager.Instance.shown, t => t.msg.Contains("You can't change maps during a fight."));
            Assert.True(game.host.Tap("BattleWindow/Tabs/LogTab"));
            for (int i = 0; i < 150 && !game.host.Screen().Contains("is Weakened"); i++)
                game.host.Frames(10);
            Assert.Contains("Forest Wolf[-] with Cleave for 24 damage.", game.host.Screen());
            Assert.True(game.host.Tap("BattleWindow/RightTeam"));
            Assert.True(game.WaitForText("ActorBuffInfo/Grid/BuffItem/Name", "Weakened"), game.host.Screen());
            Assert.Equal("Avatar_Wolf", game.host.Find("ActorBuffInfo/Roles/Role1/Avatar").GetComponent<UISprite>().spriteName);
            Assert.True(game.host.Tap("ActorBuffInfo/CloseBtn"));
            Assert.True(game.host.Tap("BattleWindow/LeftTeam"));
            Assert.True(game.host.WaitFor("ActorBuffInfo/NoneBuff"), game.host.Screen());
            Assert.Equal(PlayerData.GetPlayerIconByCareer(role.career, role.sex), game.host.Find("ActorBuffInfo/Roles/Role1/Avatar").GetComponent<UISprite>().spriteName);
            Assert.True(game.host.Tap("ActorBuffInfo/CloseBtn"));
            for (int i = 0; i < 150 && !game.host.Screen().Contains("You reach Old Road."); i++)
                game.host.Frames(10);
            string screen = game.host.Screen();
            Assert.Contains("Forest Wolf[-] with Cleave for", screen);
            Assert.Contains("Victory! Rewards: Goldx10Experiencex10Skill EXPx100Medalx1", screen);
            Assert.Equal("10%", game.Label("BattleWindow/Top/Exp"));
            Assert.Equal(10L, Singleton<GameData>.Instance.playerData.iGold);
            Assert.Equal(100, Singleton<GameData>.Instance.playerData.SkillExp);
            Assert.Equal(1, Singleton<GameData>.Instance.mercenaryData.getMedalCount());
            LanveTo.INFO_EQUIP piece = role.equips.Single();
            OBRANOR.Config.R2CfgItem cfg = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap[piece.itemId];
            Assert.True(cfg.bodyParts > 0 && (cfg.jobType == 0 || cfg.jobType == role.career), cfg.name);
            Assert.True(cfg.price > 0 && piece.rdmAttrs.Count == 4, cfg.name);
            Assert.True(game.host.Tap("EliteSuccess/Panel/CloseBtn"), game.host.Screen());

            Assert.True(game.host.Tap("MainWindow/Common/PackBtn"));
            Assert.True(game.WaitForText("PackWindow/EquipContain/EquipWidget/BagBg/Num", "1/50"), game.host.Screen());
            Assert.True(game.host.Tap("MainWindow/Common/EquipBtn"));
            Assert.True(game.host.WaitFor("EquipWindow/MiddleWidget/EquipIconContainer/WearBtn"), game.host.Screen());
            Assert.True(game.host.Tap("EquipWindow/MiddleWidget/EquipIconContainer/WearBtn"));
            for (int i = 0; i < 300 && piece.roleId == 0; i++)
                game.host.Frames(1);
            Assert.Equal(role.id, piece.roleId);

            Assert.True(game.host.Tap("MainWindow/Common/SkillBtn"));
            Assert.True(game.host.WaitFor("SkillWindow/UpgradeBtn"), game.host.Screen());
            Assert.True(game.host.Tap("SkillWindow/UpgradeBtn"));
            Assert.True(game.host.Tap("SkillWindow/UpgradePanel/Grid/Template(Clone)/UpgradeBtn"), game.host.Screen());
            Assert.True(game.host.WaitFor("SkillWindow/UpgradePanel/Detail/Normal/UpgradeBtn"), game.host.Screen());
            Assert.True(game.host.Tap("SkillWindow/UpgradePanel/Detail/Normal/UpgradeBtn"));
            Assert.True(game.WaitForText("SkillWindow/UpgradePanel/Grid/Template(Clone)/Lv", "Lv.2"), game.host.Screen());
            Assert.Equal(0, role.skillExp);

            // The next map's stay runs out on the skill screen: back on the battle screen the boss button is there.
            for (int i = 0; i < 600 && !Singleton<GameData>.Instance.mapdata.BossTimer.isDispose(); i++)
                game.host.Frames(1);
            Assert.True(game.host.Tap("MainWindow/Common/BattleBtn"));
            Assert.True(game.host.WaitFor("BattleWindow/Controls/BossBtn", 30), game.host.Screen());
            Assert.Empty(game.host.Exceptions);
        }
    }

    /// <summary>The current team's fighting slots fight beside the hero in the places the client gives them (by seq), with the
    /// max HP of their attributes; the third waits and takes the place of the first to fall (map 3002's three Ogre Kings outlast
    /// the first); the log shows its newest line.</summary>
    [Fact]
    public void The_team_fights_beside_the_hero_and_the_waiting_mercenary_replaces_a_fallen_one()
    {
        using (var game = new Game())
        {
            Assert.True(game.EnterTown("captain"));
            GameServer.Role role = game.World.Find("captain");
            foreach (short id in new short[] { 3001, 1002, 2001 })
            {
                role.mercenaries.Add(new LanveTo.INFO_MERCENARY { mercenaryId = id, curStar = 1 });
                LanveTo.INFO_MERCENARY_SLOT slot = role.slots.Single(x => x.queIdx == 1 && x.career == id / 1000);
                slot.mercenaryId = id;
                slot.seq = (byte)(id == 3001 ? 1 : id == 1002 ? 2 : 3);
                GameServer.Mercenaries.Update(role, slot);
            }
            role.maxMapId = 3001;
            role.curMapId = 3002;
            game.Restart();
            Assert.True(game.LogIn("captain") && game.host.WaitFor("MainTownWindow/Head/Name"), game.host.Screen());
            Assert.True(game.host.Tap("MainWindow/Common/BattleBtn"));
            Assert.True(game.host.WaitFor("BattleWindow/Controls/BossBtn", 600), game.host.Screen());
            Assert.True(game.host.Tap("BattleWindow/Controls/BossBtn"));
            SceneMgr scene = BattleLogic.Instance.SceneMgr;
            for (int i = 0; i < 100 && (scene.BackObjList == null || scene.BackObjList.Count == 0); i++)
                game.host.Frames(1);
            Assert.Equal(2001, scene.BackObjList.Single().objId);
            Assert.Equal("Apprentice", scene.TeamList[2].Name);
            Assert.Equal(110, scene.TeamList[2].MaxHp);
            Assert.Equal("Knight", scene.TeamList[3].Name);
            Assert.Equal(220, scene.TeamList[3].MaxHp);
            for (int i = 0; i < 300 && scene.TeamList[2].Name != "Archer"; i++)
                game.host.Frames(10);
            Assert.Contains(Singleton<GameData>.Instance.chatData.ContentList, m => m.MessageText.Contains("Archer[-] joins the fight."));
            // The log shows its newest line however long the fight.
            Assert.Contains(Singleton<GameData>.Instance.chatData.ContentList.Last().MessageText, game.host.Screen());
            Assert.Empty(game.host.Exceptions);
        }
    }
}
