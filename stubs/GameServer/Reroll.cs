// Stand-in for the game's server: rerolling a piece's base attributes (the transform window's third tab and DeftNumsWindow):
// the chosen attributes roll again in the piece's rdmAttr range, round after round of those paid for, until a round beats the
// piece's sum of them; the player keeps that preview or drops it for the rounds left.
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public partial class Role
    {
        /// <summary>The reroll in progress: its piece and chosen attributes, rounds rolled and paid for, and the preview shown.</summary>
        public INFO_EQUIP rerollPiece;
        public List<short> rerollAttrs;
        public byte rerollDone, rerollTotal;
        public List<INFO_ATTR> rerollPreview;
    }

    public static class Reroll
    {
        /// <summary>Gold a round costs for each level of the piece; diamonds a round costs (the costs the client checks).</summary>
        private const int GoldPerLevel = 1000, DiamondsPerRound = 20;
        /// <summary>Error codes: a piece not in the bag or on the hero (Equip's code), gold and diamonds short (the client's own
        /// codes); no attribute of the piece chosen, no preview to keep or drop.</summary>
        private const int NoEquip = 1201, NotEnoughGold = 1003, NotEnoughDiamond = 1004, NoAttr = 4112, NoPreview = 4113;

        public static void Register(Server server)
        {
            server.On(ProtoID.C2W_REFRESH_ATTR, (s, bytes) =>
            {
                C2W_REFRESH_ATTR msg = Codec.Read<C2W_REFRESH_ATTR>(bytes);
                Role r = s.role;
                INFO_EQUIP e = Gems.Find(r, msg.itemGuid);
                if (e == null) { s.Error(NoEquip); return; }
                List<int> range = R2ConfigBase<int, R2CfgItem>.dataMap[e.itemId].rdmAttr;
                if (msg.round == 0 || msg.attrId.Count == 0 || range == null || range.Count < 2
                    || msg.attrId.Any(a => !e.rdmAttrs.Exists(x => x.attrId == a && x.attrVal > 0))) { s.Error(NoAttr); return; }
                if (msg.goldOrDiamond == (byte)DefType.DefType_diamond)
                {
                    int cost = DiamondsPerRound * msg.round;
                    if (r.diamond < cost) { s.Error(NotEnoughDiamond); return; }
                    r.diamond -= cost;
                    s.Send(new W2C_DIAMOND_UPDATE { op = ProtoID.C2W_REFRESH_ATTR, val = -cost, balance = r.diamond });
                }
                else
                {
                    int cost = R2ConfigBase<int, R2CfgItem>.dataMap[e.itemId].lv * GoldPerLevel * msg.round;
                    if (r.gold < cost) { s.Error(NotEnoughGold); return; }
                    Gems.TakeGold(s, cost, ProtoID.C2W_REFRESH_ATTR);
                }
                r.rerollPiece = e;
                r.rerollAttrs = msg.attrId.Distinct().ToList();
                r.rerollDone = 0;
                r.rerollTotal = msg.round;
                Roll(s);
            });
            server.On(ProtoID.C2W_SAVE_REFRESH_ATTR, (s, bytes) =>
            {
                Role r = s.role;
                C2W_SAVE_REFRESH_ATTR msg = Codec.Read<C2W_SAVE_REFRESH_ATTR>(bytes);
                INFO_EQUIP e = r.rerollPiece;
                if (e == null || r.rerollPreview == null || e.itemGuid != msg.itemGuid) { s.Error(NoPreview); return; }
                bool more = msg.save == 0 && r.rerollDone < r.rerollTotal;
                if (msg.save == 1)
                {
                    e.rdmAttrs = r.rerollPreview;
                    Gems.Changed(s, e);
                }
                r.rerollPreview = null;
                if (!more)
                    r.rerollPiece = null;
                s.Send(new W2C_SAVE_REFRESH_ATTR { isEnd = (byte)(more ? 0 : 1), equip = e });
                if (more)
                    Roll(s);
            });
        }

        /// <summary>Rolls the rounds left until one's chosen attributes sum more than the piece's (or the last), and sends it.</summary>
        private static void Roll(Session s)
        {
            Role r = s.role;
            INFO_EQUIP e = r.rerollPiece;
            List<int> range = R2ConfigBase<int, R2CfgItem>.dataMap[e.itemId].rdmAttr;
            int now = e.rdmAttrs.Where(a => r.rerollAttrs.Contains(a.attrId)).Sum(a => a.attrVal);
            byte begin = r.rerollDone;
            List<INFO_ATTR> preview;
            do
            {
                r.rerollDone++;
                preview = e.rdmAttrs.Select(a => new INFO_ATTR
                {
                    attrId = a.attrId, attrVal = r.rerollAttrs.Contains(a.attrId) ? System.Random.Shared.Next(range[0], range[1] + 1) : a.attrVal
                }).ToList();
            } while (r.rerollDone < r.rerollTotal && preview.Where(a => r.rerollAttrs.Contains(a.attrId)).Sum(a => a.attrVal) <= now);
            r.rerollPreview = preview;
            s.Send(new W2C_REFRESH_ATTR { beginRound = begin, endRound = r.rerollDone, totalRound = r.rerollTotal, rdmAttrs = preview });
        }
    }
}
