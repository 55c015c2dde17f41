// Stand-in for the game's server: the mercenaries (MercWindow, UIMercenaryDetail, the hero screen's mercenary slots).
// A mercenary is composed from its pieces (R2CfgComposeMer); each team (queue, from 1) has one slot a career, and a
// slot's attributes are its mercenary's R2CfgMercenary attrs times the star factor (1 + 0.1 a star); its skill order
// holds the skills its stars have unlocked.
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
    }

    public static class Mercenaries
    {
        /// <summary>Error codes (W2C_SERVER_ERROR, the client shows the text "err" + code).</summary>
        private const int NoPieces = 4300, NoMercenary = 4301, BadSkills = 4302;

        public static void Register(Server server)
        {
            World world = server.world;
            server.On(ProtoID.C2W_COMPOSE_MERCENARY, (s, bytes) => Compose(s, Codec.Read<C2W_COMPOSE_MERCENARY>(bytes).itemId));
            server.On(ProtoID.C2W_MERCENARY_ADJUST_SKILLLIST, (s, bytes) => AdjustSkills(s, Codec.Read<C2W_MERCENARY_ADJUST_SKILLLIST>(bytes)));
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

        private static void Error(Session s, int code)
        {
            s.Send(new W2C_SERVER_ERROR { errcode = code });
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
                Error(s, error);
                s.Send(new W2C_COMPOSE_MERCENARY { result = 0 });
                return;
            }
            Bag.Take(s, pieces, row.fromNum);
            Pay(s, other, ProtoID.C2W_COMPOSE_MERCENARY);
            INFO_MERCENARY own = new INFO_MERCENARY { mercenaryId = (short)cfg.mercenaryID, curStar = (byte)cfg.oriStar };
            r.mercenaries.Add(own);
            s.Send(new W2C_MERCENARY_LIST { mercenaries = { own } });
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
            List<short> unlocked = Unlocked(own);
            slot.skillSeq = slot.skillSeq.Where(unlocked.Contains).Concat(unlocked.Where(k => !slot.skillSeq.Contains(k))).ToList();
            slot.btScore = slot.attrs.Sum(a => a.attrVal);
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
                Error(s, own == null ? NoMercenary : BadSkills);
                SendSlots(s);
                return;
            }
            slot.skillSeq = new List<short>(msg.skillSeq);
            SendSlots(s);
        }
    }
}
