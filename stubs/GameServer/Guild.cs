// Stand-in for the game's server: the world's guilds. A role founds one for the R2cfgCommon
// "GUILD_CREATE_COST" diamonds, joins one that has room (accepted at once), signs in and donates
// (R2CfgGuildDonateType) once a day, leaves it; the guild list, the summary and the member list are read from the world's guilds.
// The guild keeps a record of these events (the newest R2cfgCommon "GUILD_MAX_REC_CNT"), sent from a given time on.
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using OBRANOR.Config;
using static CommEnum;

namespace GameServer
{
    public partial class Guild
    {
        public int id;
        public string name;
        public int lv = 1;
        public int flag;
        public long expr;
        public int fund;
        public string bulletin = "";
        /// <summary>Member role ids to their duty (ENUM_GUILDDUTY), in the order they joined.</summary>
        public Dictionary<int, byte> members = new Dictionary<int, byte>();
        /// <summary>Each member's guild gold, and the day (days since 1970) each member last signed in.</summary>
        public Dictionary<int, int> gold = new Dictionary<int, int>(), signedDay = new Dictionary<int, int>();
        /// <summary>The day each member last donated (once a day).</summary>
        public Dictionary<int, int> donatedDay = new Dictionary<int, int>();
        /// <summary>The guild's events, oldest first.</summary>
        public List<INFO_GUILD_GREC> records = new List<INFO_GUILD_GREC>();

        /// <summary>The level's R2CfgGuildLv places, and the apartment's (building series 1) extra places.</summary>
        public int Limit
        {
            get
            {
                R2CfgGuildLv row;
                return (R2ConfigBase<int, R2CfgGuildLv>.dataMap.TryGetValue(lv, out row) ? row.baseMemCnt : 0)
                    + buildings.Select(b => R2ConfigBase<int, R2CfgGuildBuildingLv>.dataMap[b]).Where(b => b.cid == (int)ENUM_GUILDBUILDING.GUILDBUILDING_APARTMENT).Sum(b => b.effect);
            }
        }
    }

    public static partial class Guilds
    {
        /// <summary>What a sign-in adds to the guild's funds and experience and the member's guild gold (the client's tip says 100 each).</summary>
        private const int SignIn = 100;
        private const int NotEnoughGold = 1003, NotEnoughDiamond = 1004, InGuild = 2401, NameTaken = 2402, Full = 2403;

        public static void Register(Server server)
        {
            World world = server.world;
            Server.Handler login = server.Registered(ProtoID.C2G_PLAYER_LOGIN);
            server.On(ProtoID.C2G_PLAYER_LOGIN, (s, bytes) =>
            {
                login(s, bytes);
                if (s.role != null && Of(world, s.role) != null)
                {
                    SendInfo(world, s);
                    s.Send(new W2C_GUILDGOLD_UPDATE { balance = Gold(Of(world, s.role), s.role.id) });
                }
            });
            server.On(ProtoID.C2W_GUILD_REQ_LIST, (s, bytes) =>
            {
                Codec.Read<C2W_GUILD_REQ_LIST>(bytes);
                s.Send(new W2C_GUILD_RET_GUILD_LIST
                {
                    infoList = world.guilds.Select(g => new INFO_GUILD_BRIEF_INFO
                    {
                        gid = g.id, lv = (byte)g.lv, name = g.name, mCnt = (byte)g.members.Count, mLimit = (byte)g.Limit
                    }).ToList()
                });
            });
            server.On(ProtoID.C2W_GUILD_CREATE, (s, bytes) => Create(world, s, Codec.Read<C2W_GUILD_CREATE>(bytes)));
            server.On(ProtoID.C2W_GUILD_JOIN, (s, bytes) =>
            {
                Guild g = world.guilds.Find(x => x.id == Codec.Read<C2W_GUILD_JOIN>(bytes).gid);
                if (g == null || s.role == null)
                    return;
                if (Error(s, Of(world, s.role) != null ? InGuild : g.members.Count >= g.Limit ? Full : 0))
                    return;
                g.members[s.role.id] = (byte)ENUM_GUILDDUTY.GUILDDUTY_MEMBER;
                Record(g, s.role, ENUM_GUILDREC.GUILDREC_JOIN, 0);
                Tell(world, g, s.role, 0);
                SendInfo(world, s);
                s.Send(new W2C_GUILD_OP_RESULT { rs = (byte)ENUM_GUILD.GUILD_JOIN_SUCCESS });
            });
            server.On(ProtoID.C2W_GUILD_LEAVE, (s, bytes) =>
            {
                Guild g = s.role == null ? null : Of(world, s.role);
                if (g == null)
                    return;
                bool master = g.members[s.role.id] == (byte)ENUM_GUILDDUTY.GUILDDUTY_MASTER;
                Record(g, s.role, ENUM_GUILDREC.GUILDREC_LEAVE, 0);
                g.members.Remove(s.role.id);
                if (g.members.Count == 0)
                    world.guilds.Remove(g);
                else if (master)
                    g.members[g.members.Keys.First()] = (byte)ENUM_GUILDDUTY.GUILDDUTY_MASTER;
                Tell(world, g, s.role, 1);
                s.Send(new W2C_GUILD_OP_RESULT { rs = (byte)ENUM_GUILD.GUILD_LEAVE_SUCCESS });
            });
            server.On(ProtoID.C2W_GUILD_SIGN_IN, (s, bytes) =>
            {
                Guild g = s.role == null ? null : Of(world, s.role);
                int day = World.Now() / 86400, last;
                if (g == null || g.signedDay.TryGetValue(s.role.id, out last) && last == day)
                    return;
                g.signedDay[s.role.id] = day;
                Record(g, s.role, ENUM_GUILDREC.GUILDREC_SIGN, 0);
                g.fund += SignIn;
                AddExpr(g, SignIn);
                g.gold[s.role.id] = Gold(g, s.role.id) + SignIn;
                s.Send(new W2C_GUILDGOLD_UPDATE { balance = Gold(g, s.role.id) });
                SendInfo(world, s);
                s.Send(new W2C_GUILD_OP_RESULT { rs = (byte)ENUM_GUILD.GUILD_SIGN_IN_SUCCESS });
            });
            server.On(ProtoID.C2W_GUILD_DONATE, (s, bytes) => Donate(world, s, Codec.Read<C2W_GUILD_DONATE>(bytes).id));
            server.On(ProtoID.C2W_GUILD_REQ_INFO, (s, bytes) => { if (s.role != null) SendInfo(world, s); });
            server.On(ProtoID.C2W_GUILD_REQ_GREC, (s, bytes) =>
            {
                Guild g = s.role == null ? null : Of(world, s.role);
                int since = Codec.Read<C2W_GUILD_REQ_GREC>(bytes).timestamp;
                if (g != null)
                    s.Send(new W2C_GUILD_RET_GREC { recs = g.records.Where(rec => rec.timestamp > since).ToList() });
            });
            server.On(ProtoID.C2W_GUILD_REQ_MEMBER_LIST, (s, bytes) =>
            {
                Guild g = s.role == null ? null : Of(world, s.role);
                s.Send(new W2C_GUILD_MEMBER_LIST { mList = g == null ? new List<INFO_GUILD_MEMBER_INFO>() : g.members.Keys.Select(id => Member(world, g, id)).ToList() });
            });
        }

