// Stand-in for the game's server: the arena (C2W_ARENA, C2W_CHALLENGE, C2W_ARENA_SWAP_QUEUE). Roles are ranked
// in the order they first open the arena; a challenge is won by the higher battle score (ties to the
// challenger), and a win over a better-ranked role swaps their places. Each challenge starts a cooldown
// (C2W_CHALLENGE_CD clears it for diamonds); challenges are bought for diamonds (C2W_CHALLENGE_TIMES, or a
// challenge sent with none left).
// At a role's new day its place pays the place reward by system mail.
using System;
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public static class Arena
    {
        /// <summary>Error codes (W2C_SERVER_ERROR, the client shows the text "err" + code).</summary>
        private const int NotEnoughDiamond = 1004, RankChanged = 2501, NoTimes = 2502, CoolingDown = 2504;
        private const int Enemies = 3;
        /// <summary>Seconds between two challenges.</summary>
        private const int Cooldown = 600;

        public static void Register(Server server)
        {
            World world = server.world;
            world.newDay.Add(r => { r.arenaTimes = 5; r.arenaBuys = 0; });
            world.newDay.Add(r => PlaceReward(world, r));
            server.On(ProtoID.C2W_ARENA, (s, bytes) =>
            {
                if (s.role != null)
                    s.Send(new W2C_ARENA { arena = Info(world, s.role) });
            });
            server.On(ProtoID.C2W_ARENA_SWAP_QUEUE, (s, bytes) =>
            {
                if (s.role != null)
                    s.role.arenaQue = Codec.Read<C2W_ARENA_SWAP_QUEUE>(bytes).queId;
            });
            server.On(ProtoID.C2W_CHALLENGE_CD, (s, bytes) =>
            {
                Role me = s.role;
                if (me == null)
                    return;
                // The window's price: 10 diamonds for each minute begun.
                int price = 10 * (int)Math.Ceiling(Cd(me) / 60.0);
                if (!Pay(s, price))
                    return;
                me.arenaCdEnd = 0;
                s.Send(new W2C_CHALLENGE_CD { cd = 0 });
            });
            server.On(ProtoID.C2W_CHALLENGE_TIMES, (s, bytes) =>
            {
                Role me = s.role;
                if (me != null && BuyTimes(s))
                    s.Send(new W2C_CHALLENGE_TIMES { times = me.arenaTimes, buyTimes = me.arenaBuys });
            });
            server.On(ProtoID.C2W_CHALLENGE, (s, bytes) =>
            {
                C2W_CHALLENGE msg = Codec.Read<C2W_CHALLENGE>(bytes);
                Role me = s.role;
                if (me == null)
                    return;
                Join(world, me);
                if (Cd(me) > 0)
                {
                    s.Error(CoolingDown);
                    return;
                }
                // With none left, the window's confirm box has agreed to buy one first.
                if (me.arenaTimes <= 0 && !BuyTimes(s))
                    return;
                Role enemy = world.FindById(msg.accId);
                if (me.arenaTimes <= 0 || enemy == null || enemy == me || world.arena.IndexOf(enemy) + 1 != msg.rank)
                {
                    s.Error(me.arenaTimes <= 0 ? NoTimes : RankChanged);
                    s.Send(new W2C_ARENA { arena = Info(world, me) });
                    return;
                }
                int before = world.arena.IndexOf(me);
                bool win = me.BtScore >= enemy.BtScore;
                me.arenaTimes--;
                Tasks.Count(s, UIManager.WindowID.ArenaWindow);
                me.arenaCdEnd = World.Now() + Cooldown;
                if (win && msg.rank - 1 < before)
                {
                    world.arena[before] = enemy;
                    world.arena[msg.rank - 1] = me;
                }
                INFO_ARENA info = Info(world, me);
                // A rise is told by the share notice (ArenaSuccess), so its result goes without the battle dialogs (show 0);
                // any other result shows EliteSuccess or EliteFail. The new places follow as arena info.
                bool rose = info.rank - 1 < before;
                s.Send(new W2C_CHALLENGE { result = (byte)(win ? 1 : 0), show = (byte)(rose ? 0 : 1), arena = info });
                s.Send(new W2C_ARENA { arena = info });
                if (rose)
                    s.Send(new W2C_SHARE_NOTICE { ntype = 1, param1 = info.rank });
            });
        }

        /// <summary>Seconds left of the role's challenge cooldown.</summary>
        private static int Cd(Role role)
        {
            return Math.Max(0, role.arenaCdEnd - World.Now());
        }

        /// <summary>Takes price diamonds from the session's role; refuses when it has fewer.</summary>
        private static bool Pay(Session s, int price)
        {
            if (s.role.diamond < price)
            {
                s.Error(NotEnoughDiamond);
                return false;
            }
            s.role.diamond -= price;
            if (price > 0)
                s.Send(new W2C_DIAMOND_UPDATE { val = -price, balance = s.role.diamond });
            return true;
        }

        /// <summary>One more challenge at the window's price: 50 diamonds, 50 more after every three bought.</summary>
        private static bool BuyTimes(Session s)
        {
            Role me = s.role;
            if (!Pay(s, 50 * ((me.arenaBuys + 3) / 3)))
                return false;
            me.arenaBuys++;
            me.arenaTimes++;
            return true;
        }

        /// <summary>At the day's change the role's place pays its R2CfgArenaReward row (the one whose rank range holds it):
        /// a system mail whose attachments are the row's diamonds, honour and prestige.</summary>
        private static void PlaceReward(World world, Role r)
        {
            int place = world.arena.IndexOf(r) + 1;
            R2CfgArenaReward row = place == 0 ? null
                : R2ConfigBase<int, R2CfgArenaReward>.dataMap.Values.FirstOrDefault(w => place >= w.rank[0] && place <= w.rank[1]);
            if (row == null)
                return;
            var mail = new INFO_MAIL_SYSTEM { mailId = world.NewGuid(), isMultiLan = 1, title = "mail_arena_title", content = "mail_arena_content#" + place, time = World.Now() + Mail.Keeps };
            foreach (var pay in new[] { (Awards.Diamond, row.diamond), (Awards.Honor, row.honor), (Awards.Prestige, row.prestige) })
                if (pay.Item2 > 0)
                    mail.attachments.Add(new INFO_MAIL_ATTACHMENTS { itemId = pay.Item1, itemCnt = pay.Item2 });
            r.systemMail.Insert(0, mail);
            Session s = world.SessionOf(r);
            if (s != null)
                s.Send(Mail.NewMail(r));
        }

        private static void Join(World world, Role role)
        {
            if (!world.arena.Contains(role))
                world.arena.Add(role);
        }

        /// <summary>The role's place, challenges and squad, and the nearest roles above it (below it when too few are above).</summary>
        private static INFO_ARENA Info(World world, Role role)
        {
            Join(world, role);
            int at = world.arena.IndexOf(role);
            List<int> places = Enumerable.Range(Math.Max(0, at - Enemies), Math.Min(at, Enemies)).ToList();
            for (int i = at + 1; places.Count < Enemies && i < world.arena.Count; i++)
                places.Add(i);
            DateTime now = DateTime.UtcNow;
            return new INFO_ARENA
            {
                rank = (short)(at + 1), times = role.arenaTimes, buyTimes = role.arenaBuys, cd = (short)Cd(role), queId = role.arenaQue,
                deadline = (int)(now.Date.AddDays(1) - now).TotalSeconds,
                enemys = places.Select(i => world.arena[i]).Select(r => new INFO_ENEMY
                {
                    accId = r.id, rank = (short)(world.arena.IndexOf(r) + 1), career = r.career, sex = r.sex, lv = r.lv,
                    roleName = r.name, guildName = "", btScore = r.BtScore
                }).ToList()
            };
        }
    }

    public partial class Role
    {
        /// <summary>When the role's arena cooldown ends (unix seconds).</summary>
        public int arenaCdEnd;
    }
}
