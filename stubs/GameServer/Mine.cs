// Stand-in for the game's server: mine warfare (MineWarfareWindow, a role's mine in its profile). A role
// mines for four hours, every fifth mine a diamond mine and the others gold mines, of an amount by its level,
// then collects the part still its own (percent). Others rob a mine while it is being mined and more than half
// of it is left: for gold (50 for each robbery of the day, the first included), won by the higher battle score
// (ties to the robber), a win taking a tenth of the mine. The robbed role keeps a record of each robbery and is
// offered the robber as its own victim.
using System;
using System.Collections.Generic;
using System.Linq;
using LanveTo;

namespace GameServer
{
    public static class Mine
    {
        /// <summary>Error codes (W2C_SERVER_ERROR, the client shows the text "err" + code).</summary>
        private const int NotEnoughGold = 1003, AlreadyMining = 4401, NotDone = 4402, NoMine = 4403, NoVictim = 4404, NotRobbable = 4405;
        private const byte Gold = 1, Diamond = 2;
        private const int Duration = 4 * 3600, Share = 10, MinPercent = 50, RobPrice = 50, MaxRecords = 20;

        public static void Register(Server server)
        {
            World world = server.world;
            world.newDay.Add(r => r.mineRobs = 0);
            server.On(ProtoID.C2W_MINE_REQ_MINE_INFO, (s, bytes) => SendMine(s, s.role));
            server.On(ProtoID.C2W_MINE_START_MINING, (s, bytes) =>
            {
                Role r = s.role;
                if (r.mining)
                {
                    s.Error(AlreadyMining);
                    return;
                }
                r.mines++;
                r.mining = true;
                r.mineType = r.mines % 5 == 0 ? Diamond : Gold;
                r.mineNum = r.mineType == Gold ? 1000 + 100 * r.lv : 10 + r.lv;
                r.minePercent = 100;
                r.mineEnd = World.Now() + Duration;
                SendMine(s, r);
            });
            server.On(ProtoID.C2W_MINE_COLLECT_REWARD, (s, bytes) =>
            {
                Role r = s.role;
                if (!r.mining || Left(r) > 0)
                {
                    s.Error(r.mining ? NotDone : NoMine);
                    return;
                }
                r.mining = false;
                Awards.Give(world, s, r.mineType, r.mineNum * r.minePercent / 100);
                SendMine(s, r);
            });
            server.On(ProtoID.C2W_MINE_REQ_ROBBERY_INFO, (s, bytes) => s.Send(new W2C_MINE_RET_ROBBERY_INFO { curCost = Price(s.role) }));
            server.On(ProtoID.C2W_MINE_FIND_VICTIM, (s, bytes) =>
            {
                List<Role> mines = world.Roles.Where(r => r != s.role && Robbable(r)).ToList();
                if (mines.Count == 0)
                {
                    s.Error(NoVictim);
                    return;
                }
                Role victim = mines[Random.Shared.Next(mines.Count)];
                s.role.mineVictim = victim.id;
                s.Send(VictimInfo(0, victim));
            });
            server.On(ProtoID.C2W_MINE_ROB, (s, bytes) => Rob(world, s, world.FindById(s.role.mineVictim)));
            server.On(ProtoID.C2W_MINE_ROB_TARGET_PLAYER, (s, bytes) =>
                Rob(world, s, world.FindById(Codec.Read<C2W_MINE_ROB_TARGET_PLAYER>(bytes).pid)));
            server.On(ProtoID.C2W_MINE_REQ_ROB_REC, (s, bytes) => s.Send(new W2C_MINE_RET_ROB_REC { recList = s.role.mineRecords }));
            server.On(ProtoID.C2W_MINE_REQ_PLAYER_MINE_INFO, (s, bytes) =>
            {
                Role r = world.FindById(Codec.Read<C2W_MINE_REQ_PLAYER_MINE_INFO>(bytes).pid);
                if (r != null)
                    s.Send(new W2C_MINE_RET_PLAYER_MINE_INFO { isMining = (byte)(r.mining ? 1 : 0), mineType = r.mineType, mineNum = r.mineNum });
            });
        }