        /// <summary>Founds a guild with the role as its master, for the table's price in diamonds.</summary>
        private static void Create(World world, Session s, C2W_GUILD_CREATE msg)
        {
            Role r = s.role;
            string name = (msg.name ?? "").Trim();
            if (r == null || name.Length == 0)
                return;
            int cost = int.Parse(R2ConfigBase<string, R2cfgCommon>.dataMap["GUILD_CREATE_COST"].value);
            if (Error(s, Of(world, r) != null ? InGuild : world.guilds.Any(g => g.name == name) ? NameTaken : r.diamond < cost ? NotEnoughDiamond : 0))
                return;
            r.diamond -= cost;
            s.Send(new W2C_DIAMOND_UPDATE { op = ProtoID.C2W_GUILD_CREATE, val = -cost, balance = r.diamond });
            Guild guild = new Guild { id = world.guilds.Count == 0 ? 1 : world.guilds.Max(g => g.id) + 1, name = name, flag = msg.flag };
            guild.members[r.id] = (byte)ENUM_GUILDDUTY.GUILDDUTY_MASTER;
            world.guilds.Add(guild);
            SendInfo(world, s);
            s.Send(new W2C_GUILD_OP_RESULT { rs = (byte)ENUM_GUILD.GUILD_CREATE_SUCCESS });
        }

        /// <summary>A donation of R2CfgGuildDonateType row id, once a day: its price in gold or diamonds
        /// buys its funds, guild experience and the member's guild gold.</summary>
        private static void Donate(World world, Session s, int id)
        {
            Role r = s.role;
            Guild g = r == null ? null : Of(world, r);
            R2CfgGuildDonateType row;
            int day = World.Now() / 86400, last;
            if (g == null || !R2ConfigBase<int, R2CfgGuildDonateType>.dataMap.TryGetValue(id, out row) || r.viplv < row.viplv
                || g.donatedDay.TryGetValue(r.id, out last) && last == day)
                return;
            if (Error(s, row.diamond > 0 ? (r.diamond < row.diamond ? NotEnoughDiamond : 0) : r.gold < row.gold ? NotEnoughGold : 0))
                return;
            if (row.diamond > 0)
            {
                r.diamond -= row.diamond;
                s.Send(new W2C_DIAMOND_UPDATE { op = ProtoID.C2W_GUILD_DONATE, val = -row.diamond, balance = r.diamond });
            }
            else
            {
                r.gold -= row.gold;
                s.Send(new W2C_GOLD_UPDATE { op = ProtoID.C2W_GUILD_DONATE, val = -row.gold, balance = r.gold });
            }
            g.donatedDay[r.id] = day;
            if (row.diamond > 0)
                Record(g, r, ENUM_GUILDREC.GUILDREC_DONATE_DIAMOND, row.diamond);
            else
                Record(g, r, ENUM_GUILDREC.GUILDREC_DONATE_GOLD, row.gold);
            g.fund += row.fund;
            AddExpr(g, row.gExpr);
            g.gold[r.id] = Gold(g, r.id) + row.guildGold;
            s.Send(new W2C_GUILDGOLD_UPDATE { balance = Gold(g, r.id) });
            SendInfo(world, s);
            s.Send(new W2C_GUILD_OP_RESULT { rs = (byte)ENUM_GUILD.GUILD_DONATE_SUCCESS });
        }

