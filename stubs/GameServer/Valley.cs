// Stand-in for the game's server: the valley battlefield (ValleyBattleField, ValleyRank), one a day on the UTC
// hours of CommEnum.ENUM_VALLEYTIME: waiting until 8:00, sign-ups until 20:00 (each role joins the smaller camp,
// light 0 or dark 1, ties to light), then a round every two minutes until the awarding five minutes before 22:00,
// completed until the day ends. In a round the roles of the two camps meet in pairs (the dark camp turned by one
// each round), the higher battle score winning (ties to the one signed up first); a role left without an enemy
// has none that round. The camp with more wins (ties to light) wins the day. The valley moves on with the time
// at each valley request and heartbeat: online roles get the new state, or each new round of theirs.
using System;
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using static CommEnum;

namespace GameServer
{
    public static class Valley
    {
        /// <summary>Error codes (W2C_SERVER_ERROR, the client shows the text "err" + code).</summary>
        private const int NotSigningUp = 4409, AlreadySignedUp = 4410;
        public const byte Light = 0, Dark = 1, NoTeam = 2;
        private static readonly TimeSpan RoundEvery = TimeSpan.FromMinutes((int)ENUM_VALLEYTIME.VALLEYTIME_INTERVER);

        public static void Register(Server server)
        {
            World world = server.world;
            Server.Handler beat = server.Registered(ProtoID.C2G_PLAYER_HEARTBEAT);
            server.On(ProtoID.C2G_PLAYER_HEARTBEAT, (s, bytes) =>
            {
                beat(s, bytes);
                Advance(world);
            });
            server.On(ProtoID.C2W_VALLEY_INFO, (s, bytes) =>
            {
                Advance(world);
                SendInfo(world, s);
            });
            server.On(ProtoID.C2W_VALLEY_SIGN_UP, (s, bytes) =>
            {
                Advance(world);
                Role r = s.role;
                bool open = world.valleyState == (byte)ENUM_VALLEYSTATE.VALLEYSTATE_CHECKINING && r.valleyTeam == NoTeam;
                if (open)
                {
                    r.valleyTeam = world.valleyRoles.Count(v => v.valleyTeam == Dark) < world.valleyRoles.Count(v => v.valleyTeam == Light) ? Dark : Light;
                    world.valleyRoles.Add(r);
                }
                else
                    s.Error(r.valleyTeam == NoTeam ? NotSigningUp : AlreadySignedUp);
                // The reply is one byte, 0 for a sign-up made.
                ByteArray result = new ByteArray();
                result.WriteByte((byte)(open ? 0 : 1));
                s.Send(ProtoID.W2C_VALLEY_SIGN_UP, result);
            });
            server.On(ProtoID.C2W_VALLEY_RANK, (s, bytes) =>
            {
                Advance(world);
                s.Send(new W2C_VALLEY_RANK
                {
                    rank = world.valleyRoles.OrderByDescending(r => r.valleyWins).ThenBy(r => world.valleyRoles.IndexOf(r))
                        .Select((r, i) => new INFO_VALLEY_RANK { rank = (short)(i + 1), roleName = r.name, win = r.valleyWins, team = r.valleyTeam }).ToList()
                });
            });
        }

        private static DateTime Hour(DateTime day, ENUM_VALLEYTIME hour)
        {
            return day.AddHours((int)hour);
        }

        /// <summary>When the rounds stop: the awarding's minutes before the day's battle completes.</summary>
        private static DateTime FightEnd(DateTime day)
        {
            return Hour(day, ENUM_VALLEYTIME.VALLEYTIME_COMPLETE).AddMinutes(-(int)ENUM_VALLEYTIME.VALLEYTIME_AWARD);
        }

        /// <summary>The state at a time of the day, and when it ends.</summary>
        private static ENUM_VALLEYSTATE State(DateTime now, out DateTime ends)
        {
            DateTime day = now.Date;
            if (now < (ends = Hour(day, ENUM_VALLEYTIME.VALLEYTIME_CECKIN)))
                return ENUM_VALLEYSTATE.VALLEYSTATE_WAITINING;
            if (now < (ends = Hour(day, ENUM_VALLEYTIME.VALLEYTIME_FIGHT)))
                return ENUM_VALLEYSTATE.VALLEYSTATE_CHECKINING;
            if (now < (ends = FightEnd(day)))
                return ENUM_VALLEYSTATE.VALLEYSTATE_FIGHTING;
            if (now < (ends = Hour(day, ENUM_VALLEYTIME.VALLEYTIME_COMPLETE)))
                return ENUM_VALLEYSTATE.VALLEYSTATE_AWARDING;
            ends = Hour(day, ENUM_VALLEYTIME.VALLEYTIME_RESET);
            return ENUM_VALLEYSTATE.VALLEYSTATE_COMPELTED;
        }

