// Stand-in for the game's server: the mercenaries (MercWindow, UIMercenaryDetail, the hero screen's mercenary slots).
// A mercenary is composed from its pieces (R2CfgComposeMer), gains stars for medals and pieces (R2CfgMercenaryUpgrade)
// and strengthen levels for gold and Strength Scrolls (R2CfgMerStrenthen, up to 10 levels a star); an Oblivion Scroll
// resets the levels and returns the scrolls. Each team (queue, from 1) has one slot a career; a slot's attributes are its
// mercenary's R2CfgMercenary attrs times the star factor (1 + 0.1 a star) plus its strengthen levels' showAttrs and its
// equipment's, then what those give (World.Converted); its skill order holds the skills its stars have unlocked, and it
// wears equipment of its own (the equipment's roleId is the slot's, (queIdx - 1) * 100 + career). The fighting slots
// (status 1) in seq order: the first two fight beside the hero, the next waits to replace one (IdleBattle.cs); a role
// buys up to nine teams and picks the one the battle uses. A medal rush (a few a day) pays the current team's medal values.
// A helm or belt goes on a mercenary of 4 stars or more, as the hero screen locks those slots. Each career's boost counts
// its owned and total mercenaries; no table gives its bonus, so the stand-in's own is 10 of the career's main attribute
// (strength, agility, intelligence: attribute id = career) an owned mercenary.
using System;
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public partial class Role
    {
        /// <summary>The team the battle uses (a slot's queIdx).</summary>
        public byte curQue = 1;
        /// <summary>Medal rushes left today.</summary>
        public byte rushLeft = Mercenaries.RushMax;
    }

    public static class Mercenaries
    {
        /// <summary>Error codes (W2C_SERVER_ERROR, the client shows the text "err" + code).</summary>
        private const int NotEnoughGold = 1003, NoMaterials = 2205, NoPieces = 4300, NoMercenary = 4301, BadSkills = 4302, FullStars = 4303,
            StarsLow = 4304, NoScrolls = 4305, NothingToReset = 4306, NoOblivion = 4307, NoRushes = 4308, EmptyTeam = 4309,
            NoTeam = 4310, BadOrder = 4311, TeamsFull = 4312, NotEnoughDiamond = 1004, NoEquip = 1201, TooHigh = 1202;
        private const int TeamPrice = 50, TeamMax = 9;
        private const byte Wear = 1, TakeOff = 2;
        public const byte RushMax = 5;
        private const short Medal = 10087, Oblivion = 10117;
        private const int MaxStrenLv = 50;
        private const int Helm = 5, HelmStars = 4, BoostEach = 10;

        public static void Register(Server server)
        {
            World world = server.world;
            server.On(ProtoID.C2W_COMPOSE_MERCENARY, (s, bytes) => Compose(s, Codec.Read<C2W_COMPOSE_MERCENARY>(bytes).itemId));
            server.On(ProtoID.C2W_MERCENARY_ADJUST_SKILLLIST, (s, bytes) => AdjustSkills(s, Codec.Read<C2W_MERCENARY_ADJUST_SKILLLIST>(bytes)));
            server.On(ProtoID.C2W_MERCENARY_STAR_UPGRADE, (s, bytes) => StarUp(s, Codec.Read<C2W_MERCENARY_STAR_UPGRADE>(bytes).mercenaryId));
            server.On(ProtoID.C2W_MERCENARY_STRENTHEN, (s, bytes) => Strengthen(s, Codec.Read<C2W_MERCENARY_STRENTHEN>(bytes).mid));
            server.On(ProtoID.C2W_MERCENARY_STRENTHEN_WIPE, (s, bytes) => Wipe(world, s, Codec.Read<C2W_MERCENARY_STRENTHEN_WIPE>(bytes).mid));
            server.On(ProtoID.C2W_MERCENARY_MEDAL_RUSH, (s, bytes) => Rush(world, s));
            server.On(ProtoID.C2W_MERCENARY_REQ_SWITCH, (s, bytes) => Switch(s, Codec.Read<C2W_MERCENARY_REQ_SWITCH>(bytes)));
            server.On(ProtoID.C2W_MERCENARY_ADJUST_SLOT_QUEUE, (s, bytes) => Adjust(s, Codec.Read<C2W_MERCENARY_ADJUST_SLOT_QUEUE>(bytes).slotSeq));
            server.On(ProtoID.C2W_MERCENARY_EXTEND_QUE, (s, bytes) => Extend(s));
            server.On(ProtoID.C2W_MERCENARY_SWITCH_QUE, (s, bytes) =>
            {
                byte que = Codec.Read<C2W_MERCENARY_SWITCH_QUE>(bytes).queIdx;
                if (s.role.slots.Exists(x => x.queIdx == que))
                    s.role.curQue = que;
                else
                    s.Error(NoTeam);
                SendSlots(s);
            });
            server.On(ProtoID.C2W_MERCENARY_SLOT_EQUIP, (s, bytes) => SlotEquip(s, Codec.Read<C2W_MERCENARY_SLOT_EQUIP>(bytes)));
            world.newDay.Add(r => r.rushLeft = RushMax);
        }

        /// <summary>What entering the game sends of the mercenaries beside their list: the teams, the rushes left and the boosts.</summary>
        public static void Enter(Session s)
        {
            SendSlots(s);
            s.Send(new W2C_MERCENARY_RUSH_TIMES { restTimes = s.role.rushLeft });
            SendBoost(s);
        }

        /// <summary>Each career's owned and total mercenaries and its bonus (sent on entering, after a draw and a compose).</summary>
        public static void SendBoost(Session s)
        {
            s.Send(new W2C_MERCENARY_ROLE_BOOST { boosts = Enumerable.Range(1, 3).Select(c =>
            {
                int owned = s.role.mercenaries.Count(m => R2ConfigBase<int, R2CfgMercenary>.dataMap.Get(m.mercenaryId).career == c);
                return new INFO_MERCENARY_ROLE_BOOST { career = (byte)c, merCnt = (byte)owned, attrId = (byte)c, attrNum = owned * BoostEach,
                    totalCount = (byte)R2ConfigBase<int, R2CfgMercenary>.dataList.Count(m => m.career == c) };
            }).ToList() });
        }

        /// <summary>The three empty slots of a new team, one a career, in fighting order.</summary>
        public static IEnumerable<INFO_MERCENARY_SLOT> NewTeam(byte queIdx)
        {
            return Enumerable.Range(1, 3).Select(c => new INFO_MERCENARY_SLOT { queIdx = queIdx, career = (byte)c, seq = (byte)c, status = 1 });
        }

        public static void SendSlots(Session s)
        {
            s.Send(new W2C_MERCENARY_SLOT_LIST { curQueIdx = s.role.curQue, slots = s.role.slots });
        }

        /// <summary>Composes the mercenary whose pieces itemId are: not owned yet, fromNum pieces (and any other resources
        /// of the row) are taken, and it joins at its original stars.</summary>
        private static void Compose(Session s, short itemId)
        {
            Role r = s.role;
            R2CfgComposeMer row = R2ConfigBase<int, R2CfgComposeMer>.dataList.Find(c => c.itemID == itemId);
            R2CfgMercenary cfg = row == null ? null : R2ConfigBase<int, R2CfgMercenary>.dataMap.Get(row.targetID);
            INFO_ITEM pieces = r.items.Find(i => i.itemId == itemId);
            List<string[]> other = (row == null || row.otherRes == null ? new List<string>() : row.otherRes).Select(c => c.Split(',')).ToList();
            int error = cfg == null || r.mercenaries.Exists(m => m.mercenaryId == cfg.mercenaryID) ? NoMercenary
                : pieces == null || pieces.stack < row.fromNum ? NoPieces : Lacks(r, other);
            if (error != 0)
            {
                s.Error(error);
                s.Send(new W2C_COMPOSE_MERCENARY { result = 0 });
                return;
            }
            Bag.Take(s, pieces, row.fromNum);
            Pay(s, other, ProtoID.C2W_COMPOSE_MERCENARY);
            INFO_MERCENARY own = new INFO_MERCENARY { mercenaryId = (short)cfg.mercenaryID, curStar = (byte)cfg.oriStar };
            r.mercenaries.Add(own);
            s.Send(new W2C_MERCENARY_LIST { mercenaries = { own } });
            SendBoost(s);
            s.Send(new W2C_COMPOSE_MERCENARY { result = 1 });
        }

        /// <summary>0 when the role holds every "itemId,count" of costs (item 1 is gold), else the error code.</summary>
        private static int Lacks(Role r, List<string[]> costs)
        {
            foreach (string[] c in costs)
            {
                int id = int.Parse(c[0]), need = int.Parse(c[1]);
                if (id == 1 ? r.gold < need : r.items.Where(i => i.itemId == id).Sum(i => i.stack) < need)
                    return id == 1 ? 1003 : NoPieces;
            }
            return 0;
        }

        /// <summary>Takes the "itemId,count" costs that Lacks found held.</summary>
        private static void Pay(Session s, List<string[]> costs, short op)
        {
            Role r = s.role;
            foreach (string[] c in costs)
            {
                int id = int.Parse(c[0]), need = int.Parse(c[1]);
                if (id == 1)
                {
                    r.gold -= need;
                    s.Send(new W2C_GOLD_UPDATE { op = op, val = -need, balance = r.gold });
                }
                else if (need > 0)
                    Bag.Take(s, r.items.Find(i => i.itemId == id), need);
            }
        }


        /// <summary>A mercenary changed: the client gets it (before anything else, its handler compares the stars and levels
        /// it held), then each slot holding it is recomputed; the current team's slot goes out as its new attributes
        /// (the client shows the change), and the teams after.</summary>
        private static void Changed(Session s, INFO_MERCENARY own)
        {
            Role r = s.role;
            s.Send(new W2C_MERCENARY_LIST { mercenaries = { own } });
            List<INFO_MERCENARY_SLOT> held = r.slots.FindAll(x => x.mercenaryId == own.mercenaryId);
            foreach (INFO_MERCENARY_SLOT slot in held)
            {
                Update(r, slot);
                if (slot.queIdx == r.curQue)
                    s.Send(new W2C_MERCENARY_ATTR { career = slot.career, btScore = slot.btScore, attrs = slot.attrs });
            }
            if (held.Count > 0)
                SendSlots(s);
        }

        /// <summary>The next star's row (mercenaryID * 100 + star) costs its medals and otherRes pieces.</summary>
        private static void StarUp(Session s, short mercId)
        {
            Role r = s.role;
            INFO_MERCENARY own = r.mercenaries.Find(m => m.mercenaryId == mercId);
            R2CfgMercenaryUpgrade row = own == null ? null : R2ConfigBase<int, R2CfgMercenaryUpgrade>.dataMap.Get(mercId * 100 + own.curStar + 1);
            List<string[]> costs = new List<string[]>();
            if (row != null)
            {
                costs.Add(new[] { Medal.ToString(), row.medal.ToString() });
                costs.AddRange((row.otherRes ?? new List<string>()).Select(c => c.Split(',')));
            }
            int error = own == null ? NoMercenary : row == null ? FullStars : Lacks(r, costs) != 0 ? NoMaterials : 0;
            if (error != 0)
            {
                s.Error(error);
                return;
            }
            Pay(s, costs, ProtoID.C2W_MERCENARY_STAR_UPGRADE);
            own.curStar++;
            Changed(s, own);
        }

        /// <summary>The next level's row (sType * 10000 + level) needs its stars and costs its resCost and resCostRec.</summary>
        private static void Strengthen(Session s, short mercId)
        {
            Role r = s.role;
            INFO_MERCENARY own = r.mercenaries.Find(m => m.mercenaryId == mercId);
            R2CfgMercenary cfg = own == null ? null : R2ConfigBase<int, R2CfgMercenary>.dataMap.Get(mercId);
            R2CfgMerStrenthen row = cfg == null || own.strenLv >= MaxStrenLv ? null : R2CfgMerStrenthen.dataMap.Get(cfg.sType * 10000 + own.strenLv + 1);
            List<string[]> costs = row == null ? null : row.resCost.Concat(row.resCostRec).Select(c => c.Split(',')).ToList();
            int lacks = costs == null ? 0 : Lacks(r, costs);
            int error = own == null ? NoMercenary : row == null ? StarsLow : row.needStar > own.curStar ? StarsLow
                : lacks == NotEnoughGold ? NotEnoughGold : lacks != 0 ? NoScrolls : 0;
            if (error != 0)
            {
                s.Error(error);
                return;
            }
            Pay(s, costs, ProtoID.C2W_MERCENARY_STRENTHEN);
            own.strenLv++;
            Changed(s, own);
            s.Send(ProtoID.W2C_MER_STREN_SUCCESS, new ByteArray());
        }

        /// <summary>Resets the levels for an Oblivion Scroll; the resCostRec items of every level done come back.</summary>
        private static void Wipe(World world, Session s, short mercId)
        {
            Role r = s.role;
            INFO_MERCENARY own = r.mercenaries.Find(m => m.mercenaryId == mercId);
            INFO_ITEM scroll = r.items.Find(i => i.itemId == Oblivion && i.stack > 0);
            int error = own == null ? NoMercenary : own.strenLv == 0 ? NothingToReset : scroll == null ? NoOblivion : 0;
            if (error != 0)
            {
                s.Error(error);
                return;
            }
            Bag.Take(s, scroll, 1);
            int sType = R2ConfigBase<int, R2CfgMercenary>.dataMap.Get(mercId).sType;
            List<INFO_ITEM> back = new List<INFO_ITEM>();
            for (int lv = 1; lv <= own.strenLv; lv++)
            {
                foreach (string[] c in R2CfgMerStrenthen.dataMap.Get(sType * 10000 + lv).resCostRec.Select(x => x.Split(',')))
                {
                    INFO_ITEM stack = Bag.Add(world, r, short.Parse(c[0]), int.Parse(c[1]));
                    if (!back.Contains(stack))
                        back.Add(stack);
                }
            }
            own.strenLv = 0;
            if (back.Count > 0)
                s.Send(new W2C_ITEM_BAG_UPDATE { op = ProtoID.C2W_MERCENARY_STRENTHEN_WIPE, upArray = back });
            Changed(s, own);
        }

        /// <summary>A rush pays the medal values of the current team's mercenaries, a few times a day.</summary>
        private static void Rush(World world, Session s)
        {
            Role r = s.role;
            int medals = r.slots.Where(x => x.queIdx == r.curQue && x.mercenaryId != 0)
                .Sum(x => R2ConfigBase<int, R2CfgMercenary>.dataMap.Get(x.mercenaryId).medal);
            int error = r.rushLeft == 0 ? NoRushes : medals == 0 ? EmptyTeam : 0;
            if (error != 0)
            {
                s.Error(error);
                return;
            }
            r.rushLeft--;
            s.Send(new W2C_MERCENARY_RUSH_TIMES { restTimes = r.rushLeft });
            s.Send(new W2C_ITEM_BAG_UPDATE { op = ProtoID.C2W_MERCENARY_MEDAL_RUSH, upArray = { Bag.Add(world, r, Medal, medals) } });
        }

        /// <summary>The role id that a slot's equipment carries.</summary>
        private static int RoleId(INFO_MERCENARY_SLOT slot)
        {
            return (slot.queIdx - 1) * 100 + slot.career;
        }

        /// <summary>Puts an owned mercenary in its career's slot of a team, in place of the one there.</summary>
        private static void Switch(Session s, C2W_MERCENARY_REQ_SWITCH msg)
        {
            Role r = s.role;
            INFO_MERCENARY own = r.mercenaries.Find(m => m.mercenaryId == msg.mId);
            R2CfgMercenary cfg = own == null ? null : R2ConfigBase<int, R2CfgMercenary>.dataMap.Get(own.mercenaryId);
            INFO_MERCENARY_SLOT slot = cfg == null ? null : r.slots.Find(x => x.queIdx == msg.queIdx && x.career == cfg.career);
            if (slot == null)
            {
                s.Error(own == null ? NoMercenary : NoTeam);
                return;
            }
            slot.mercenaryId = own.mercenaryId;
            slot.skillSeq = new List<short>();
            Update(r, slot);
            SendSlots(s);
        }

        /// <summary>Each team's filled slots, by career in the order asked, take the places 1.. with their status
        /// (1 fighting, 2 resting); the slots left out follow in their old order.</summary>
        private static void Adjust(Session s, List<INFO_MERCENARY_SLOT_SEQ> seqs)
        {
            Role r = s.role;
            foreach (INFO_MERCENARY_SLOT_SEQ q in seqs)
            {
                List<INFO_MERCENARY_SLOT> team = r.slots.FindAll(x => x.queIdx == q.queIdx);
                List<INFO_MERCENARY_SLOT> asked = q.slotIdxSeq.Select(c => team.Find(x => x.career == c)).ToList();
                if (team.Count == 0 || asked.Contains(null) || asked.Distinct().Count() != asked.Count || asked.Any(x => x.mercenaryId == 0)
                    || q.statusSeq.Count != asked.Count || q.statusSeq.Any(st => st != 1 && st != 2))
                {
                    s.Error(BadOrder);
                    continue;
                }
                List<INFO_MERCENARY_SLOT> order = asked.Concat(team.Except(asked).OrderBy(x => x.seq)).ToList();
                for (int i = 0; i < order.Count; i++)
                {
                    order[i].seq = (byte)(i + 1);
                    if (i < asked.Count)
                        order[i].status = (byte)q.statusSeq[i];
                }
            }
            SendSlots(s);
        }

        /// <summary>A new team of empty slots for 50 diamonds, up to nine teams.</summary>
        private static void Extend(Session s)
        {
            Role r = s.role;
            int teams = r.slots.Select(x => x.queIdx).Distinct().Count();
            int error = teams >= TeamMax ? TeamsFull : r.diamond < TeamPrice ? NotEnoughDiamond : 0;
            if (error != 0)
            {
                s.Error(error);
                return;
            }
            r.diamond -= TeamPrice;
            s.Send(new W2C_DIAMOND_UPDATE { op = ProtoID.C2W_MERCENARY_EXTEND_QUE, val = -TeamPrice, balance = r.diamond });
            r.slots.AddRange(NewTeam((byte)(teams + 1)));
            SendSlots(s);
        }

        /// <summary>Wears a bag piece on a filled slot (op 1; the slot's piece of that body part goes back to the bag) or
        /// takes one of the slot's off (op 2), as the hero wears his: the career and a level up to ten above the role's; a helm
        /// or belt from 4 stars.</summary>
        private static void SlotEquip(Session s, C2W_MERCENARY_SLOT_EQUIP msg)
        {
            Role r = s.role;
            INFO_MERCENARY_SLOT slot = r.slots.Find(x => RoleId(x) == msg.eRoleId);
            INFO_EQUIP e = r.equips.Find(x => x.itemGuid == msg.equipUid);
            R2CfgItem cfg = e == null ? null : R2ConfigBase<int, R2CfgItem>.dataMap.Get(e.itemId);
            int error = slot == null || slot.mercenaryId == 0 ? NoMercenary
                : cfg == null || cfg.bodyParts == 0 || (msg.op == Wear ? e.roleId != 0 || (cfg.jobType != 0 && cfg.jobType != slot.career) : e.roleId != msg.eRoleId) ? NoEquip
                : msg.op == Wear && cfg.lv > r.lv + 10 ? TooHigh : msg.op != Wear && msg.op != TakeOff ? NoEquip
                : msg.op == Wear && cfg.bodyParts >= Helm && r.mercenaries.Find(m => m.mercenaryId == slot.mercenaryId).curStar < HelmStars ? StarsLow : 0;
            if (error != 0)
            {
                s.Error(error);
                return;
            }
            INFO_EQUIP off = msg.op == TakeOff ? e
                : r.equips.Find(o => o.roleId == msg.eRoleId && R2ConfigBase<int, R2CfgItem>.dataMap.Get(o.itemId).bodyParts == cfg.bodyParts);
            if (off != null)
                off.roleId = 0;
            if (msg.op == Wear)
                e.roleId = msg.eRoleId;
            Update(r, slot);
            if (slot.queIdx == r.curQue)
                s.Send(new W2C_MERCENARY_ATTR { career = slot.career, btScore = slot.btScore, attrs = slot.attrs });
            if (msg.op == Wear)
                s.Send(new W2C_WEAR_EQUIP { roleId = msg.eRoleId, itemGuidOn = e.itemGuid, itemGuidOff = off != null ? off.itemGuid : 0 });
            else
                s.Send(new W2C_TAKEOFF_EQUIP { itemGuid = e.itemGuid });
            SendSlots(s);
        }

        /// <summary>The skills a mercenary's stars have unlocked, in the order of its row.</summary>
        public static List<short> Unlocked(INFO_MERCENARY own)
        {
            R2CfgMercenary cfg = R2ConfigBase<int, R2CfgMercenary>.dataMap.Get(own.mercenaryId);
            if (cfg == null || cfg.skills == null)
                return new List<short>();
            return cfg.skills.Select((k, i) => new { id = short.Parse(k.Split(',')[0]), star = cfg.unlockStar[i] })
                .Where(k => k.star <= own.curStar).Select(k => k.id).ToList();
        }

        /// <summary>Recomputes a slot from its mercenary: attributes, battle score, and the skill order (kept where it still
        /// holds the unlocked skills, the newly unlocked ones after).</summary>
        public static void Update(Role r, INFO_MERCENARY_SLOT slot)
        {
            INFO_MERCENARY own = r.mercenaries.Find(m => m.mercenaryId == slot.mercenaryId);
            R2CfgMercenary cfg = own == null ? null : R2ConfigBase<int, R2CfgMercenary>.dataMap.Get(own.mercenaryId);
            slot.attrs = new List<INFO_ATTR>();
            slot.equips = r.equips.Where(e => e.roleId == RoleId(slot)).Select(e => e.itemGuid).ToList();
            if (cfg == null)
            {
                slot.mercenaryId = 0;
                slot.skillSeq = new List<short>();
                slot.btScore = 0;
                return;
            }
            foreach (string a in cfg.attrs ?? new List<string>())
            {
                string[] p = a.Split(',');
                slot.attrs.Add(new INFO_ATTR { attrId = byte.Parse(p[0]), attrVal = (int)(int.Parse(p[1]) * (1 + own.curStar * 0.1f)) });
            }
            for (int lv = 1; lv <= own.strenLv; lv++)
            {
                foreach (string a in R2CfgMerStrenthen.dataMap.Get(cfg.sType * 10000 + lv).showAttrs)
                    AddAttr(slot, int.Parse(a.Split(',')[0]), int.Parse(a.Split(',')[1]));
            }
            foreach (INFO_EQUIP e in r.equips.Where(e => e.roleId == RoleId(slot)))
            {
                R2CfgItem item = R2ConfigBase<int, R2CfgItem>.dataMap.Get(e.itemId);
                AddAttr(slot, item.mainAttrID1, item.mainAttrVal1);
                AddAttr(slot, item.mainAttrID2, item.mainAttrVal2);
                foreach (INFO_ATTR a in e.rdmAttrs)
                    AddAttr(slot, a.attrId, a.attrVal);
            }
            foreach (SingleAtt a in World.Converted(slot.attrs, slot.career))
                AddAttr(slot, (int)a.Key, (int)a.Value);
            List<short> unlocked = Unlocked(own);
            slot.skillSeq = slot.skillSeq.Where(unlocked.Contains).Concat(unlocked.Where(k => !slot.skillSeq.Contains(k))).ToList();
            slot.btScore = slot.attrs.Sum(a => a.attrVal);
        }

        private static void AddAttr(INFO_MERCENARY_SLOT slot, int id, int val)
        {
            if (id == 0 || val == 0)
                return;
            INFO_ATTR attr = slot.attrs.Find(x => x.attrId == id);
            if (attr == null)
                slot.attrs.Add(attr = new INFO_ATTR { attrId = (byte)id });
            attr.attrVal += val;
        }

        /// <summary>A slot's cast order: the mercenary's unlocked skills, each once, in the order asked.</summary>
        private static void AdjustSkills(Session s, C2W_MERCENARY_ADJUST_SKILLLIST msg)
        {
            Role r = s.role;
            INFO_MERCENARY_SLOT slot = r.slots.Find(x => x.queIdx == msg.queIdx && x.career == msg.career);
            INFO_MERCENARY own = slot == null ? null : r.mercenaries.Find(m => m.mercenaryId == slot.mercenaryId);
            List<short> unlocked = own == null ? null : Unlocked(own);
            if (own == null || msg.skillSeq.Count != unlocked.Count || msg.skillSeq.Except(unlocked).Any() || msg.skillSeq.Distinct().Count() != unlocked.Count)
            {
                s.Error(own == null ? NoMercenary : BadSkills);
                SendSlots(s);
                return;
            }
            slot.skillSeq = new List<short>(msg.skillSeq);
            SendSlots(s);
        }
    }
}
