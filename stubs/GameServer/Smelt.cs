// Stand-in for the game's server: smelting bag equipment into melt value and strengthening stones (and a sealed piece
// into seal stones), and making equipment for melt value: the normal make's offer (refreshed free a few times a day,
// then for diamonds), the special make's list of rare pieces, and the soul make's dark-green piece (a few a day, sealed: Seal.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public partial class Role
    {
        /// <summary>The melt value (Currency.MELT) that smelting gives and making spends.</summary>
        public int melt;
        /// <summary>The normal make's offered piece (no guid yet), null until the make tab first asks.</summary>
        public INFO_EQUIP makeOffer;
        /// <summary>Free refreshes of the normal make's offer, and soul makes, left today.</summary>
        public byte makeFree = Smelt.FreeRefreshes, soulMakes = Smelt.SoulMakes;
    }

    public static class Smelt
    {
        /// <summary>The strengthening stone that smelting gives (the client's strengthen cost, item 10001).</summary>
        public const short Stone = 10001;
        public const byte FreeRefreshes = 3, SoulMakes = 1;
        /// <summary>Diamonds a paid refresh costs; melt value a special and a soul make cost.</summary>
        private const short RefreshDiamonds = 20, SpecialCost = 100, SoulCost = 200;
        /// <summary>Error codes: a piece not in the bag or worn, a locked piece, diamonds short (the client's own codes);
        /// melt value short, the bag full, no make offered, no soul make left today.</summary>
        private const int NoEquip = 1201, Locked = 1203, NotEnoughDiamond = 1004, NotEnoughMelt = 4101, BagFull = 4102, NoOffer = 4103, NoSoulMake = 4104;

        public static void Register(Server server)
        {
            World world = server.world;
            world.newDay.Add(r => { r.makeFree = FreeRefreshes; r.soulMakes = SoulMakes; });
            server.On(ProtoID.C2W_MELT_EQUIP, (s, bytes) => Melt(s, world, Codec.Read<C2W_MELT_EQUIP>(bytes).upArray));
            server.On(ProtoID.C2W_MAKE_NORMAL_GET, (s, bytes) =>
            {
                Role r = s.role;
                if (Codec.Read<C2W_MAKE_NORMAL_GET>(bytes).refresh == 1)
                {
                    if (r.makeFree > 0)
                        r.makeFree--;
                    else if (r.diamond < RefreshDiamonds) { s.Error(NotEnoughDiamond); return; }
                    else
                    {
                        r.diamond -= RefreshDiamonds;
                        s.Send(new W2C_DIAMOND_UPDATE { op = ProtoID.C2W_MAKE_NORMAL_GET, val = -RefreshDiamonds, balance = r.diamond });
                    }
                    r.makeOffer = null;
                }
                SendOffer(s);
            });
            server.On(ProtoID.C2W_MAKE_NORMAL, (s, bytes) =>
            {
                Role r = s.role;
                if (r.makeOffer == null) { s.Error(NoOffer); return; }
                if (Make(s, world, r.makeOffer.itemId, MakeCost(r.makeOffer.itemId), ProtoID.C2W_MAKE_NORMAL, r.makeOffer.rdmAttrs))
                {
                    s.Send(new W2C_MAKE_NORMAL { result = 1 });
                    r.makeOffer = null;
                    SendOffer(s);
                }
            });
            server.On(ProtoID.C2W_MAKE_SPECIAL_REFRESH, (s, bytes) =>
                s.Send(new W2C_MAKE_SPECIAL_REFRESH { itemId = SpecialPieces(s.role), cost = SpecialCost }));
            server.On(ProtoID.C2W_MAKE_SPECIAL, (s, bytes) =>
            {
                short id = Codec.Read<C2W_MAKE_SPECIAL>(bytes).itemId;
                if (!SpecialPieces(s.role).Contains(id)) { s.Error(NoOffer); return; }
                if (Make(s, world, id, SpecialCost, ProtoID.C2W_MAKE_SPECIAL, RandomAttrs(id)))
                    s.Send(new W2C_MAKE_SPECIAL { result = 1 });
            });
            server.On(ProtoID.C2W_MAKE_SOUL_REFRESH, (s, bytes) => SendSoul(s));
            server.On(ProtoID.C2W_MAKE_SOUL, (s, bytes) =>
            {
                Role r = s.role;
                short id = SoulPiece(r);
                if (r.soulMakes == 0 || id == 0) { s.Error(NoSoulMake); return; }
                if (!Make(s, world, id, SoulCost, ProtoID.C2W_MAKE_SOUL, RandomAttrs(id), 1))
                    return;
                r.soulMakes--;
                s.Send(new W2C_MAKE_SOUL { result = 1 });
                SendSoul(s);
            });
        }

        /// <summary>A piece gives a tenth of its price in melt value and a strengthening stone for each quality step; a sealed piece
        /// also gives seal stones, the counts that the client's smelt confirmation shows: 10 for a dark-green piece, 15 once unsealed,
        /// 2 and 3 for the others. The bag gets the new stacks; the reply's results list what the smelt gave.</summary>
        private static void Melt(Session s, World world, List<int> guids)
        {
            Role r = s.role;
            List<INFO_EQUIP> pieces = guids.Distinct().Select(g => r.equips.Find(e => e.itemGuid == g)).ToList();
            if (pieces.Count == 0 || pieces.Any(e => e == null || e.roleId != 0)) { s.Error(NoEquip); return; }
            if (pieces.Any(e => e.locked != 0)) { s.Error(Locked); return; }
            int melt = 0, stones = 0, seals = 0;
            foreach (INFO_EQUIP e in pieces)
            {
                R2CfgItem cfg = R2ConfigBase<int, R2CfgItem>.dataMap[e.itemId];
                melt += cfg.price / 10;
                stones += cfg.quality;
                if (e.isseal == 1)
                    seals += cfg.quality == (int)ItemQualityType.ItemQualityType_darkgreen ? (e.sealAttrs.Count > 0 ? 15 : 10) : (e.sealAttrs.Count > 0 ? 3 : 2);
                r.equips.Remove(e);
            }
            r.melt += melt;
            W2C_MELT_RESULT reply = new W2C_MELT_RESULT { meltVal = r.melt, delArray = pieces.Select(e => e.itemGuid).ToList() };
            reply.resultItem.Add(new INFO_ITEM { itemId = (short)Currency.MELT, stack = melt });
            foreach ((short id, int count) in new[] { (Stone, stones), (Seal.Stone, seals) }.Where(g => g.Item2 > 0))
            {
                Bag.Give(world, s, id, count);
                reply.resultItem.Add(new INFO_ITEM { itemId = id, stack = count });
            }
            s.Send(reply);
        }

        /// <summary>Takes the melt value, puts the new piece (sealed for the soul make) in the bag; false (refused) when melt value or bag room is short.</summary>
        private static bool Make(Session s, World world, short itemId, int cost, short op, List<INFO_ATTR> attrs, byte seal = 0)
        {
            Role r = s.role;
            if (r.melt < cost) { s.Error(NotEnoughMelt); return false; }
            if (r.equips.Count(e => e.roleId == 0) >= r.bagCapacity) { s.Error(BagFull); return false; }
            r.melt -= cost;
            s.Send(new W2C_MELT_UPDATE { val = -cost, balance = r.melt, op = op });
            INFO_EQUIP piece = new INFO_EQUIP { itemGuid = world.NewGuid(), itemId = itemId, rdmAttrs = attrs.ToList(), isseal = seal };
            r.equips.Add(piece);
            s.Send(new W2C_EQUIP_BAG_UPDATE { op = op, upArray = { piece } });
            return true;
        }

        /// <summary>The normal make offers a random common or uncommon piece of the role's level, at a fifth of its price in melt value.</summary>
        private static void SendOffer(Session s)
        {
            Role r = s.role;
            if (r.makeOffer == null)
            {
                List<R2CfgItem> pieces = Pieces(r.lv).Where(c => c.quality <= (int)ItemQualityType.ItemQualityType_green).ToList();
                if (pieces.Count == 0) { s.Error(NoOffer); return; }
                short id = (short)pieces[Random.Shared.Next(pieces.Count)].itemID;
                r.makeOffer = new INFO_EQUIP { itemId = id, rdmAttrs = RandomAttrs(id) };
            }
            s.Send(new W2C_MAKE_NORMAL_REFRESH_EQUIP { equip = r.makeOffer, freeMakeCount = r.makeFree, needDiamond = RefreshDiamonds, cost = MakeCost(r.makeOffer.itemId) });
        }

        private static short MakeCost(short itemId)
        {
            return (short)(R2ConfigBase<int, R2CfgItem>.dataMap[itemId].price / 5);
        }

        /// <summary>The special make's pieces: the blue and purple ones of the role's level.</summary>
        private static List<short> SpecialPieces(Role r)
        {
            return Pieces(r.lv).Where(c => c.quality == (int)ItemQualityType.ItemQualityType_blue || c.quality == (int)ItemQualityType.ItemQualityType_purple)
                .Select(c => (short)c.itemID).ToList();
        }

        /// <summary>The soul make's piece: the first dark-green one of the role's level, or 0.</summary>
        private static short SoulPiece(Role r)
        {
            return (short)Pieces(r.lv).Where(c => c.quality == (int)ItemQualityType.ItemQualityType_darkgreen).Select(c => c.itemID).FirstOrDefault();
        }

        private static void SendSoul(Session s)
        {
            s.Send(new W2C_MAKE_SOUL_REFRESH { itemId = SoulPiece(s.role), makeCount = s.role.soulMakes, cost = SoulCost });
        }

        /// <summary>The equipment rows (a body part, a random attribute range) up to the level, in id order, but for those that other
        /// ways give: the hell shop's goods (R2CfgHellShop) and suit pieces (composed from fragments, R2CfgCompose).</summary>
        private static IEnumerable<R2CfgItem> Pieces(int lv)
        {
            return R2ConfigBase<int, R2CfgItem>.dataMap.Values
                .Where(c => c.typeID == 1 && c.bodyParts != 0 && c.lv <= lv && c.rdmAttr != null && c.rdmAttr.Count >= 2
                    && !R2ConfigBase<int, R2CfgHellShop>.dataMap.Values.Any(h => h.itemId == c.itemID)
                    && !R2ConfigBase<int, R2CfgCompose>.dataMap.Values.Any(m => m.targetID == c.itemID)).OrderBy(c => c.itemID);
        }

        /// <summary>A made piece's base attributes: strength, agility, intelligence and stamina, each in its row's rdmAttr range.</summary>
        public static List<INFO_ATTR> RandomAttrs(short itemId)
        {
            List<int> range = R2ConfigBase<int, R2CfgItem>.dataMap[itemId].rdmAttr;
            return new[] { AttrEnum.ATTR_STR, AttrEnum.ATTR_AGI, AttrEnum.ATTR_INT, AttrEnum.ATTR_STA }
                .Select(a => new INFO_ATTR { attrId = (byte)a, attrVal = Random.Shared.Next(range[0], range[1] + 1) }).ToList();
        }

    }
}
