using System;
using System.Linq;
using GameServer;
using LanveTo;
using Xunit;

public class MercenaryTests
{
    private const string Cells = "MercWindow/List/Grid/MercenaryItem(Clone)";

    private static bool Until(Game game, Func<bool> done)
    {
        for (int i = 0; i < 300 && !done(); i++)
            game.host.Frames(1);
        return done();
    }

    /// <summary>A new role given mercenaries (and pieces) by the world, logged in again.</summary>
    private static Role Enter(Game game, string account, Action<Role> give)
    {
        Assert.True(game.EnterTown(account));
        Role role = game.World.Find(account);
        give(role);
        game.Restart();
        Assert.True(game.LogIn(account) && game.host.WaitFor("MainTownWindow/Head/Name"), game.host.Screen());
        return role;
    }

    private static void OpenCell(Game game, int n)
    {
        Assert.True(game.host.Tap(Cells + (n == 0 ? "" : "[" + n + "]")));
        Assert.True(game.host.WaitFor("UIMercenaryDetail/CloseBtn"), game.host.Screen());
    }

    /// <summary>The Guard's detail shows its skills (the third locked until 2 stars); in its skill window Up moves
    /// Shield Wall first, and the server keeps that cast order for its slot. The Sorceress without pieces is refused;
    /// the Apprentice is composed from its 10 pieces.</summary>
    [Fact]
    public void The_detail_leads_to_the_skill_order_and_pieces_compose_a_mercenary()
    {
        using (var game = new Game())
        {
            Role role = Enter(game, "captain", r =>
            {
                r.mercenaries.Add(new INFO_MERCENARY { mercenaryId = 1001, curStar = 1 });
                r.mercenaries.Add(new INFO_MERCENARY { mercenaryId = 2001, curStar = 1 });
                r.slots[0].mercenaryId = 1001;
                Mercenaries.Update(r, r.slots[0]);
                r.items.Add(new INFO_ITEM { itemGuid = game.World.NewGuid(), itemId = 23001, stack = 10 });
            });
            Assert.True(game.host.Tap("MainWindow/Common/MercBtn"));
            Assert.True(game.host.WaitFor(Cells), game.host.Screen());
            // Owned first (Guard, Archer), then the Knight, Apprentice and Sorceress.
            OpenCell(game, 0);
            Assert.Equal("Guard", game.Label("UIMercenaryDetail/Name"));
            Assert.Equal("2", game.Label("UIMercenaryDetail/Skills/Grid/Skill[2]/Locked/Star"));

            Assert.True(game.host.Tap("UIMercenaryDetail/Owned/SkillBtn"));
            const string rows = "MercSkillWindow/List/Grid/SkillItem(Clone)";
            Assert.True(game.host.WaitFor(rows + "[1]/UpBtn"), game.host.Screen());
            Assert.Equal("Cleave", game.Label(rows + "/Name"));
            Assert.True(game.host.Tap(rows + "[1]/UpBtn"));
            Assert.True(game.WaitForText(rows + "/Name", "Shield Wall"), game.host.Screen());
            Assert.True(Until(game, () => role.slots[0].skillSeq.SequenceEqual(new short[] { 1401, 1001 })));
            Assert.True(game.host.Tap("MercSkillWindow/CloseBtn"));
            Assert.True(game.host.Tap("UIMercenaryDetail/CloseBtn"));
            game.host.Frames(2);

            OpenCell(game, 4);
            Assert.True(game.host.Tap("UIMercenaryDetail/ComposeBtn"));
            Assert.True(Until(game, () => TipsManager.Instance.shown.Any(t => t.msg.Contains("Not enough pieces"))), game.host.Screen());
            Assert.DoesNotContain(role.mercenaries, m => m.mercenaryId == 3002);
            Assert.True(game.host.Tap("UIMercenaryDetail/CloseBtn"));
            game.host.Frames(2);

            OpenCell(game, 3);
            Assert.Equal("Apprentice", game.Label("UIMercenaryDetail/Name"));
            Assert.True(game.host.Tap("UIMercenaryDetail/ComposeBtn"));
            Assert.True(game.host.WaitFor("UIMercenaryDetail/Owned/SkillBtn"), game.host.Screen());
            Assert.Contains(role.mercenaries, m => m.mercenaryId == 3001 && m.curStar == 1);
            Assert.DoesNotContain(role.items, i => i.itemId == 23001);
            Assert.NotNull(MercenaryData.FindOwnMercnary(3001));
            Assert.Empty(game.host.Exceptions);
        }
    }

