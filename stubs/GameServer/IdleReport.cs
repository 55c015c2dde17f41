// Stand-in for the game's server: what the idle battle earns while the player is away. On entering after time away
// (W2C_IDLE_OFFLINE, itype 1) the current map's idle battle has gone on at its own rate (a fight each avgTime seconds,
// each paying the map's gold and experience, as C2W_EXPGOLDRATE reports), for up to a day. A rush (C2W_IDLE_RUSH, then
// W2C_IDLE_OFFLINE itype 2) is two hours of the idle battle on the current map at once, for one of the day's
// three free rushes or, when none is left, for the R2CfgCounter price of the day's next buy in diamonds, as many buys
// a day as the role's VIP level gives (VIPFUNC_MAX_RUSH); W2C_RUSH_POINT_INFO tells the client what is left.
using System;
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public partial class Role
    {
        /// <summary>When the role last left the game, kept from its login to its entering for the report (0: it was online).</summary>
        public int idleSince;
        /// <summary>Free rushes left today and rushes bought today.</summary>
        public byte rushCnt = IdleReport.FreeRushes;
        public short rushBuy;
    }

    public static class IdleReport
    {
        public const byte FreeRushes = 3;
        private const byte Offline = 1, Rush = 2, RushFree = 0;
        private const int MaxAway = 24 * 3600, RushTime = 2 * 3600;
        private const short NotEnoughDiamond = 1004, NoMapPassed = 4800, NoRushLeft = 4801;

        /// <summary>Registered after Login: the login is answered as before, once the time the role left is kept (and a new
        /// day's counts started, so that entering sends them).</summary>
        public static void Register(Server server)
        {
            World world = server.world;
            Server.Handler login = server.Registered(ProtoID.C2G_PLAYER_LOGIN);
            server.On(ProtoID.C2G_PLAYER_LOGIN, (s, bytes) =>
            {
                int start = bytes.Position;
                Role r = world.Find(Codec.Read<C2G_PLAYER_LOGIN>(bytes).account);
                if (r != null)
                {
                    r.idleSince = r.lastLogout;
                    world.Today(r);
                }
                bytes.Position = start;
                login(s, bytes);
            });
            world.newDay.Add(r => { r.rushCnt = FreeRushes; r.rushBuy = 0; });
            server.On(ProtoID.C2W_IDLE_RUSH, (s, bytes) =>
            {
                Role r = s.role;
                R2CfgMap map = R2ConfigBase<int, R2CfgMap>.dataMap.Get(r.curMapId);
                if (r.maxMapId == 0 || map == null || map.avgTime <= 0)
                {
                    s.Send(new W2C_SERVER_ERROR { etype = 1, errcode = NoMapPassed });
                    return;
                }
                if (Codec.Read<C2W_IDLE_RUSH>(bytes).rtype == RushFree)
                {
                    if (r.rushCnt == 0)
                    {
                        s.Send(new W2C_SERVER_ERROR { etype = 1, errcode = NoRushLeft });
                        return;
                    }
                    r.rushCnt--;
                }
                else
                {
                    R2CfgCounter price = R2ConfigBase<int, R2CfgCounter>.dataMap.Get(r.rushBuy + 1);
                    if (price == null || r.rushBuy >= Vip(r, CommEnum.ENUM_VIPFUNC.VIPFUNC_MAX_RUSH))
                    {
                        s.Send(new W2C_SERVER_ERROR { etype = 1, errcode = NoRushLeft });
                        return;
                    }
                    if (r.diamond < price.diamondRush)
                    {
                        s.Error(NotEnoughDiamond);
                        return;
                    }
                    r.diamond -= price.diamondRush;
                    r.rushBuy++;
                    s.Send(new W2C_DIAMOND_UPDATE { op = ProtoID.C2W_IDLE_RUSH, val = -price.diamondRush, balance = r.diamond });
                }
                s.Send(RushInfo(r));
                s.Send(Earn(s, r.curMapId, RushTime, Rush));
            });
        }

        /// <summary>The value of a VIP perk at the role's VIP level (R2CfgVIP rights, "perk,value" each), 0 without it.</summary>
        public static int Vip(Role r, CommEnum.ENUM_VIPFUNC perk)
        {
            R2CfgVIP row = R2ConfigBase<int, R2CfgVIP>.dataMap.Get(r.viplv);
            string right = row == null || row.rights == null ? null : row.rights.FirstOrDefault(x => x.Split(',')[0] == ((int)perk).ToString());
            return right == null ? 0 : int.Parse(right.Split(',')[1]);
        }

        private static W2C_RUSH_POINT_INFO RushInfo(Role r)
        {
            return new W2C_RUSH_POINT_INFO { rushCnt = r.rushCnt, rushBuy = r.rushBuy, rushBuyMax = (short)Vip(r, CommEnum.ENUM_VIPFUNC.VIPFUNC_MAX_RUSH) };
        }

        /// <summary>On entering: the rushes left, and the idle battle's earnings on the current map since the role left, paid and reported.</summary>
        public static void Enter(Session s)
        {
            Role r = s.role;
            int away = r.idleSince == 0 ? 0 : Math.Min(World.Now() - r.idleSince, MaxAway);
            r.idleSince = 0;
            s.Send(RushInfo(r));
            W2C_IDLE_OFFLINE report = Earn(s, r.curMapId, away, Offline);
            if (report != null)
                s.Send(report);
        }

        /// <summary>Pays seconds of the idle battle on a map: a fight each avgTime seconds, each the map's gold and experience; the report covers
        /// the whole fights' time. Null when no fight fits.</summary>
        private static W2C_IDLE_OFFLINE Earn(Session s, short mapId, int seconds, byte type)
        {
            R2CfgMap map;
            if (!R2ConfigBase<int, R2CfgMap>.dataMap.TryGetValue(mapId, out map) || map.avgTime <= 0 || seconds < map.avgTime)
                return null;
            int fights = seconds / map.avgTime;
            Role r = s.role;
            W2C_IDLE_OFFLINE report = new W2C_IDLE_OFFLINE { itype = type, offTime = fights * map.avgTime, gold = Shop.Boosted(r, Awards.Gold, fights * map.gold), expr = Shop.Boosted(r, Awards.Exp, fights * map.expr) };
            r.gold += report.gold;
            s.Send(new W2C_GOLD_UPDATE { val = report.gold, balance = r.gold });
            Pack.AddExp(r, s, report.expr);
            return report;
        }
    }
}