        /// <summary>Seconds until the role's mine is done.</summary>
        private static int Left(Role r)
        {
            return r.mining ? Math.Max(0, r.mineEnd - World.Now()) : 0;
        }

        private static bool Robbable(Role r)
        {
            return Left(r) > 0 && r.minePercent > MinPercent;
        }

        private static int Price(Role r)
        {
            return RobPrice * (r.mineRobs + 1);
        }

        private static void SendMine(Session s, Role r)
        {
            s.Send(new W2C_MINE_RET_MINE_INFO
            {
                isMining = (byte)(r.mining ? 1 : 0), mineType = r.mineType, mineNum = r.mineNum, percent = r.minePercent,
                restRTime = Left(r), restATime = Left(r)
            });
        }

        /// <summary>A mine to rob (vType 0), or the robber of the role's own mine (vType 1); the loot is what a robbery would take.</summary>
        private static W2C_MINE_VICTIM_INFO VictimInfo(byte vType, Role r)
        {
            return new W2C_MINE_VICTIM_INFO
            {
                vType = vType, mineType = r.mineType, lootExpect = Robbable(r) ? r.mineNum * Share / 100 : 0, lv = r.lv, name = r.name
            };
        }


        /// <summary>Pays for the robbery and fights the mine's owner; the owner gets the record and, online, the news and its mine.</summary>
        private static void Rob(World world, Session s, Role victim)
        {
            Role me = s.role;
            if (victim == null || victim == me || !Robbable(victim))
            {
                s.Error(NotRobbable);
                return;
            }
            int price = Price(me);
            if (me.gold < price)
            {
                s.Error(NotEnoughGold);
                return;
            }
            me.gold -= price;
            s.Send(new W2C_GOLD_UPDATE { val = -price, balance = me.gold });
            me.mineRobs++;
            me.mineVictim = 0;
            bool win = me.BtScore >= victim.BtScore;
            int loot = win ? victim.mineNum * Share / 100 : 0;
            W2C_MINE_RET_ROB_LOOT result = new W2C_MINE_RET_ROB_LOOT
            {
                isWin = (byte)(win ? 1 : 0), career = victim.career, sex = victim.sex, mineType = victim.mineType, lootNum = loot
            };
            if (win)
            {
                victim.minePercent -= Share;
                Awards.Give(world, s, victim.mineType, loot);
                result.reward.Add(new INFO_AWARD { itemId = victim.mineType == Gold ? (short)1 : (short)2, stack = loot });
            }
            victim.mineRecords.Insert(0, new INFO_MINE_ROB_REC
            {
                rs = (byte)(win ? 1 : 0), robTime = World.Now(), mineType = victim.mineType, mineNum = loot, pid = me.id, lv = me.lv,
                career = me.career, name = me.name, sex = me.sex, btScore = me.BtScore
            });
            if (victim.mineRecords.Count > MaxRecords)
                victim.mineRecords.RemoveAt(MaxRecords);
            s.Send(result);
            Session other = world.SessionOf(victim);
            if (other != null)
            {
                victim.mineVictim = me.id;
                other.Send(VictimInfo(1, me));
                SendMine(other, victim);
            }
        }
    }

    public partial class Role
    {
        /// <summary>The role's mine: mining, its type (1 gold, 2 diamond), amount, the part still the role's and when it is done (unix seconds); mines started.</summary>
        public bool mining;
        public byte mineType;
        public int mineNum, mineEnd, mines;
        public short minePercent;
        /// <summary>Robberies today, the role found to rob next, and those who robbed the role, newest first.</summary>
        public int mineRobs, mineVictim;
        public List<INFO_MINE_ROB_REC> mineRecords = new List<INFO_MINE_ROB_REC>();
    }
}
