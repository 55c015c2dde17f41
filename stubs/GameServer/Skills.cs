// Stand-in for the game's server: skills (the town's SkillBtn): levels raised for skill experience by
// the R2CfgSkillLevel rows, and one cast order per battle mode (SkillGridType 1 boss .. 4 tame fight).
using System;
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public static class Skills
    {
        /// <summary>Error codes (W2C_SERVER_ERROR, the client shows the text "err" + code).</summary>
        private const int NotEnoughExp = 1701, RoleLvLow = 1702, MaxLv = 1703, NoSuchSkill = 1704;
        private const byte Boss = 1;

        /// <summary>The skill info carries each mode's own order, after the skill experience.</summary>
        public static void Register(Server server)
        {
            server.On(ProtoID.C2W_SKILL_INFO, (s, bytes) =>
            {
                Role r = s.role;
                s.Send(new W2C_SKILL_EXPR_UPDATE { balance = (short)Math.Min(r.skillExp, short.MaxValue) });
                s.Send(new W2C_SKILL_INFO
                {
                    skillSpecLv = SpecLv(r), skills = r.skills, pve = Order(r, 1), pvpAtt = Order(r, 2), pvpDef = Order(r, 3), gBattle = Order(r, 4)
                });
            });
            server.On(ProtoID.C2W_SKILL_UPGRADE, (s, bytes) => Upgrade(s, Codec.Read<C2W_SKILL_UPGRADE>(bytes).skillId));
            server.On(ProtoID.C2W_SKILL_SEQ_ADJUST, (s, bytes) =>
            {
                C2W_SKILL_SEQ_ADJUST msg = Codec.Read<C2W_SKILL_SEQ_ADJUST>(bytes);
                if (msg.listType < 1 || msg.listType > 4)
                    return;
                List<short> order = Order(s.role, msg.listType);
                List<short> chosen = msg.skillList.Distinct().Where(id => s.role.skills.Exists(k => k.skillId == id)).Take(4).ToList();
                order.Clear();
                order.AddRange(chosen);
            });
        }

        /// <summary>The order of a mode; the boss order is the role's own skillSeq (its team slot's), the others start as a copy of it.</summary>
        private static List<short> Order(Role r, byte mode)
        {
            if (mode == Boss)
                return r.skillSeq;
            List<short> order;
            if (!r.skillOrders.TryGetValue(mode, out order))
                r.skillOrders[mode] = order = new List<short>(r.skillSeq);
            return order;
        }

        /// <summary>The skill mastery: the levels the role's skills have gained in all.</summary>
        private static short SpecLv(Role r)
        {
            return (short)r.skills.Sum(k => k.skillLv - 1);
        }

        /// <summary>The next level needs its row (else the highest level is reached) and the role level it names;
        /// it costs the skill experience of the current level's row.</summary>
        private static void Upgrade(Session s, short skillId)
        {
            Role r = s.role;
            INFO_SKILL_ITEM skill = r.skills.Find(k => k.skillId == skillId);
            R2CfgSkillLevel cur = null, next = null;
            int code = skill == null || !R2ConfigBase<int, R2CfgSkillLevel>.dataMap.TryGetValue(skillId * 100 + skill.skillLv, out cur) ? NoSuchSkill
                : !R2ConfigBase<int, R2CfgSkillLevel>.dataMap.TryGetValue(skillId * 100 + skill.skillLv + 1, out next) ? MaxLv
                : next.roleLv > r.lv ? RoleLvLow
                : r.skillExp < cur.resUpgrade ? NotEnoughExp : 0;
            if (code != 0)
            {
                s.Error(code);
                return;
            }
            r.skillExp -= cur.resUpgrade;
            skill.skillLv++;
            s.Send(new W2C_SKILL_EXPR_UPDATE { balance = (short)Math.Min(r.skillExp, short.MaxValue) });
            s.Send(new W2C_SKILL_UPGRADE_RESULT { skillSpecLv = SpecLv(r), skillId = skillId, skillLv = skill.skillLv });
        }
    }
}
