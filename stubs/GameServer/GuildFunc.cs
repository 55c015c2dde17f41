// Stand-in for the game's server: the guild's buildings and its members' guild skills (GuildFuncInfoWindow,
// GuildFuncUpGradeWindow). A building row of R2CfgGuildBuildingLv (id = series * 1000 + level) goes up to the next
// row for that row's funds, when the guild's level reaches the row's; the master and officers upgrade them. A member
// learns the next R2CfgGuildSkillLv row for the guild gold that the current row's upgradeRes names, up to the level
// of the guild's mage tower (the building series 2).
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using OBRANOR.Config;
using static CommEnum;

namespace GameServer
{
    public partial class Guild
    {
        /// <summary>The R2CfgGuildBuildingLv row id of each building, each series from its level 1 row.</summary>
        public List<short> buildings = R2ConfigBase<int, R2CfgGuildBuildingLv>.dataMap.Where(p => p.Value.lv == 1)
            .Select(p => (short)p.Key).OrderBy(id => id).ToList();
    }

    public partial class Role
    {
        /// <summary>The R2CfgGuildSkillLv row id of each guild skill, each from its level 0 row.</summary>
        public List<short> guildSkills = R2ConfigBase<int, R2CfgGuildSkillLv>.dataMap.Where(p => p.Value.lv == 0)
            .Select(p => (short)p.Key).OrderBy(id => id).ToList();
    }

    public static partial class Guilds
    {
        private const int NotLeader = 4500, NoFunds = 4501, NoGuildGold = 4502, LevelTooLow = 4503, TopLevel = 4507;
        private const int MageTower = (int)ENUM_GUILDBUILDING.GUILDBUILDING_MAGE_TOWER;

        public static void RegisterFuncs(Server server)
        {
            World world = server.world;
            server.On(ProtoID.C2W_GUILD_REQ_BUILDING_INFO, (s, bytes) =>
            {
                Guild g = s.role == null ? null : Of(world, s.role);
                if (g != null)
                    SendBuildings(s, g);
            });
            server.On(ProtoID.C2W_GUILD_REQ_SKILL_INFO, (s, bytes) =>
            {
                if (s.role != null && Of(world, s.role) != null)
                    SendSkills(s);
            });
            server.On(ProtoID.C2W_GUILD_BUILDING_UPGRADE, (s, bytes) => UpgradeBuilding(world, s, Codec.Read<C2W_GUILD_BUILDING_UPGRADE>(bytes).id));
            server.On(ProtoID.C2W_GUILD_UPGRADE_SKILL, (s, bytes) => UpgradeSkill(world, s, Codec.Read<C2W_GUILD_UPGRADE_SKILL>(bytes).gSkillId));
        }

        private static void SendBuildings(Session s, Guild g)
        {
            s.Send(new W2C_GUILD_BUILDING_LIST
            {
                buildings = g.buildings.Select(id => new INFO_GUILD_BUILDING_INFO { id = id, lv = (byte)R2ConfigBase<int, R2CfgGuildBuildingLv>.dataMap[id].lv }).ToList()
            });
        }

        private static void SendSkills(Session s)
        {
            s.Send(new W2C_GUILD_SKILL_LIST
            {
                skills = s.role.guildSkills.Select(id => new INFO_SKILL_ITEM { skillId = id, skillLv = (short)R2ConfigBase<int, R2CfgGuildSkillLv>.dataMap[id].lv }).ToList()
            });
        }

        /// <summary>Building id goes to its next row: the master or an officer asks, the guild's level reaches the row's, the funds pay its price.</summary>
        private static void UpgradeBuilding(World world, Session s, short id)
        {
            Role r = s.role;
            Guild g = r == null ? null : Of(world, r);
            if (g == null || !g.buildings.Contains(id))
                return;
            R2CfgGuildBuildingLv next = R2ConfigBase<int, R2CfgGuildBuildingLv>.dataMap.Get(id + 1);
            if (Error(s, next == null ? TopLevel : g.members[r.id] == (byte)ENUM_GUILDDUTY.GUILDDUTY_MEMBER ? NotLeader
                : g.lv < next.glv ? LevelTooLow : g.fund < next.fund ? NoFunds : 0))
                return;
            g.fund -= next.fund;
            g.buildings[g.buildings.IndexOf(id)] = (short)(id + 1);
            Record(g, r, ENUM_GUILDREC.GUILDREC_BUILDING_UPGRADE, next.cid * 100 + next.lv);
            SendInfo(world, s);
            SendBuildings(s, g);
            s.Send(new W2C_GUILD_OP_RESULT { rs = (byte)ENUM_GUILD.GUILD_BUILDING_UPGRADE_SUCCESS });
        }

        /// <summary>The role's skill id goes to its next row, no higher than the mage tower's level, for the guild gold
        /// of the current row's first upgradeRes entry ("resource,count").</summary>
        private static void UpgradeSkill(World world, Session s, short id)
        {
            Role r = s.role;
            Guild g = r == null ? null : Of(world, r);
            if (g == null || !r.guildSkills.Contains(id))
                return;
            R2CfgGuildSkillLv row = R2ConfigBase<int, R2CfgGuildSkillLv>.dataMap[id], next = R2ConfigBase<int, R2CfgGuildSkillLv>.dataMap.Get(id + 1);
            int cost = next == null ? 0 : int.Parse(row.upgradeRes[0].Split(',')[1]);
            R2CfgGuildBuildingLv tower = g.buildings.Select(b => R2ConfigBase<int, R2CfgGuildBuildingLv>.dataMap[b]).FirstOrDefault(b => b.cid == MageTower);
            if (Error(s, next == null ? TopLevel : tower == null || next.lv > tower.lv ? LevelTooLow : Gold(g, r.id) < cost ? NoGuildGold : 0))
                return;
            g.gold[r.id] = Gold(g, r.id) - cost;
            r.guildSkills[r.guildSkills.IndexOf(id)] = (short)(id + 1);
            s.Send(new W2C_GUILDGOLD_UPDATE { balance = Gold(g, r.id) });
            SendSkills(s);
            s.Send(new W2C_GUILD_OP_RESULT { rs = (byte)ENUM_GUILD.GUILD_SKILL_UPGRADE_SUCCESS });
        }
    }
}
