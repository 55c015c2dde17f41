// Stand-in for the game's server: a sealed piece (the soul make's pieces come sealed) is unsealed for seal stones and gets
// three seal attributes from the R2CfgSealRate rows; its seal attributes can be rolled again for more stones.
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public static class Seal
    {
        /// <summary>The seal stone, the seal attributes a piece gets, and the stones a refresh takes (the client's own numbers).</summary>
        public const short Stone = 10200;
        private const int Attrs = 3, RefreshStones = 5;
        /// <summary>Error codes: a piece not in the bag or on the hero (Equip's code), a piece not sealed, already unsealed, stones
        /// short (the client's own err1235-1237); not unsealed yet.</summary>
        private const int NoEquip = 1201, NotSealed = 1235, Unsealed = 1236, NotEnoughStones = 1237, NotUnsealed = 4114;

        public static void Register(Server server)
        {
            server.On(ProtoID.C2W_EQUIP_SEAL, (s, bytes) =>
            {
                INFO_EQUIP e = Gems.Find(s.role, Codec.Read<C2W_EQUIP_SEAL>(bytes).itemGuid);
                if (e == null) { s.Error(NoEquip); return; }
                int cost = UnSealCost(e);
                if (e.isseal == 0 || cost == 0) { s.Error(NotSealed); return; }
                if (e.sealAttrs.Count > 0) { s.Error(Unsealed); return; }
                Roll(s, e, cost, ProtoID.C2W_EQUIP_SEAL);
            });
            server.On(ProtoID.C2W_REFRESH_SEAL_ATTR, (s, bytes) =>
            {
                INFO_EQUIP e = Gems.Find(s.role, Codec.Read<C2W_REFRESH_SEAL_ATTR>(bytes).itemGuid);
                if (e == null) { s.Error(NoEquip); return; }
                if (e.isseal == 0) { s.Error(NotSealed); return; }
                if (e.sealAttrs.Count == 0) { s.Error(NotUnsealed); return; }
                Roll(s, e, RefreshStones, ProtoID.C2W_REFRESH_SEAL_ATTR);
            });
        }

        /// <summary>The stones unsealing takes: 5 for an orange piece, 20 for a dark-green one, none (not sealable) for the rest.</summary>
        private static int UnSealCost(INFO_EQUIP e)
        {
            int quality = R2ConfigBase<int, R2CfgItem>.dataMap[e.itemId].quality;
            return quality == (int)ItemQualityType.ItemQualityType_orange ? 5 : quality == (int)ItemQualityType.ItemQualityType_darkgreen ? 20 : 0;
        }

        /// <summary>Takes the stones and gives the piece three different seal attributes, each in its row's ranges; the piece goes out as a bag update.</summary>
        private static void Roll(Session s, INFO_EQUIP e, int stones, short op)
        {
            INFO_ITEM stack = s.role.items.Find(i => i.itemId == Stone);
            List<R2CfgSealRate> rows = R2ConfigBase<int, R2CfgSealRate>.dataMap.Values.ToList();
            if (stack == null || stack.stack < stones) { s.Error(NotEnoughStones); return; }
            if (rows.Count == 0) { s.Error(NotSealed); return; }
            Bag.Take(s, stack, stones);
            e.sealAttrs = rows.OrderBy(r => System.Random.Shared.Next()).Take(Attrs).Select(r => new INFO_ATTR
            {
                attrId = (byte)r.attrId, attrVal = System.Random.Shared.Next(r.range1[0], r.range3[1] + 1)
            }).ToList();
            s.Send(new W2C_EQUIP_BAG_UPDATE { op = op, upArray = { e } });
        }
    }
}