        /// <summary>Experience raises the level while the R2CfgGuildLv row of the level asks no more and a next row exists.</summary>
        private static void AddExpr(Guild g, int expr)
        {
            g.expr += expr;
            R2CfgGuildLv row;
            while (R2ConfigBase<int, R2CfgGuildLv>.dataMap.TryGetValue(g.lv, out row) && g.expr >= row.expr
                && R2ConfigBase<int, R2CfgGuildLv>.dataMap.ContainsKey(g.lv + 1))
            {
                g.expr -= row.expr;
                g.lv++;
            }
        }

        /// <summary>Keeps an event of who (with the duty held) in the guild's record, dropping the oldest past the table's count. Each
        /// event is at least a second after the one before, so that a client that holds the newest is sent those after it.</summary>
        private static void Record(Guild g, Role who, ENUM_GUILDREC op, int param)
        {
            byte duty;
            g.members.TryGetValue(who.id, out duty);
            int at = System.Math.Max(World.Now(), g.records.Count == 0 ? 0 : g.records[g.records.Count - 1].timestamp + 1);
            g.records.Add(new INFO_GUILD_GREC { timestamp = at, op = (byte)op, name = who.name, duty = duty, param = param });
            int max = int.Parse(R2ConfigBase<string, R2cfgCommon>.dataMap["GUILD_MAX_REC_CNT"].value);
            if (g.records.Count > max)
                g.records.RemoveRange(0, g.records.Count - max);
        }

        private static int Gold(Guild g, int id)
        {
            int v;
            return g.gold.TryGetValue(id, out v) ? v : 0;
        }

        private static bool Error(Session s, int code)
        {
            if (code != 0)
                s.Error(code);
            return code != 0;
        }

        public static Guild Of(World world, Role r)
        {
            return world.guilds.Find(g => g.members.ContainsKey(r.id));
        }

        /// <summary>The role's guild summary; a role without a guild gets guild id 0.</summary>
        private static void SendInfo(World world, Session s)
        {
            Guild g = Of(world, s.role);
            if (g == null)
            {
                s.Send(new W2C_GUILD_BASIC_INFO { name = "", bulletin = "" });
                return;
            }
            s.Send(new W2C_GUILD_BASIC_INFO
            {
                gid = g.id, lv = g.lv, duty = g.members[s.role.id], name = g.name, mCnt = g.members.Count, mLimit = g.Limit,
                curExpr = g.expr, bulletin = g.bulletin, flag = g.flag, fund = g.fund,
                isSignIn = (byte)(g.signedDay.TryGetValue(s.role.id, out int day) && day == World.Now() / 86400 ? 1 : 0),
                isDonated = (byte)(g.donatedDay.TryGetValue(s.role.id, out int given) && given == World.Now() / 86400 ? 1 : 0)
            });
        }

        private static INFO_GUILD_MEMBER_INFO Member(World world, Guild g, int id)
        {
            Role r = world.FindById(id);
            byte duty;
            g.members.TryGetValue(id, out duty);
            return new INFO_GUILD_MEMBER_INFO
            {
                pid = r.id, lv = r.lv, career = r.career, sex = r.sex, name = r.name, btScore = r.BtScore, guildGold = Gold(g, id), duty = duty,
                state = (byte)(world.SessionOf(r) != null ? ENUM_GUILDMEM_ST.ENUM_GUILDMEM_ST_ONLINE : ENUM_GUILDMEM_ST.ENUM_GUILDMEM_ST_OFFLINE)
            };
        }

        /// <summary>Tells the other online members that who joined (isLeave 0) or left (1).</summary>
        private static void Tell(World world, Guild g, Role who, byte isLeave)
        {
            INFO_GUILD_MEMBER_INFO info = Member(world, g, who.id);
            foreach (int id in g.members.Keys.Where(id => id != who.id))
            {
                Session other = world.SessionOf(world.FindById(id));
                if (other != null)
                    other.Send(new W2C_GUILD_MEMBER_UPDATE { isLeave = isLeave, member = info });
            }
        }
    }
}
