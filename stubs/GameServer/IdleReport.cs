// Stand-in for the game's server: what the idle battle earns while the player is away. On entering after time away
// (W2C_IDLE_OFFLINE, itype 1) the current map's idle battle has gone on at its own rate (a fight each avgTime seconds,
// each paying the map's gold and experience, as C2W_EXPGOLDRATE reports), for up to a day.
using System;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public partial class Role
    {
        /// <summary>When the role last left the game, kept from its login to its entering for the report (0: it was online).</summary>
        public int idleSince;
    }

    public static class IdleReport
    {
        private const byte Offline = 1;
        private const int MaxAway = 24 * 3600;

        /// <summary>Registered after Login: the login is answered as before, once the time the role left is kept.</summary>
        public static void Register(Server server)
        {
            World world = server.world;
            Server.Handler login = server.Registered(ProtoID.C2G_PLAYER_LOGIN);
            server.On(ProtoID.C2G_PLAYER_LOGIN, (s, bytes) =>
            {
                int start = bytes.Position;
                Role r = world.Find(Codec.Read<C2G_PLAYER_LOGIN>(bytes).account);
                if (r != null)
                    r.idleSince = r.lastLogout;
                bytes.Position = start;
                login(s, bytes);
            });
        }

        /// <summary>On entering: the idle battle's earnings on the current map since the role left, paid and reported.</summary>
        public static void Enter(Session s)
        {
            Role r = s.role;
            int away = r.idleSince == 0 ? 0 : Math.Min(World.Now() - r.idleSince, MaxAway);
            r.idleSince = 0;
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
            W2C_IDLE_OFFLINE report = new W2C_IDLE_OFFLINE { itype = type, offTime = fights * map.avgTime, gold = fights * map.gold, expr = fights * map.expr };
            r.gold += report.gold;
            s.Send(new W2C_GOLD_UPDATE { val = report.gold, balance = r.gold });
            Pack.AddExp(r, s, report.expr);
            return report;
        }
    }
}
