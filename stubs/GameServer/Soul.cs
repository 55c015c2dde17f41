// Stand-in for the game's server: the equipment souls, one a body part. A soul is raised a star at a time for soul
// crystals and gold by the R2CfgSoulRes row of its level, breaks through for prestige at the breakthrough level (the
// first row with toGrade), and all souls are reset for the crystals their levels hold (lvExpr), 70% free or all for diamonds.
using System;
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public partial class Role
    {
        /// <summary>The souls by body part (Soul.cs).</summary>
        public Dictionary<byte, INFO_SOUL> souls = new Dictionary<byte, INFO_SOUL>();
    }

    public static class Soul
    {
        /// <summary>Error codes (W2C_SERVER_ERROR, the client shows the text "err" + code): 1222 the soul is at its top level.</summary>
        private const int TopLevel = 1222, NotEnoughGold = 1003, NotEnoughDiamond = 1004,
            BreakFirst = 4201, CannotBreak = 4202, NotEnoughCrystals = 4203, NotEnoughPrestige = 4204;

        public static void Register(Server server)
        {
            World world = server.world;
            server.On(ProtoID.C2W_SOUL_UPDATE, (s, bytes) => Update(s, Codec.Read<C2W_SOUL_UPDATE>(bytes).bodyId));
            server.On(ProtoID.C2W_SOUL_ADVANCE, (s, bytes) => Advance(s, Codec.Read<C2W_SOUL_ADVANCE>(bytes).bodyId));
            server.On(ProtoID.C2W_SOUL_RESET, (s, bytes) => Reset(world, s, Codec.Read<C2W_SOUL_RESET>(bytes).freeOrDiamond));
        }

        /// <summary>The souls as the client reads them on entering and after a reset.</summary>
        public static W2C_SOUL_GET List(Role r)
        {
            return new W2C_SOUL_GET { souls = r.souls.Values.OrderBy(x => x.bodyId).ToList() };
        }

        /// <summary>The top level: one less than the R2CfgSoulRes rows (as SoulActiveUpWindow counts).</summary>
        private static int TopLv { get { return R2ConfigBase<int, R2CfgSoulRes>.dataMap.Count - 1; } }

        /// <summary>The breakthrough level: the first row below the top with toGrade, or 0 for none.</summary>
        private static int BreakLv
        {
            get
            {
                for (int i = 0; i < TopLv; i++)
                    if (R2ConfigBase<int, R2CfgSoulRes>.dataMap[i].toGrade > 0)
                        return i;
                return 0;
            }
        }

        /// <summary>Activates the part's soul or raises it a star: the row of its level asks expr crystals and 10000 gold a crystal.</summary>
        private static void Update(Session s, byte bodyId)
        {
            Role r = s.role;
            INFO_SOUL soul;
            r.souls.TryGetValue(bodyId, out soul);
            int lv = soul == null ? 0 : soul.lv;
            if (lv >= TopLv || !R2ConfigBase<int, R2CfgSoul>.dataMap.ContainsKey(bodyId * 100 + lv + 1)) { s.Error(TopLevel); return; }
            if (soul != null && soul.needBreak == 1) { s.Error(BreakFirst); return; }
            int crystals = R2ConfigBase<int, R2CfgSoulRes>.dataMap[lv].expr;
            long gold = 10000L * crystals;
            INFO_ITEM stack = r.items.Find(i => i.itemId == GameData.soulID);
            if ((stack == null ? 0 : stack.stack) < crystals) { s.Error(NotEnoughCrystals); return; }
            if (r.gold < gold) { s.Error(NotEnoughGold); return; }
            if (crystals > 0)
                Bag.Take(s, stack, crystals);
            r.gold -= gold;
            s.Send(new W2C_GOLD_UPDATE { op = ProtoID.C2W_SOUL_UPDATE, val = (int)-gold, balance = r.gold });
            if (soul == null)
                r.souls[bodyId] = soul = new INFO_SOUL { bodyId = bodyId };
            soul.lv++;
            soul.reallyLv = soul.lv;
            soul.needBreak = (byte)(soul.lv == BreakLv && soul.isDoubleAttr == 0 ? 1 : 0);
            s.Send(new W2C_SOUL_UPDATE { soul = soul });
        }

        /// <summary>Breaks through a soul at or past the breakthrough level, which opens its second attribute: the prestige
        /// that the client asks, 1500 more for each soul already broken through.</summary>
        private static void Advance(Session s, byte bodyId)
        {
            Role r = s.role;
            INFO_SOUL soul;
            if (!r.souls.TryGetValue(bodyId, out soul) || BreakLv == 0 || soul.lv < BreakLv || soul.isDoubleAttr == 1) { s.Error(CannotBreak); return; }
            int cost = 1500 * (r.souls.Values.Count(x => x.isDoubleAttr == 1) + 1) + 1000;
            if (r.prestige < cost) { s.Error(NotEnoughPrestige); return; }
            r.prestige -= cost;
            s.Send(new W2C_PRESTIGE_UPDATE { op = ProtoID.C2W_SOUL_ADVANCE, val = -cost, balance = r.prestige });
            soul.isDoubleAttr = 1;
            soul.needBreak = 0;
            s.Send(new W2C_SOUL_ADVANCE { soul = soul });
        }

        /// <summary>Takes every soul back to nothing and returns the crystals their levels hold (lvExpr of the level's row):
        /// 70% (rounded up) for free, or all of them for GameData.soulResetNeedNum diamonds.</summary>
        private static void Reset(World world, Session s, byte freeOrDiamond)
        {
            Role r = s.role;
            if (freeOrDiamond == 1 && r.diamond < GameData.soulResetNeedNum) { s.Error(NotEnoughDiamond); return; }
            int sum = r.souls.Values.Sum(x => R2ConfigBase<int, R2CfgSoulRes>.dataMap[x.lv].lvExpr);
            if (freeOrDiamond == 1)
            {
                r.diamond -= GameData.soulResetNeedNum;
                s.Send(new W2C_DIAMOND_UPDATE { op = ProtoID.C2W_SOUL_RESET, val = -GameData.soulResetNeedNum, balance = r.diamond });
            }
            else
                sum = (int)Math.Ceiling(sum * 0.7f);
            r.souls.Clear();
            if (sum > 0)
                Bag.Give(world, s, GameData.soulID, sum);
            s.Send(List(r));
            s.Send(ProtoID.W2C_SOUL_RESET, new ByteArray());
        }
    }
}
