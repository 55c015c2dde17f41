// Stand-in for the game's server: the one in-memory world, accounts and their roles, built from the
// client's own tables (Resources/Data through R2ConfigBase) where a table gives the starting state.
using System;
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public partial class Role
    {
        public int id;
        public string account;
        public string name;
        public byte career;
        public byte sex;
        public byte viplv;
        public short lv = 1;
        public long expr;
        public long gold;
        public int diamond;
        public short curMapId;
        public short maxMapId;
        public string sign = "";
        public short bagCapacity = 50;
        public List<INFO_EQUIP> equips = new List<INFO_EQUIP>();
        public List<INFO_ITEM> items = new List<INFO_ITEM>();
        public List<INFO_SKILL_ITEM> skills = new List<INFO_SKILL_ITEM>();
        public List<short> skillSeq = new List<short>();
        /// <summary>Skill experience, spent on skill levels; the cast order of each battle mode but the boss's (skillSeq), by SkillGridType (Skills.cs).</summary>
        public int skillExp;
        public Dictionary<byte, List<short>> skillOrders = new Dictionary<byte, List<short>>();
        public List<INFO_ATTR> attrs = new List<INFO_ATTR>();
        public List<INFO_MERCENARY> mercenaries = new List<INFO_MERCENARY>();
        public List<INFO_MERCENARY_SLOT> slots = new List<INFO_MERCENARY_SLOT>();
        public List<int> friends = new List<int>();
        public List<int> friendRequests = new List<int>();
        public List<INFO_MAIL_SYSTEM> systemMail = new List<INFO_MAIL_SYSTEM>();
        public List<INFO_MAIL_PERSONAL> personalMail = new List<INFO_MAIL_PERSONAL>();
        public Dictionary<short, short> dailyDone = new Dictionary<short, short>();
        public Dictionary<short, short> newbieDone = new Dictionary<short, short>();
        /// <summary>Growth task steps whose reward was taken, by their row key (task * 100 + step).</summary>
        public HashSet<int> growthClaimed = new HashSet<int>();
        public short guideId = -1, guideStep = -1;
        public byte lotteryFree = 1, lotteryFirst = 1;
        public short lotteryLuck;
        public int lastLotteryFree;
        public byte featherRequests, featherGets, featherReplies;
        public List<INFO_MER_EXPLORE_ING> exploreWait = new List<INFO_MER_EXPLORE_ING>();
        public List<INFO_MER_EXPLORE_ING> exploreDo = new List<INFO_MER_EXPLORE_ING>();
        public long exploreRefreshTs;
        public int lastLogout;
        public byte freeGoldLeft = 2, paidGoldLeft = 10;
        public byte hellLeft = 3, hellLost, hellBuys;
        public short hellFloor;
        public byte dayCheckIn, monthCheckIn, hadCheckInDay, hadCheckInMonth;
        /// <summary>The UTC day the check-in flags above belong to (CheckIn.cs).</summary>
        public DateTime checkInDate;
        /// <summary>Buys of each world shop row (R2CfgShopNewWorld key).</summary>
        public Dictionary<int, byte> worldShopBought = new Dictionary<int, byte>();
        /// <summary>King task points (W2C_KING_TASK.integral), which rank list 10 orders by.</summary>
        public int kingIntegral;
        /// <summary>Arena challenges left, challenges bought, and the squad that defends its place.</summary>
        public short arenaTimes = 5, arenaBuys;
        public byte arenaQue;
        /// <summary>Pay orders issued and not paid: order id to R2CfgPay product.</summary>
        public Dictionary<string, int> openOrders = new Dictionary<string, int>();
        /// <summary>The UTC day that the daily counts belong to (World.Today).</summary>
        public DateTime day = DateTime.UtcNow.Date;

        public int BtScore { get { return attrs.Sum(a => a.attrVal); } }
    }

    public partial class World
    {
        public readonly int serverId;
        /// <summary>Most feathers a role asks for, gives and answers a day.</summary>
        public const byte FeatherMax = 5;
        /// <summary>Teams a new role may have exploring at once.</summary>
        public const byte ExploreDoMax = 3;
        private readonly Dictionary<string, Role> roles = new Dictionary<string, Role>();
        private int nextRoleId = 10001;
        private int nextGuid = 1;

        /// <summary>The latest world chat messages, oldest first (Chat.cs).</summary>
        public readonly List<W2C_CHAT> chatHistory = new List<W2C_CHAT>();
        /// <summary>The arena ranking, first place first: roles join at the end when they first open the arena.</summary>
        public List<Role> arena = new List<Role>();
        /// <summary>The guilds, in the order they were founded (Guild.cs).</summary>
        public readonly List<Guild> guilds = new List<Guild>();

        /// <summary>What each area starts again on a role's new UTC day: gold buys, arena challenges, hell tries, daily tasks.</summary>
        public readonly List<Action<Role>> newDay = new List<Action<Role>>();

        /// <summary>Starts the role's daily counts again once its day is over; the server calls it before each request.</summary>
        public void Today(Role role)
        {
            if (role.day == DateTime.UtcNow.Date)
                return;
            role.day = DateTime.UtcNow.Date;
            foreach (Action<Role> reset in newDay)
                reset(role);
        }

        public World(int serverId)
        {
            this.serverId = serverId;
        }

        public Role Find(string account)
        {
            Role role;
            return account != null && roles.TryGetValue(account, out role) ? role : null;
        }

        public IEnumerable<Role> Roles { get { return roles.Values; } }

        public Role FindById(int id)
        {
            return roles.Values.FirstOrDefault(r => r.id == id);
        }

        public Role FindByName(string name)
        {
            return roles.Values.FirstOrDefault(r => r.name == name);
        }

        public int NewGuid()
        {
            return nextGuid++;
        }

        /// <summary>A new role: on the first map of the map table with none passed (maxMapId 0), its career's skills from the hero table,
        /// its base attributes, and one team of empty mercenary slots.</summary>
        public Role Create(string account, string name, byte career, byte sex)
        {
            Role role = new Role { id = nextRoleId++, account = account, name = name, career = career, sex = sex };
            role.curMapId = FirstMap();
            R2CfgHero hero;
            if (R2ConfigBase<int, R2CfgHero>.dataMap.TryGetValue(career, out hero) && hero.skillList != null)
            {
                foreach (int id in hero.skillList)
                {
                    R2CfgSkill skill;
                    if (!R2ConfigBase<int, R2CfgSkill>.dataMap.TryGetValue(id, out skill) || skill.openLv > role.lv)
                        continue;
                    role.skills.Add(new INFO_SKILL_ITEM { skillId = (short)id, skillLv = 1 });
                    role.skillSeq.Add((short)id);
                }
            }
            UpdateAttrs(role);
            role.slots.AddRange(Mercenaries.NewTeam(1));
            role.exploreWait = ExploreTasks(role);
            role.exploreRefreshTs = Now();
            roles[account] = role;
            return role;
        }

        /// <summary>The first map of the map table (the one with no map before it).</summary>
        public static short FirstMap()
        {
            R2CfgMap first = R2ConfigBase<int, R2CfgMap>.dataMap.Values
                .Where(m => m.preId == null || m.preId.Count == 0).OrderBy(m => m.mapId).FirstOrDefault();
            return (short)(first != null ? first.mapId : 1);
        }

        /// <summary>The base attributes of a career at a level: the main stat of the career grows faster; worn pieces add their main
        /// attributes at their strengthening rate, their base attributes and their gems' attributes; then what those give (Converted).</summary>
        public static void UpdateAttrs(Role role)
        {
            int lv = role.lv;
            role.attrs = new List<INFO_ATTR>
            {
                new INFO_ATTR { attrId = (byte)AttrEnum.ATTR_STR, attrVal = (role.career == 1 ? 10 : 5) + lv * (role.career == 1 ? 3 : 1) },
                new INFO_ATTR { attrId = (byte)AttrEnum.ATTR_AGI, attrVal = (role.career == 2 ? 10 : 5) + lv * (role.career == 2 ? 3 : 1) },
                new INFO_ATTR { attrId = (byte)AttrEnum.ATTR_INT, attrVal = (role.career == 3 ? 10 : 5) + lv * (role.career == 3 ? 3 : 1) },
                new INFO_ATTR { attrId = (byte)AttrEnum.ATTR_MAXHP, attrVal = 100 + lv * 20 },
                new INFO_ATTR { attrId = (byte)AttrEnum.ATTR_ATT_MIN, attrVal = 8 + lv * 2 },
                new INFO_ATTR { attrId = (byte)AttrEnum.ATTR_ATT_MAX, attrVal = 12 + lv * 3 },
            };
            foreach (INFO_EQUIP e in role.equips.Where(e => e.roleId == role.id))
            {
                R2CfgItem item = R2ConfigBase<int, R2CfgItem>.dataMap[e.itemId];
                float rate = Gems.StrenRate(e.strenLv, item.quality);
                AddAttr(role, item.mainAttrID1, (int)Math.Floor(item.mainAttrVal1 * rate));
                AddAttr(role, item.mainAttrID2, (int)Math.Floor(item.mainAttrVal2 * rate));
                foreach (INFO_ATTR a in e.rdmAttrs)
                    AddAttr(role, a.attrId, a.attrVal);
                foreach (short gem in e.gem.Where(g => g != 0))
                    AddAttr(role, R2ConfigBase<int, R2CfgItem>.dataMap[gem].mainAttrID1, R2ConfigBase<int, R2CfgItem>.dataMap[gem].mainAttrVal1);
            }
            foreach (SingleAtt a in Converted(role.attrs, role.career))
                AddAttr(role, (int)a.Key, (int)a.Value);
        }

        /// <summary>What the whole strength, agility, intelligence and stamina give a career besides (the client's AttrData.AttConvert).</summary>
        public static List<SingleAtt> Converted(List<INFO_ATTR> attrs, int career)
        {
            return attrs.SelectMany(a => AttrData.AttConvert(career, new SingleAtt { Key = (AttrEnum)a.attrId, Value = a.attrVal }).Skip(1)).ToList();
        }

        /// <summary>Adds a worn piece's attribute value to the role's.</summary>
        private static void AddAttr(Role role, int id, int val)
        {
            if (id == 0 || val == 0)
                return;
            INFO_ATTR attr = role.attrs.FirstOrDefault(a => a.attrId == id);
            if (attr == null)
                role.attrs.Add(attr = new INFO_ATTR { attrId = (byte)id });
            attr.attrVal += val;
        }

        /// <summary>The explore tasks of the table open at the role's level, waiting to be taken; the n-th task of a
        /// level asks what the n-th requirement row of that level asks (R2CfgMerExploreRequire taskLv), in turn.</summary>
        public List<INFO_MER_EXPLORE_ING> ExploreTasks(Role role)
        {
            return R2ConfigBase<int, R2CfgMerExplore>.dataMap.Values.Where(t => t.lv <= role.lv).OrderBy(t => t.taskId).GroupBy(t => t.lv)
                .SelectMany(level =>
                {
                    List<int> reqs = R2ConfigBase<int, R2CfgMerExploreRequire>.dataMap.Values.Where(q => q.taskLv == level.Key).Select(q => q.reqId).OrderBy(q => q).ToList();
                    return level.Select((t, n) => new INFO_MER_EXPLORE_ING
                    {
                        taskId = (short)t.taskId, reqId = (short)(reqs.Count == 0 ? 0 : reqs[n % reqs.Count]), avgStar = 1, avgLv = (byte)Math.Min(255, (int)role.lv)
                    });
                }).ToList();
        }

        public double AverageLevel()
        {
            return roles.Count == 0 ? 1 : roles.Values.Average(r => r.lv);
        }

        /// <summary>The session each account is logged in with; a new login replaces the old one.</summary>
        private readonly Dictionary<string, Session> online = new Dictionary<string, Session>();

        /// <summary>Marks account online in session and returns the session it replaces, or null.</summary>
        public Session Join(string account, Session session)
        {
            Session old;
            online.TryGetValue(account, out old);
            online[account] = session;
            Role role = Find(account);
            if (role != null)
                role.lastLogout = 0;
            return old == session ? null : old;
        }

        /// <summary>The session account is logged in with, or null.</summary>
        public Session Online(string account)
        {
            Session session;
            return account != null && online.TryGetValue(account, out session) ? session : null;
        }

        /// <summary>The session role is online with, or null.</summary>
        public Session SessionOf(Role role)
        {
            Session session = Online(role.account);
            return session != null && session.role == role ? session : null;
        }

        public void Leave(Session session)
        {
            if (session.account != null && online.TryGetValue(session.account, out Session current) && current == session)
                online.Remove(session.account);
            if (session.role != null)
                session.role.lastLogout = Now();
            session.role = null;
        }

        public static int Now()
        {
            return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }
    }
}
