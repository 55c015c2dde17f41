// Stand-in for the game's server: the map fight (C2W_BOSS_FIGHT), played out here hit by hit from the role's and the map's monsters' attributes and sent as W2C_BATTLE_HEAD, W2C_BATTLE_ROUND each round, W2C_BATTLE_TAIL and W2C_COMMON_BOSS_WIN; a win pays the map's experience and gold and passes the map (the next one opens and becomes current).
using System;
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public static class IdleBattle
    {
        private const byte Common = 1, DamageHp = 4, ResGold = 1, ResExp = 7;
        private const int MaxRounds = 30;

        private class Fighter
        {
            public INFO_ENTITY info;
            public int hp, attMin, attMax;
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
                Fight(s, map);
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

        /// <summary>Plays the role against the map's monsters, hit by hit from their attributes, and sends the battle head
        /// (of battle type btype) and each round; true when the role wins.</summary>
        public static bool Play(Session s, R2CfgMap map, byte btype)
        {
            Role r = s.role;
            var hero = new Fighter
            {
                info = new INFO_ENTITY { oType = 1, objId = r.id, side = 1, pos = 1, career = r.career, sex = r.sex, name = r.name, lv = r.lv, hp = Attr(r.attrs, AttrEnum.ATTR_MAXHP) },
                attMin = Attr(r.attrs, AttrEnum.ATTR_ATT_MIN), attMax = Attr(r.attrs, AttrEnum.ATTR_ATT_MAX),
            };
            var fighters = new List<Fighter> { hero };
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
            s.Send(new W2C_BATTLE_HEAD { btype = btype, mapId = (short)map.mapId, objArray = fighters.Select(f => f.info).ToList() });

            Random rnd = new Random();
            Func<byte, bool> alive = side => fighters.Any(f => f.info.side == side && f.hp > 0);
            for (short round = 1; round <= MaxRounds && alive(1) && alive(2); round++)
            {
                var msg = new W2C_BATTLE_ROUND { round = round };
                foreach (Fighter f in fighters)
                {
                    Fighter target = fighters.FirstOrDefault(t => t.info.side != f.info.side && t.hp > 0);
                    if (f.hp <= 0 || target == null)
                        continue;
                    int damage = Math.Min(target.hp, Math.Max(1, rnd.Next(f.attMin, f.attMax + 1)));
                    target.hp -= damage;
                    var hit = new INFO_TARGET_HIT { pos = target.info.pos, effects = { new INFO_EFFECT { etype = DamageHp, val = damage } } };
                    msg.actions.Add(new INFO_ACTION
                    {
                        pos = f.info.pos, preCalc = new INFO_TARGET_HIT(),
                        skills = { new INFO_SKILL { skillId = 0, skillLv = 1, nodes = { new INFO_ACT_NODE { nodeId = 1, targets = { hit } } } } },
                    });
                }
                s.Send(msg);
            }

            return hero.hp > 0 && !alive(2);
        }

        private static void Fight(Session s, R2CfgMap map)
        {
            Role r = s.role;
            bool win = Play(s, map, Common);
            var tail = new W2C_BATTLE_TAIL { isWin = (byte)(win ? 1 : 0) };
            if (win)
            {
                tail.awards.Add(new INFO_RESOURCE { resId = ResGold, count = map.gold });
                tail.awards.Add(new INFO_RESOURCE { resId = ResExp, count = map.expr });
            }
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
            r.gold += map.gold;
            s.Send(new W2C_GOLD_UPDATE { val = map.gold, balance = r.gold });
            Pack.AddExp(r, s, map.expr);
        }
    }
}
