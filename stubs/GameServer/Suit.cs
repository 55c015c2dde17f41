// Stand-in for the game's server: suit fragments (SuitComposeWindow, SuitGrabWindow, the fragments in a role's
// profile). Composing a piece from its fragments is Gems.cs's R2CfgCompose rule. Grabbing a fragment from
// another role that holds it (up to four such roles offered at a time, or one named from its profile) uses one of
// the day's five grabs, bought for diamonds when none are left (50, 50 more after every two bought, up to the
// R2cfgCommon "suitpvpnub" buys); the higher battle score wins (ties to the grabber) and takes one fragment. The
// robbed role keeps a record of each grab.
using System;
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public static class Suit
    {
        /// <summary>Error codes (W2C_SERVER_ERROR, the client shows the text "err" + code).</summary>
        private const int NotEnoughDiamond = 1004, BuyLimit = 3006, NoFragment = 4406, NoSuchTarget = 4408;
        public const short DailyGrabs = 5;
        private const int Targets = 4, MaxRecords = 20;

        public static void Register(Server server)
        {
            World world = server.world;
            world.newDay.Add(r => { r.suitGrabs = DailyGrabs; r.suitBuys = 0; });
            server.On(ProtoID.C2W_SUITSHARD_REQ_ROB_INFO, (s, bytes) => SendInfo(s));
            server.On(ProtoID.C2W_SUITSHARD_ADD_ROB_TIMES, (s, bytes) =>
            {
                if (Buy(s))
                    SendInfo(s);
            });
            server.On(ProtoID.C2W_SUITSHARD_SET_DEFENSE_MER_QUE, (s, bytes) => s.role.suitQue = Codec.Read<C2W_SUITSHARD_SET_DEFENSE_MER_QUE>(bytes).queIdx);
            server.On(ProtoID.C2W_SUITSHARD_REQ_ROB_TARGET_INFO, (s, bytes) =>
            {
                short shard = Codec.Read<C2W_SUITSHARD_REQ_ROB_TARGET_INFO>(bytes).shardId;
                List<Role> holders = world.Roles.Where(r => r != s.role && Count(r, shard) > 0).OrderBy(r => Random.Shared.Next()).Take(Targets).ToList();
                s.role.suitTargets = holders.Select(r => r.id).ToList();
                s.Send(new W2C_SUITSHARD_RET_ROB_TARGET_INFO
                {
                    targets = holders.Select((r, i) => new INFO_SUITSHARD_ROBTARGET
                    {
                        tid = (byte)(i + 1), name = r.name, career = r.career, sex = r.sex, lv = r.lv, btScore = r.BtScore, pid = r.id
                    }).ToList()
                });
            });
            server.On(ProtoID.C2W_SUITSHARD_ROB_SHARD, (s, bytes) =>
            {
                C2W_SUITSHARD_ROB_SHARD msg = Codec.Read<C2W_SUITSHARD_ROB_SHARD>(bytes);
                List<int> targets = s.role.suitTargets;
                Role victim = msg.targetId >= 1 && msg.targetId <= targets.Count ? world.FindById(targets[msg.targetId - 1]) : null;
                int got;
                if (Grab(world, s, victim, msg.shardId, out got))
                    s.Send(new W2C_SUITSHARD_ROB_RESULT { rs = (byte)(got > 0 ? 1 : 0), targetId = (byte)msg.targetId, itemId = msg.shardId, shardNum = got });
            });
            server.On(ProtoID.C2W_SUITSHARD_ROB_TARGET_PLAYER, (s, bytes) =>
            {
                C2W_SUITSHARD_ROB_TARGET_PLAYER msg = Codec.Read<C2W_SUITSHARD_ROB_TARGET_PLAYER>(bytes);
                Role victim = world.FindById(msg.targetId);
                int got;
                if (Grab(world, s, victim, msg.shardId, out got))
                    s.Send(new W2C_SUITSHARD_ROB_TARGET_RESULT
                    {
                        rs = (byte)(got > 0 ? 1 : 0), pid = victim.id, career = victim.career, sex = victim.sex, itemId = msg.shardId, shardNum = got
                    });
            });
            server.On(ProtoID.C2W_SUITSHARD_REQ_ROB_REC, (s, bytes) => s.Send(new W2C_SUITSHARD_RET_ROB_REC { recList = s.role.suitRecords }));
            server.On(ProtoID.C2W_SUITSHARD_REQ_PLAYER_SHARD_INFO, (s, bytes) =>
            {
                Role r = world.FindById(Codec.Read<C2W_SUITSHARD_REQ_PLAYER_SHARD_INFO>(bytes).pid);
                s.Send(new W2C_SUITSHARD_RET_PLAYER_SHARD_INFO
                {
                    shardList = r == null ? new List<short>() : r.items.Where(i => i.stack > 0 && IsFragment(i.itemId)).Select(i => i.itemId).Distinct().ToList()
                });
            });
        }

        private static bool IsFragment(short itemId)
        {
            return R2ConfigBase<int, R2CfgCompose>.dataMap.ContainsKey(itemId);
        }

        private static int Count(Role r, short itemId)
        {
            return r.items.Where(i => i.itemId == itemId).Sum(i => i.stack);
        }

        /// <summary>Adds delta of an item to the role's bag (a stack is made or removed as needed); the role sees it when online.</summary>
        private static void Change(World world, Role r, short itemId, int delta)
        {
            Session s = world.SessionOf(r);
            INFO_ITEM item = Bag.Add(world, r, itemId, delta);
            if (item.stack > 0)
            {
                if (s != null)
                    s.Send(new W2C_ITEM_BAG_UPDATE { upArray = { item } });
                return;
            }
            r.items.Remove(item);
            if (s != null)
                s.Send(new W2C_ITEM_BAG_DELETE { delArray = { item.itemGuid } });
        }

        /// <summary>The day's grabs, sent on entering too (the profile's grab reads them before the grab window asks).</summary>
        public static void SendInfo(Session s)
        {
            DateTime now = DateTime.UtcNow;
            s.Send(new W2C_SUITSHARD_ROB_INFO
            {
                buyTimes = s.role.suitBuys, robTimes = s.role.suitGrabs, nextResetTime = (int)(now.Date.AddDays(1) - now).TotalSeconds, queIdx = s.role.suitQue
            });
        }

        /// <summary>One more grab at the client's price: 50 diamonds, 50 more after every two bought.</summary>
        private static bool Buy(Session s)
        {
            Role r = s.role;
            int price = 50 * ((r.suitBuys + 2) / 2);
            if (r.suitBuys >= int.Parse(R2ConfigBase<string, R2cfgCommon>.dataMap["suitpvpnub"].value) || r.diamond < price)
            {
                s.Error(r.diamond < price ? NotEnoughDiamond : BuyLimit);
                return false;
            }
            r.diamond -= price;
            s.Send(new W2C_DIAMOND_UPDATE { val = -price, balance = r.diamond });
            r.suitBuys++;
            r.suitGrabs++;
            return true;
        }

        /// <summary>Uses a grab (bought first when none are left: the client has asked) and fights the holder; got is the fragments taken.</summary>
        private static bool Grab(World world, Session s, Role victim, short shard, out int got)
        {
            Role me = s.role;
            got = 0;
            if (victim == null || victim == me || !IsFragment(shard) || Count(victim, shard) == 0)
            {
                s.Error(victim == null || victim == me ? NoSuchTarget : NoFragment);
                return false;
            }
            if (me.suitGrabs <= 0 && !Buy(s))
                return false;
            me.suitGrabs--;
            bool win = me.BtScore >= victim.BtScore;
            // The grab is a fight on the battle screen (BTLTYPE_PVP_SUIT) of the two heroes, decided by the scores alone (no rounds).
            s.Send(new W2C_BATTLE_HEAD { btype = (byte)CommEnum.ENUM_BTLTYPE.BTLTYPE_PVP_SUIT, objArray = { IdleBattle.Hero(me, 1), IdleBattle.Hero(victim, 2) } });
            s.Send(new W2C_BATTLE_TAIL { isWin = (byte)(win ? 1 : 0) });
            if (win)
            {
                got = 1;
                Change(world, victim, shard, -1);
                Change(world, me, shard, 1);
            }
            victim.suitRecords.Insert(0, new INFO_SUITSHARD_ROB_REC
            {
                rs = (byte)(win ? 1 : 0), robTime = World.Now(), shardId = shard, pid = me.id, lv = me.lv, career = me.career, name = me.name,
                sex = me.sex, btScore = me.BtScore
            });
            if (victim.suitRecords.Count > MaxRecords)
                victim.suitRecords.RemoveAt(MaxRecords);
            SendInfo(s);
            return true;
        }
    }

    public partial class Role
    {
        /// <summary>Fragment grabs left today, grabs bought today, the squad named to defend, the roles last offered to grab from (target n is at n - 1), and those who grabbed from the role, newest first.</summary>
        public short suitGrabs = Suit.DailyGrabs, suitBuys;
        public byte suitQue;
        public List<int> suitTargets = new List<int>();
        public List<INFO_SUITSHARD_ROB_REC> suitRecords = new List<INFO_SUITSHARD_ROB_REC>();
    }
}