    /// <summary>The Guard in the team earns 2 medals a rush; three rushes pay its second star, which the star window
    /// raises (Taunt unlocks) and the rushes left count down.</summary>
    [Fact]
    public void Medal_rushes_pay_a_star()
    {
        using (var game = new Game())
        {
            Role role = Enter(game, "rusher", r =>
            {
                r.mercenaries.Add(new INFO_MERCENARY { mercenaryId = 1001, curStar = 1 });
                r.mercenaries.Add(new INFO_MERCENARY { mercenaryId = 2001, curStar = 1 });
                r.slots[0].mercenaryId = 1001;
                Mercenaries.Update(r, r.slots[0]);
            });
            Assert.True(game.host.Tap("MainWindow/Common/MercBtn"));
            Assert.True(game.host.WaitFor(Cells), game.host.Screen());
            for (int n = 0; n < 3; n++)
            {
                Assert.True(game.host.Tap("MercWindow/accelerateBtn"));
                Assert.Equal((5 - n).ToString(), game.Label("MercWindow/RushPanel/Times/Num"));
                Assert.True(game.host.Tap("MercWindow/RushPanel/RushBtn"));
                Assert.True(game.WaitForText("MercWindow/Medal/Count", (2 * n + 2).ToString()), game.host.Screen());
            }
            Assert.Equal(2, role.rushLeft);

            OpenCell(game, 0);
            Assert.True(game.host.Tap("UIMercenaryDetail/Owned/StarUpBtn"));
            Assert.True(game.host.WaitFor("MercStarup/Cost/EnsureBtn"), game.host.Screen());
            Assert.Equal("6/6", game.Label("MercStarup/Cost/Materials/Grid/Item/Count"));
            Assert.Equal("22(1.1)", game.Label("MercStarup/Attrs/Offset/Str/Cur/Value"));
            Assert.True(game.host.Tap("MercStarup/Cost/EnsureBtn"));
            Assert.True(game.WaitForText("MercStarup/Attrs/Offset/Str/Cur/Value", "24(1.2)"), game.host.Screen());
            Assert.Equal(2, role.mercenaries[0].curStar);
            Assert.DoesNotContain(role.items, i => i.itemId == 10087);
            Assert.True(game.host.Find("MercStarup/Attrs/Stars/Cur/S2").activeSelf);
            Assert.Equal(new short[] { 1001, 1401, 1402 }, role.slots[0].skillSeq);
            Assert.Empty(game.host.Exceptions);
        }
    }

    /// <summary>On the hero screen the Guard's strengthening takes 100 gold and a Strength Scroll for level 1; level 2
    /// without a scroll is refused; an Oblivion Scroll resets it to 0 and returns the scroll.</summary>
    [Fact]
    public void Strengthening_costs_scrolls_and_a_reset_returns_them()
    {
        using (var game = new Game())
        {
            Role role = Enter(game, "smith", r =>
            {
                r.mercenaries.Add(new INFO_MERCENARY { mercenaryId = 1001, curStar = 1 });
                r.slots[0].mercenaryId = 1001;
                Mercenaries.Update(r, r.slots[0]);
                r.gold = 1000;
                r.items.Add(new INFO_ITEM { itemGuid = game.World.NewGuid(), itemId = 10302, stack = 1 });
                r.items.Add(new INFO_ITEM { itemGuid = game.World.NewGuid(), itemId = 10117, stack = 1 });
            });
            Assert.True(game.host.Tap("MainWindow/Common/EquipBtn"));
            Assert.True(game.host.WaitFor("EquipWindow/TopWidget/MercenaryIcon1"), game.host.Screen());
            Assert.True(game.host.Tap("EquipWindow/TopWidget/MercenaryIcon1"));
            Assert.True(game.host.Tap("EquipWindow/MiddleWidget/MercenaryContainer/MercstrengthenBtn"));
            Assert.True(game.host.WaitFor("MercstrengthenWindow/StrenthenBtn"), game.host.Screen());
            Assert.Equal("100", game.Label("MercstrengthenWindow/Cost/Gold"));
            Assert.Equal("1/1", game.Label("MercstrengthenWindow/Cost/Grid/Item/Count"));

            Assert.True(game.host.Tap("MercstrengthenWindow/StrenthenBtn"));
            Assert.True(game.WaitForText("MercstrengthenWindow/Level/Cur/Label", "1"), game.host.Screen());
            Assert.Equal("1", game.Label("EquipWindow/TopWidget/MercenaryIcon1/StrenthenLv/Label"));
            Assert.Equal(900, role.gold);
            Assert.Equal(24, role.slots[0].attrs.Single(a => a.attrId == 1).attrVal);

            Assert.True(game.host.Tap("MercstrengthenWindow/StrenthenBtn"));
            Assert.True(Until(game, () => TipsManager.Instance.shown.Any(t => t.msg.Contains("Not enough Strength Scrolls"))), game.host.Screen());
            Assert.Equal(1, role.mercenaries[0].strenLv);

            Assert.True(game.host.Tap("MercstrengthenWindow/ForgetBtn"));
            Assert.True(game.host.WaitFor("MercStrenthenForgetWindow/EnsureBtn"), game.host.Screen());
            Assert.True(game.host.Tap("MercStrenthenForgetWindow/EnsureBtn"));
            Assert.True(game.WaitForText("MercstrengthenWindow/Level/Cur/Label", "0"), game.host.Screen());
            Assert.Equal(0, role.mercenaries[0].strenLv);
            Assert.Equal(1, role.items.Single(i => i.itemId == 10302).stack);
            Assert.DoesNotContain(role.items, i => i.itemId == 10117);
            Assert.Empty(game.host.Exceptions);
        }
    }
}