        /// <summary>Brings the valley to the clock's time: a new day starts it again, the rounds due are fought, and online roles hear of it.</summary>
        private static void Advance(World world)
        {
            DateTime now = world.valleyClock();
            if (now.Date != world.valleyDay)
            {
                world.valleyDay = now.Date;
                foreach (Role r in world.valleyRoles)
                {
                    r.valleyTeam = NoTeam;
                    r.valleyWins = 0;
                    r.valleyRounds.Clear();
                }
                world.valleyRoles.Clear();
                world.valleyRounds = world.valleyLightWins = world.valleyDarkWins = 0;
            }
            DateTime start = Hour(now.Date, ENUM_VALLEYTIME.VALLEYTIME_FIGHT), end = FightEnd(now.Date);
            int due = now < start ? 0 : (int)((now < end ? now : end - TimeSpan.FromTicks(1)) - start).TotalMinutes / (int)RoundEvery.TotalMinutes + 1;
            List<Role> fought = new List<Role>();
            while (world.valleyRounds < due)
                fought.AddRange(Round(world, world.valleyRounds++));
            DateTime ends;
            byte state = (byte)State(now, out ends);
            bool changed = state != world.valleyState;
            world.valleyState = state;
            foreach (Role r in changed ? world.Roles : fought)
            {
                Session s = world.SessionOf(r);
                if (s == null)
                    continue;
                if (changed)
                    SendInfo(world, s);
                else
                    s.Send(new W2C_VALLEY_ROUND_INFO { Win = r.valleyWins, ligthWin = world.valleyLightWins, darkWin = world.valleyDarkWins, roundInfo = r.valleyRounds.Last() });
            }
        }

        /// <summary>Round n: light role i meets dark role (i + n) mod the dark camp's size, while both camps have roles left; returns the roles that took part.</summary>
        private static List<Role> Round(World world, int n)
        {
            List<Role> light = world.valleyRoles.Where(r => r.valleyTeam == Light).ToList();
            List<Role> dark = world.valleyRoles.Where(r => r.valleyTeam == Dark).ToList();
            dark = dark.Skip(dark.Count == 0 ? 0 : n % dark.Count).Concat(dark.Take(dark.Count == 0 ? 0 : n % dark.Count)).ToList();
            for (int i = 0; i < Math.Max(light.Count, dark.Count); i++)
            {
                if (i >= light.Count || i >= dark.Count)
                {
                    Role alone = i < light.Count ? light[i] : dark[i];
                    alone.valleyRounds.Add(new INFO_VALLEY_ROUND_INFO { result = 2, enemy = "" });
                    continue;
                }
                Role a = light[i], b = dark[i];
                bool aWins = a.BtScore > b.BtScore || a.BtScore == b.BtScore && world.valleyRoles.IndexOf(a) < world.valleyRoles.IndexOf(b);
                Role winner = aWins ? a : b, loser = aWins ? b : a;
                winner.valleyWins++;
                if (winner.valleyTeam == Light) world.valleyLightWins++; else world.valleyDarkWins++;
                winner.valleyRounds.Add(new INFO_VALLEY_ROUND_INFO { result = 1, enemy = loser.name });
                loser.valleyRounds.Add(new INFO_VALLEY_ROUND_INFO { result = 0, enemy = winner.name });
            }
            return light.Concat(dark).ToList();
        }

        private static void SendInfo(World world, Session s)
        {
            Role r = s.role;
            DateTime ends;
            State(world.valleyClock(), out ends);
            s.Send(new W2C_VALLEY_INFO
            {
                state = world.valleyState, time = (int)(ends - DateTime.UnixEpoch).TotalSeconds, team = r.valleyTeam,
                winTeam = world.valleyDarkWins > world.valleyLightWins ? Dark : Light, Win = r.valleyWins,
                ligthWin = world.valleyLightWins, darkWin = world.valleyDarkWins, roundInfo = r.valleyRounds
            });
        }
    }

    public partial class World
    {
        /// <summary>The valley's clock (UTC), its day and state, the roles signed up in order, rounds fought and each camp's wins.</summary>
        public Func<DateTime> valleyClock = () => DateTime.UtcNow;
        public DateTime valleyDay;
        public byte valleyState;
        public List<Role> valleyRoles = new List<Role>();
        public int valleyRounds;
        public short valleyLightWins, valleyDarkWins;
    }

    public partial class Role
    {
        /// <summary>The role's valley camp (Valley.NoTeam when not signed up), its wins and its rounds today.</summary>
        public byte valleyTeam = Valley.NoTeam;
        public short valleyWins;
        public List<INFO_VALLEY_ROUND_INFO> valleyRounds = new List<INFO_VALLEY_ROUND_INFO>();
    }
}
