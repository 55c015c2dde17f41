// Stand-in for the game's server: the guild stage (GuildStageMainWindow, from the trials hub). The guild fights its
// R2CfgGuildCopy maps in order: a challenge deals the role's battle score to the monsters still standing (their
// R2CfgMonster max hp), the one that fells the last passes the map for the guild and opens the next. A challenge pays
// the map's baseNum guild gold (firstKillRate times for the passing one) and its otherAward gold; a passed map is
// swept for diamonds. Each role has two challenges a day and buys more for diamonds; the rank orders the guilds by
// the furthest map passed.
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public partial class Guild
    {
        /// <summary>The furthest R2CfgGuildCopy map passed (0: none), and the hp left of the next map's monsters.</summary>
        public short passMapId;
        public List<INFO_GUILD_COPY_MAP_MER_INFO> copyMers;
        /// <summary>Who passed each map, and when.</summary>
        public Dictionary<short, KeyValuePair<Role, int>> firstKills = new Dictionary<short, KeyValuePair<Role, int>>();
    }

    public partial class Role
    {
        public byte guildCopyLeft = Guilds.CopyFreeTimes, guildCopyBuys;
        public HashSet<short> guildCopyFought = new HashSet<short>();
    }

    public static partial class Guilds
    {
        public const byte CopyFreeTimes = 2;
        private const int CopyBuyCost = 20, CopySweepCost = 10;
        private const int NoChallenges = 4504, MapPassed = 4505, MapNotPassed = 4506;

        public static void RegisterStage(Server server)
        {
            World world = server.world;
            world.newDay.Add(r => { r.guildCopyLeft = CopyFreeTimes; r.guildCopyBuys = 0; });
            server.On(ProtoID.C2W_GUILD_COPY_INFO, (s, bytes) =>
            {
                Guild g = s.role == null ? null : Of(world, s.role);
                if (g != null)
                    SendCopy(s, g, Codec.Read<C2W_GUILD_COPY_INFO>(bytes).mapId);
            });
            server.On(ProtoID.C2W_GUILD_COPY_MAP_LIST, (s, bytes) =>
            {
                Guild g = s.role == null ? null : Of(world, s.role);
                if (g != null)
                    s.Send(new W2C_GUILD_COPY_MAP_LIST { map = Maps().Where(m => m <= Open(g)).Select(m => new INFO_MAP_PASS_INFO { mapId = m }).ToList() });
            });
            server.On(ProtoID.C2W_GUILD_COPY_CHALLENGE, (s, bytes) => Challenge(world, s, Codec.Read<C2W_GUILD_COPY_CHALLENGE>(bytes)));
            server.On(ProtoID.C2W_GUILD_COPY_BUY, (s, bytes) =>
            {
                Role r = s.role;
                Guild g = r == null ? null : Of(world, r);
                if (g == null || Error(s, r.diamond < CopyBuyCost ? NotEnoughDiamond : 0))
                    return;
                r.diamond -= CopyBuyCost;
                r.guildCopyBuys++;
                r.guildCopyLeft++;
                s.Send(new W2C_DIAMOND_UPDATE { op = ProtoID.C2W_GUILD_COPY_BUY, val = -CopyBuyCost, balance = r.diamond });
                SendCopy(s, g, Codec.Read<C2W_GUILD_COPY_BUY>(bytes).mapId);
            });
            server.On(ProtoID.C2W_GUILD_COPY_RANK, (s, bytes) => s.Send(new W2C_GUILD_COPY_RANK
            {
                guilds = world.guilds.Where(g => g.passMapId > 0).OrderByDescending(g => g.passMapId).ThenBy(g => g.firstKills[g.passMapId].Value)
                    .Select(g => new INFO_GUILD_COPY_RANK_INFO { guildId = g.id, maxMap = g.passMapId, playName = g.firstKills[g.passMapId].Key.name }).ToList()
            }));
        }

        private static IEnumerable<short> Maps()
        {
            return R2ConfigBase<int, R2CfgGuildCopy>.dataMap.Keys.Select(k => (short)k).OrderBy(k => k);
        }

        /// <summary>The map the guild fights now: the first one not passed, or the last when all are.</summary>
        private static short Open(Guild g)
        {
            return Maps().Where(m => m > g.passMapId).DefaultIfEmpty(Maps().Last()).First();
        }

        /// <summary>The monsters of map at full hp.</summary>
        private static List<INFO_GUILD_COPY_MAP_MER_INFO> Monsters(short map)
        {
            return R2ConfigBase<int, R2CfgGuildCopy>.dataMap[map].monsters.Select(id => new INFO_GUILD_COPY_MAP_MER_INFO
            {
                merId = (short)id,
                hp = (R2ConfigBase<int, R2CfgMonster>.dataMap[id].attr ?? new List<string>()).Select(a => a.Split(','))
                    .Where(a => a[0] == ((int)AttrEnum.ATTR_MAXHP).ToString()).Sum(a => int.Parse(a[1]))
            }).ToList();
        }

        /// <summary>The hp left of map's monsters: none on a passed map, the guild's on the open one.</summary>
        private static List<INFO_GUILD_COPY_MAP_MER_INFO> Mers(Guild g, short map)
        {
            if (map <= g.passMapId)
                return Monsters(map).Select(m => new INFO_GUILD_COPY_MAP_MER_INFO { merId = m.merId }).ToList();
            if (g.copyMers == null)
                g.copyMers = Monsters(map);
            return g.copyMers;
        }

        /// <summary>Map (the open one for 0 or a map not open yet), its monsters, who passed it, and the role's challenges.</summary>
        private static void SendCopy(Session s, Guild g, short map)
        {
            Role r = s.role;
            if (map <= 0 || map > Open(g) || !R2ConfigBase<int, R2CfgGuildCopy>.dataMap.ContainsKey(map))
                map = Open(g);
            KeyValuePair<Role, int> first;
            g.firstKills.TryGetValue(map, out first);
            s.Send(new W2C_GUILD_COPY_INFO
            {
                mapId = map, firstRoleId = (short)(first.Key == null ? 0 : first.Key.id), firstRoleName = first.Key == null ? "" : first.Key.name,
                firstTime = first.Value, freeTimes = r.guildCopyLeft, diamond = CopySweepCost,
                firstRate = (byte)R2ConfigBase<int, R2CfgGuildCopy>.dataMap[map].firstKillRate, mers = Mers(g, map), guildId = g.id,
                fighting = (byte)(r.guildCopyFought.Contains(map) ? 1 : 0), passMapId = g.passMapId, guildCopyHadBuy = r.guildCopyBuys
            });
        }

        /// <summary>A challenge (ikill 0) of the open map, or a sweep (ikill 1) of a passed one for diamonds; each uses one of the role's challenges.</summary>
        private static void Challenge(World world, Session s, C2W_GUILD_COPY_CHALLENGE msg)
        {
            Role r = s.role;
            Guild g = r == null ? null : Of(world, r);
            R2CfgGuildCopy copy = R2ConfigBase<int, R2CfgGuildCopy>.dataMap.Get(msg.mapId);
            if (g == null || copy == null || msg.mapId > Open(g))
                return;
            bool sweep = msg.ikill == 1, passed = msg.mapId <= g.passMapId;
            if (Error(s, sweep ? (!passed ? MapNotPassed : r.guildCopyLeft == 0 ? NoChallenges : r.diamond < CopySweepCost ? NotEnoughDiamond : 0)
                : passed ? MapPassed : r.guildCopyLeft == 0 ? NoChallenges : 0))
                return;
            r.guildCopyLeft--;
            r.guildCopyFought.Add(msg.mapId);
            int guildGold = copy.baseNum;
            if (sweep)
            {
                r.diamond -= CopySweepCost;
                s.Send(new W2C_DIAMOND_UPDATE { op = ProtoID.C2W_GUILD_COPY_CHALLENGE, val = -CopySweepCost, balance = r.diamond });
            }
            else
            {
                int damage = r.BtScore;
                foreach (INFO_GUILD_COPY_MAP_MER_INFO mer in Mers(g, msg.mapId).Where(m => m.hp > 0))
                {
                    int hit = System.Math.Min(damage, mer.hp);
                    mer.hp -= hit;
                    damage -= hit;
                }
                if (g.copyMers.All(m => m.hp == 0))
                {
                    guildGold *= copy.firstKillRate;
                    g.passMapId = msg.mapId;
                    g.firstKills[msg.mapId] = new KeyValuePair<Role, int>(r, World.Now());
                    g.copyMers = null;
                }
            }
            g.gold[r.id] = Gold(g, r.id) + guildGold;
            s.Send(new W2C_GUILDGOLD_UPDATE { balance = Gold(g, r.id) });
            string[] award = copy.otherAward[0].Split(',');
            W2C_GUILD_COPY_CHALLENGE result = new W2C_GUILD_COPY_CHALLENGE { mapId = msg.mapId, itemId = short.Parse(award[0]), num = byte.Parse(award[1]), guildgold = guildGold };
            Awards.Give(world, s, result.itemId, result.num, ProtoID.C2W_GUILD_COPY_CHALLENGE);
            s.Send(result);
            SendCopy(s, g, msg.mapId);
        }
    }
}
