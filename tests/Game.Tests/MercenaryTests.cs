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
}
