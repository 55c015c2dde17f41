/*
 * Drives the game client through a host that taps UI paths and advances frames, against an
 * in-process server world whose role objects the test reads and edits directly. One test takes a
 * skill upgrade from refusal to payment and checks the new level in a map fight's combat text. It
 * then empties one mode's skill order and, after a restart, confirms that another mode's order was
 * kept.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class SkillTests
{
    /// <summary>
    /// Prefix shared by the detail-view paths; suffixes are appended with no separator, so each
    /// starts with the child name.
    /// </summary>
    private const string Detail = "SkillWindow/UpgradePanel/Detail/";

    /// <summary>Cleave's level 1 to 2 costs 100 skill EXP: refused without it, paid once the role has 150; the map fight casts it at
    /// level 2 (140%); then the boss order is emptied in the choose panel, and after a restart the boss slot is empty while the attack slot keeps Cleave.</summary>
    [Fact]
    public void An_upgrade_costs_skill_exp_and_each_mode_keeps_its_own_order()
    {
        using (var game = new Game())
        {
            // Polls up to 300 frames and stops as soon as a shown tip contains the text. The
            // search is repeated after the loop, so the result is false after a full timeout. Any
            // earlier tip with the same text also counts.
            Func<string, bool> tipped = tip =>
            {
                for (int i = 0; i < 300 && !TipsManager.Instance.shown.Any(t => t.msg.Contains(tip)); i++)
                    game.host.Frames(1);
                return TipsManager.Instance.shown.Any(t => t.msg.Contains(tip));
            };
            // Each failing assertion carries the host's screen dump as its message, so a timeout
            // shows what was on screen.
            Assert.True(game.EnterTown("skillsmith"), game.host.Screen());
            // The server-side role, read to check server state and written to set up conditions
            // without going through the client.
            GameServer.Role role = game.World.Find("skillsmith");
            Assert.True(game.host.Tap("MainWindow/Common/SkillBtn"));
            Assert.True(game.host.WaitFor("SkillWindow/UpgradeBtn"), game.host.Screen());
            Assert.True(game.host.Tap("SkillWindow/UpgradeBtn"));
            // Template(Clone) is the first grid row, which ties the upgraded skill to
            // role.skills[0] checked below.
            Assert.True(game.host.Tap("SkillWindow/UpgradePanel/Grid/Template(Clone)/UpgradeBtn"), game.host.Screen());
            Assert.True(game.host.WaitFor(Detail + "Normal/UpgradeBtn"), game.host.Screen());
            Assert.Equal("Lv.1", game.Label(Detail + "Normal/Cur/Lv"));
            Assert.Contains("/100", game.Label(Detail + "Exp"));

            Assert.True(game.host.Tap(Detail + "Normal/UpgradeBtn"));
            Assert.True(tipped("Not enough skill EXP"), game.host.Screen());
            Assert.Equal(1, role.skills[0].skillLv);

            // 150 covers the 100 cost. Afterwards 50 must remain both on the server role and in
            // the client's player data.
            role.skillExp = 150;
            Assert.True(game.host.Tap(Detail + "Normal/UpgradeBtn"));
            // Waiting on MaxLv marks the upgrade reply as handled before any labels or role fields
            // are read.
            Assert.True(game.host.WaitFor(Detail + "MaxLv"), game.host.Screen());
            Assert.Equal("Lv.2", game.Label("SkillWindow/UpgradePanel/Grid/Template(Clone)/Lv"));
            Assert.Contains("140%", game.Label("SkillWindow/UpgradePanel/Grid/Template(Clone)/Des"));
            Assert.Equal(2, role.skills[0].skillLv);
            Assert.Equal(50, role.skillExp);
            Assert.Equal(50, Singleton<GameData>.Instance.playerData.SkillExp);

            // The map fight casts the boss order's Cleave, at level 2 for the 140% of the attack roll that its row shows.
            role.attrs.FindAll(a => a.attrId == (byte)AttrEnum.ATTR_ATT_MIN || a.attrId == (byte)AttrEnum.ATTR_ATT_MAX).ForEach(a => a.attrVal = 10);
            Assert.True(game.host.Tap("MainWindow/Common/BattleBtn"));
            Assert.True(game.host.WaitFor("BattleWindow/Controls/BossBtn", 600) && game.host.Tap("BattleWindow/Controls/BossBtn"), game.host.Screen());
            // Scans the whole screen dump every 10 frames, up to 150 times. The escaped [-] is the
            // NGUI tag that closes the coloured wolf name before the combat text.
            Match cleave = null;
            for (int i = 0; i < 150 && !(cleave = Regex.Match(game.host.Screen(), @"Forest Wolf\[-\] with Cleave for (\d+)")).Success; i++)
                game.host.Frames(10);
            Assert.True(cleave.Success, game.host.Screen());
            // Both attack bounds were set to 10, so the roll is 10 and 140% of it gives 14. Any
            // other value means a different level or a varied roll.
            Assert.Equal("14", cleave.Groups[1].Value);
            Assert.True(game.host.Tap("MainWindow/Common/SkillBtn"));
            Assert.True(game.host.WaitFor("SkillWindow/ErsetzenBtn"), game.host.Screen());

            Assert.True(game.host.Tap("SkillWindow/ErsetzenBtn"));
            Assert.True(game.host.WaitFor("SkillWindow/ChosePanel/Scroll/Grid/Item_0/CheckBox"), game.host.Screen());
            Assert.True(game.host.Tap("SkillWindow/ChosePanel/Scroll/Grid/Item_0/CheckBox"));
            Assert.True(game.host.Tap("SkillWindow/ChosePanel/EnsureBtn"));
            // Waits on the server role's skillSeq rather than on the UI, up to 300 frames, so the
            // emptied order is known to have been stored.
            for (int i = 0; i < 300 && role.skillSeq.Count > 0; i++)
                game.host.Frames(1);
            Assert.Empty(role.skillSeq);

            // Restart rebuilds the client, so the slots below come from what the server sends on
            // the new login.
            game.Restart();
            Assert.True(game.LogIn("skillsmith") && game.host.WaitFor("MainTownWindow/Head/Name"), game.host.Screen());
            Assert.True(game.host.Tap("MainWindow/Common/SkillBtn"));
            Assert.True(game.host.WaitFor("SkillWindow/Slots/Boss/Item_0/None"), game.host.Screen());
            Assert.True(game.host.Tap("SkillWindow/Tabs/PVPAtt"));
            Assert.True(game.host.WaitFor("SkillWindow/Slots/PVPAtt/Item_0/Normal"), game.host.Screen());
            Assert.Equal("Cleave", game.Label("SkillWindow/Slots/PVPAtt/Item_0/Normal/Name"));
            Assert.Equal("Lv.2", game.Label("SkillWindow/Slots/PVPAtt/Item_0/Normal/Lv"));
            // Exceptions collects errors the client raised during the run, catching failures that
            // the visible checks would miss.
            Assert.Empty(game.host.Exceptions);
        }
    }
}
