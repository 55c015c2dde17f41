// Stand-in for the game's server: the elite stages (R2CfgMap rows of mapType 2, listed in their chapter's eliteMapList)
// and the maps' story dialogs. An elite stage is open when it is the one to challenge next (its normal maps in preId
// passed) or one already passed. A challenge takes one of the day's three challenges; with none left, an elite ticket
// (item 10021), else a challenge bought for diamonds at MapData's price (50, doubling every two buys), as many a day as
// both the "Elite01" setting and the VIP level (VIPFUNC_MAX_ELITE) allow. The fight is played as the map fight is
// (IdleBattle.Play); a win pays the stage's gold and its score in strengthening crystals (item 10001) and opens the next
// elite stage (W2C_ELITE_CHALLENGE_WIN), a loss is W2C_ELITE_CHALLENGE_LOSE. The maps whose story the client has shown
// (C2W_DRAMA_UPDATE) are kept and sent on entering (W2C_DRAMA_INFO) with the elite state (W2C_ELITE_INFOS).
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public partial class Role
    {
        /// <summary>The elite stage to challenge next (0 until the role first enters) and the furthest one passed (0: none).</summary>
        public short eliteMapId, eliteSweep;
        /// <summary>Elite challenges left today and bought today.</summary>
        public byte eliteTimes = Elite.DailyTimes, eliteBuys;
        /// <summary>The maps whose story dialog the client has shown.</summary>
        public List<short> dramas = new List<short>();
    }

    public static class Elite
    {
        public const byte DailyTimes = 3;
        private const int EliteType = 2, Ticket = 10021, Crystal = 10001, ResGold = 1;
        private const short NotEnoughDiamond = 1004, NoBuyLeft = 3006, NotOpen = 4802;

        public static void Register(Server server)
        {
            World world = server.world;
            world.newDay.Add(r => { r.eliteTimes = DailyTimes; r.eliteBuys = 0; });
            server.On(ProtoID.C2W_DRAMA_UPDATE, (s, bytes) =>
            {
                short mapId = Codec.Read<C2W_DRAMA_UPDATE>(bytes).mapId;
                if (R2ConfigBase<int, R2CfgMap>.dataMap.ContainsKey(mapId) && !s.role.dramas.Contains(mapId))
                    s.role.dramas.Add(mapId);
            });
            server.On(ProtoID.C2W_ELITE_CHALLENGE, (s, bytes) =>
            {
                Role r = s.role;
                R2CfgMap map = R2ConfigBase<int, R2CfgMap>.dataMap.Get(Codec.Read<C2W_ELITE_CHALLENGE>(bytes).mapId);
                if (map == null || !Open(r, map) || map.monsters == null || map.monsters.Count == 0)
                {
                    s.Send(new W2C_SERVER_ERROR { etype = 1, errcode = NotOpen });
                    return;
                }
                if (!TakeChallenge(world, s))
                    return;
                bool win = IdleBattle.Play(s, map, (byte)CommEnum.ENUM_BTLTYPE.BTLTYPE_PVE_ELITE);
                W2C_BATTLE_TAIL tail = new W2C_BATTLE_TAIL { isWin = (byte)(win ? 1 : 0) };
                if (!win)
                {
                    s.Send(tail);
                    s.Send(new W2C_ELITE_CHALLENGE_LOSE { mapid = (short)map.mapId, restTime = r.eliteTimes });
                    return;
                }
                tail.awards.Add(new INFO_RESOURCE { resId = ResGold, count = map.gold });
                tail.awards.Add(new INFO_RESOURCE { resId = Crystal, count = map.score });
                s.Send(tail);
                if (map.mapId == r.eliteMapId)
                {
                    r.eliteSweep = (short)map.mapId;
                    R2CfgMap next = R2ConfigBase<int, R2CfgMap>.dataMap.Get(map.nextId);
                    if (next != null && next.mapType == EliteType)
                        r.eliteMapId = (short)next.mapId;
                }
                r.gold += map.gold;
                s.Send(new W2C_GOLD_UPDATE { val = map.gold, balance = r.gold });
                if (map.score > 0)
                    Bag.Give(world, s, Crystal, map.score);
                s.Send(new W2C_ELITE_CHALLENGE_WIN
                {
                    mapid = (short)map.mapId, curMapId = r.eliteMapId, maxSweepId = r.eliteSweep, restTime = r.eliteTimes,
                    gold = map.gold, strenCrystal = map.score
                });
            });
        }

        /// <summary>On entering: the elite stages' state and the maps whose story was shown.</summary>
        public static void Enter(Session s)
        {
            Role r = s.role;
            if (r.eliteMapId == 0)
                r.eliteMapId = First();
            if (r.eliteMapId != 0)
                s.Send(Infos(r));
            s.Send(new W2C_DRAMA_INFO { mapArr = r.dramas });
        }

        /// <summary>The first elite stage: the lowest elite map with no elite map before it.</summary>
        private static short First()
        {
            Dictionary<int, R2CfgMap> maps = R2ConfigBase<int, R2CfgMap>.dataMap;
            R2CfgMap first = maps.Values.Where(m => m.mapType == EliteType
                && (m.preId == null || !m.preId.Any(p => maps.ContainsKey(p) && maps[p].mapType == EliteType))).OrderBy(m => m.mapId).FirstOrDefault();
            return (short)(first == null ? 0 : first.mapId);
        }

        /// <summary>The next elite stage once its normal maps are passed, or one already passed.</summary>
        private static bool Open(Role r, R2CfgMap map)
        {
            if (map.mapType != EliteType)
                return false;
            if (map.mapId == r.eliteMapId)
                return map.preId == null || map.preId.All(p => R2ConfigBase<int, R2CfgMap>.dataMap.Get(p).mapType == EliteType || p <= r.maxMapId);
            return r.eliteSweep != 0 && map.mapId <= r.eliteSweep;
        }

        /// <summary>Takes a challenge of the day, else a ticket, else buys one for diamonds; false (and the error sent) when none can be had.</summary>
        private static bool TakeChallenge(World world, Session s)
        {
            Role r = s.role;
            if (r.eliteTimes > 0)
            {
                r.eliteTimes--;
                return true;
            }
            INFO_ITEM ticket = r.items.Find(i => i.itemId == Ticket && i.stack > 0);
            if (ticket != null)
            {
                Bag.Take(s, ticket, 1);
                return true;
            }
            R2cfgCommon cap = R2ConfigBase<string, R2cfgCommon>.dataMap.Get("Elite01");
            if (cap == null || r.eliteBuys >= int.Parse(cap.value) || r.eliteBuys >= IdleReport.Vip(r, CommEnum.ENUM_VIPFUNC.VIPFUNC_MAX_ELITE))
            {
                s.Send(new W2C_SERVER_ERROR { etype = 1, errcode = NoBuyLeft });
                return false;
            }
            int price = 50 << (r.eliteBuys / 2);
            if (r.diamond < price)
            {
                s.Error(NotEnoughDiamond);
                return false;
            }
            r.diamond -= price;
            r.eliteBuys++;
            s.Send(new W2C_DIAMOND_UPDATE { op = ProtoID.C2W_ELITE_CHALLENGE, val = -price, balance = r.diamond });
            s.Send(Infos(r));
            return true;
        }

        private static W2C_ELITE_INFOS Infos(Role r)
        {
            return new W2C_ELITE_INFOS { mapid = r.eliteMapId, times = r.eliteTimes, buyTimes = r.eliteBuys, sweepid = r.eliteSweep };
        }
    }
}
