// Stand-in for the game's server: the map fight (C2W_BOSS_FIGHT), played out here hit by hit from the attributes of the role, its current team's fighting
// mercenaries and the map's monsters (the hero casts its boss order's skills in turn, a mercenary its slot's order, each at the percent its description gives,
// leaving its target Weakened; each hits the nearest living foe by place, and a fallen mercenary is replaced by the team's next fighting one) and sent as
// W2C_BATTLE_HEAD, W2C_BATTLE_ROUND each round, W2C_BATTLE_TAIL and W2C_COMMON_BOSS_WIN; a win pays the map's experience, gold, skill experience, medals and a
// piece of its chapter's equipment (Won), and passes the map (the next one opens and becomes current).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public static class IdleBattle
    {
        private const byte Common = 1, DamageHp = 4, Buff = 17, MercReplace = 22, ResGold = 1, ResExp = 7;
        private const int MaxRounds = 30;
        /// <summary>The stand-in's own rule (no table gives one): a skill (not the basic attack) leaves the target it does not kill
        /// Weakened (R2CfgBuff row 1101) through the next round, its hits dealing 80% meanwhile.</summary>
        private const int Weakened = 1101, WeakRounds = 1, WeakPercent = 80;

        private class Fighter
        {
            public INFO_ENTITY info;
            public int hp, attMin, attMax;
            /// <summary>The skills cast in turn, one a turn (none: the basic attack, skill 0), and the next one's index.</summary>
            public List<INFO_SKILL_ITEM> skills = new List<INFO_SKILL_ITEM>();
            public int next, weakUntil;
        }

        public static void Register(Server server)
        {
            server.On(ProtoID.C2W_BOSS_FIGHT, (s, bytes) =>
            {
                short mapId = Codec.Read<C2W_BOSS_FIGHT>(bytes).mapId;
                R2CfgMap map;
                if (mapId != s.role.curMapId || mapId != Frontier(s.role) || !R2ConfigBase<int, R2CfgMap>.dataMap.TryGetValue(mapId, out map) || map.monsters == null || map.monsters.Count == 0)
                {
                    s.Send(new W2C_SERVER_ERROR { etype = 1, errcode = 2001 });
                    return;
                }
                Fight(server.world, s, map);
            });
        }

        /// <summary>The map whose boss the role fights next: the first map while none is passed, else the one after the furthest passed.</summary>
        public static short Frontier(Role r)
        {
            R2CfgMap passed;
            if (r.maxMapId == 0 || !R2ConfigBase<int, R2CfgMap>.dataMap.TryGetValue(r.maxMapId, out passed))
                return World.FirstMap();
            return (short)passed.nextId;
        }

        private static int Attr(List<INFO_ATTR> attrs, AttrEnum id)
        {
            INFO_ATTR a = attrs.FirstOrDefault(x => x.attrId == (byte)id);
            return a == null ? 0 : a.attrVal;
        }

        /// <summary>The role's hero as a fighter of the battle head, on side (and at place) side.</summary>
        public static INFO_ENTITY Hero(Role r, byte side)
        {
            return new INFO_ENTITY { oType = 1, objId = r.id, side = side, pos = side, career = r.career, sex = r.sex, name = r.name, lv = r.lv, hp = Attr(r.attrs, AttrEnum.ATTR_MAXHP) };
        }

        /// <summary>Plays the role against the map's monsters, hit by hit from their attributes, and sends the battle head
        /// (of battle type btype) and each round; true when the role wins.</summary>
        public static bool Play(Session s, R2CfgMap map, byte btype)
        {
            Role r = s.role;
            var hero = new Fighter
            {
                info = Hero(r, 1),
                attMin = Attr(r.attrs, AttrEnum.ATTR_ATT_MIN), attMax = Attr(r.attrs, AttrEnum.ATTR_ATT_MAX),
                skills = Casts(r),
            };
            var fighters = new List<Fighter> { hero };
            // The team's fighting slots in the order the client places them (SceneMgr.UpdateMercenary): the first two at places 3
            // and 5, the rest waiting in bakObjArray.
            List<Fighter> team = r.slots.Where(x => x.queIdx == r.curQue && x.mercenaryId != 0 && x.status == (byte)ENUM_MERCENARY_FIGHT.MERCENARY_FIGHT_STATE_INFIGHT)
                .OrderBy(x => x.seq).Select((x, i) => new Fighter
                {
                    info = new INFO_ENTITY { oType = 3, objId = x.mercenaryId, side = 1, pos = (byte)(2 * i + 3), career = x.career, lv = r.lv, hp = Attr(x.attrs, AttrEnum.ATTR_MAXHP) },
                    attMin = Attr(x.attrs, AttrEnum.ATTR_ATT_MIN), attMax = Attr(x.attrs, AttrEnum.ATTR_ATT_MAX),
                    skills = Casts(x.skillSeq.Select(k => new INFO_SKILL_ITEM { skillId = k, skillLv = SkillLv(x.mercenaryId, k) })),
                }).ToList();
            fighters.AddRange(team.Take(2));
            List<Fighter> waiting = team.Skip(2).ToList();
            for (int i = 0; i < map.monsters.Count && i < 3; i++)
            {
                R2CfgMonster m = R2ConfigBase<int, R2CfgMonster>.dataMap[map.monsters[i]];
                var attrs = (m.attr ?? new List<string>()).Select(a => a.Split(','))
                    .Select(p => new INFO_ATTR { attrId = byte.Parse(p[0]), attrVal = (int)float.Parse(p[1]) }).ToList();
                fighters.Add(new Fighter
                {
                    info = new INFO_ENTITY { oType = 2, objId = m.monsterId, side = 2, pos = (byte)(2 * i + 2), lv = (short)m.lv, hp = Attr(attrs, AttrEnum.ATTR_MAXHP) },
                    attMin = Attr(attrs, AttrEnum.ATTR_ATT_MIN), attMax = Attr(attrs, AttrEnum.ATTR_ATT_MAX),
                });
            }
            foreach (Fighter f in fighters)
                f.hp = f.info.hp;
            foreach (Fighter f in waiting)
                f.hp = f.info.hp;
            s.Send(new W2C_BATTLE_HEAD { btype = btype, mapId = (short)map.mapId, objArray = fighters.Select(f => f.info).ToList(), bakObjArray = waiting.Select(f => f.info).ToList() });

            Random rnd = new Random();
            Func<byte, bool> alive = side => fighters.Any(f => f.info.side == side && f.hp > 0);
            for (short round = 1; round <= MaxRounds && alive(1) && alive(2); round++)
            {
                var msg = new W2C_BATTLE_ROUND { round = round };
                foreach (Fighter f in fighters.ToArray())
                {
                    Fighter target = fighters.Where(t => t.info.side != f.info.side && t.hp > 0).OrderBy(t => Math.Abs(t.info.pos - f.info.pos)).FirstOrDefault();
                    if (f.hp <= 0 || target == null)
                        continue;
                    INFO_SKILL_ITEM cast = f.skills.Count == 0 ? new INFO_SKILL_ITEM { skillLv = 1 } : f.skills[f.next++ % f.skills.Count];
                    int damage = Math.Min(target.hp, Math.Max(1, rnd.Next(f.attMin, f.attMax + 1) * Percent(cast) / 100 * (f.weakUntil >= round ? WeakPercent : 100) / 100));
                    target.hp -= damage;
                    var hit = new INFO_TARGET_HIT { pos = target.info.pos, effects = { new INFO_EFFECT { etype = DamageHp, val = damage } } };
                    if (cast.skillId != 0 && target.hp > 0)
                    {
                        target.weakUntil = round + WeakRounds;
                        hit.effects.Add(new INFO_EFFECT { etype = Buff, val = Weakened, round = (short)target.weakUntil });
                    }
                    if (target.hp == 0 && target.info.oType == 3 && waiting.Count > 0)
                    {
                        // The next waiting mercenary (by its place in bakObjArray) takes the fallen one's place.
                        hit.effects.Add(new INFO_EFFECT { etype = MercReplace, val = waiting[0].info.pos });
                        waiting[0].info.pos = target.info.pos;
                        fighters[fighters.IndexOf(target)] = waiting[0];
                        waiting.RemoveAt(0);
                    }
                    msg.actions.Add(new INFO_ACTION
                    {
                        pos = f.info.pos, preCalc = new INFO_TARGET_HIT(),
                        skills = { new INFO_SKILL { skillId = cast.skillId, skillLv = (byte)cast.skillLv, nodes = { new INFO_ACT_NODE { nodeId = 1, targets = { hit } } } } },
                    });
                }
                s.Send(msg);
            }

            return !alive(2);
        }

        private static void Fight(World world, Session s, R2CfgMap map)
        {
            Role r = s.role;
            bool win = Play(s, map, Common);
            var tail = new W2C_BATTLE_TAIL { isWin = (byte)(win ? 1 : 0) };
            if (win)
                tail.awards = Won(r, map, new Random());
            s.Send(tail);
            s.Send(new W2C_COMMON_BOSS_WIN { result = tail.isWin, mapId = (short)map.mapId, awards = tail.awards });
            if (!win)
                return;
            if (R2ConfigBase<int, R2CfgMap>.dataMap.ContainsKey(map.nextId))
            {
                r.maxMapId = (short)map.mapId;
                r.curMapId = (short)map.nextId;
                s.Send(new W2C_MAP_CHANGE { curMapId = r.curMapId, maxMapId = r.maxMapId });
            }
            foreach (INFO_RESOURCE award in tail.awards)
                GameServer.Awards.Give(world, s, award.resId, award.count, ProtoID.C2W_BOSS_FIGHT);
        }

        /// <summary>The hero's casts: its boss order (the skill screen's, Skills.cs), the skills it has whose R2CfgSkill row and
        /// level row (skillId * 100 + level) exist.</summary>
        private static List<INFO_SKILL_ITEM> Casts(Role r)
        {
            return Casts(r.skillSeq.Select(id => r.skills.Find(k => k.skillId == id)));
        }

        private static List<INFO_SKILL_ITEM> Casts(IEnumerable<INFO_SKILL_ITEM> order)
        {
            return order.Where(k => k != null && R2ConfigBase<int, R2CfgSkill>.dataMap.ContainsKey(k.skillId)
                    && R2ConfigBase<int, R2CfgSkillLevel>.dataMap.ContainsKey(k.skillId * 100 + k.skillLv)).ToList();
        }

        /// <summary>A mercenary's level of a skill: its R2CfgMercenary skills row ("skillId,level").</summary>
        private static short SkillLv(int mercId, short skillId)
        {
            return short.Parse(R2ConfigBase<int, R2CfgMercenary>.dataMap[mercId].skills.Select(k => k.Split(',')).First(k => short.Parse(k[0]) == skillId)[1]);
        }

        /// <summary>The percent of the attack roll that a cast hits for: the one its level row's description (lanDescID, the text the
        /// skill screen shows) says it deals; the basic attack (skill 0) and a skill whose text names none hit for the roll.</summary>
        private static int Percent(INFO_SKILL_ITEM cast)
        {
            R2CfgSkillLevel row = R2ConfigBase<int, R2CfgSkillLevel>.dataMap.Get(cast.skillId * 100 + cast.skillLv);
            R2CfgLanText text = row == null ? null : R2ConfigBase<string, R2CfgLanText>.dataMap.Get(row.lanDescID);
            Match m = Regex.Match(text == null ? "" : text.lan_en, @"Deals (\d+)%");
            return m.Success ? int.Parse(m.Groups[1].Value) : 100;
        }

        /// <summary>What a won map fight pays: the map's gold and experience; skill experience, the map's experience times the
        /// R2cfgCommon "BossSkillExpr" row; medals by the map's medalRate (each full 100 a medal, the rest the percent chance of
        /// one more); and one piece of the chapter's equipment while the bag has room. The chapter's equipment is the R2CfgItem
        /// pieces the role's career wears whose level lies from its R2CfgMapContainer row's rLvReq up to the map's strongest monster's,
        /// but for those that only other ways give: soul pieces (made, Smelt.cs) and suit pieces (composed from fragments, R2CfgCompose).
        /// A piece of a quality whose auto-sell switch is on (Sell.cs) is sold: its R2CfgItem price adds to the gold paid.</summary>
        private static List<INFO_RESOURCE> Won(Role r, R2CfgMap map, Random rnd)
        {
            var awards = new List<INFO_RESOURCE>
            {
                new INFO_RESOURCE { resId = ResGold, count = Shop.Boosted(r, ResGold, map.gold) },
                new INFO_RESOURCE { resId = ResExp, count = Shop.Boosted(r, ResExp, map.expr) },
            };
            R2cfgCommon rate = R2ConfigBase<string, R2cfgCommon>.dataMap.Get("BossSkillExpr");
            int skillExp = rate == null ? 0 : map.expr * int.Parse(rate.value);
            if (skillExp > 0)
                awards.Add(new INFO_RESOURCE { resId = GameServer.Awards.SkillExp, count = skillExp });
            int medals = map.medalRate / 100 + (rnd.Next(100) < map.medalRate % 100 ? 1 : 0);
            if (medals > 0)
                awards.Add(new INFO_RESOURCE { resId = GameServer.Awards.Medal, count = medals });
            R2CfgMapContainer chapter = R2ConfigBase<int, R2CfgMapContainer>.dataMap.Get(map.ContainerID);
            int top = map.monsters.Max(m => R2ConfigBase<int, R2CfgMonster>.dataMap[m].lv);
            List<R2CfgItem> pieces = R2ConfigBase<int, R2CfgItem>.dataMap.Values.Where(i => i.typeID == GameServer.Awards.Equipment
                && (i.jobType == 0 || i.jobType == r.career) && chapter != null && i.lv >= chapter.rLvReq && i.lv <= top
                && i.quality < (int)ItemQualityType.ItemQualityType_darkgreen && !R2ConfigBase<int, R2CfgCompose>.dataMap.Values.Any(c => c.targetID == i.itemID))
                .OrderBy(i => i.itemID).ToList();
            R2CfgItem piece = pieces.Count == 0 ? null : pieces[rnd.Next(pieces.Count)];
            if (piece != null && Sell.Auto(r, piece))
                awards[0].count += piece.price;
            else if (piece != null && GameServer.Awards.FreeSlots(r) > 0)
                awards.Add(new INFO_RESOURCE { resId = (short)piece.itemID, count = 1 });
            return awards;
        }
    }
}
