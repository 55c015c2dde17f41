// Stand-in for the game's server: bag expansion for diamonds, and using items and gifts by their R2CfgGift rows.
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public static class Pack
    {
        private const short Expand = 10, MaxCapacity = 200;
        private const int NotEnoughDiamond = 1004, NoItem = 1005;

        /// <summary>Expansion at the client's price (GameData.bagExpDiamond); use item and use gift.</summary>
        public static void Register(Server server)
        {
            server.On(ProtoID.C2W_BAG_EXPAND, (s, bytes) =>
            {
                Role r = s.role;
                if (r.bagCapacity + Expand > MaxCapacity) return;
                if (r.diamond < GameData.bagExpDiamond) { s.Error(NotEnoughDiamond); return; }
                r.diamond -= GameData.bagExpDiamond;
                s.Send(new W2C_DIAMOND_UPDATE { op = ProtoID.C2W_BAG_EXPAND, val = -GameData.bagExpDiamond, balance = r.diamond });
                r.bagCapacity += Expand;
                s.Send(new W2C_BAG_EXPAND { capcity = r.bagCapacity });
            });
            server.On(ProtoID.C2W_USE_ITEM, (s, bytes) =>
            {
                C2W_USE_ITEM msg = Codec.Read<C2W_USE_ITEM>(bytes);
                W2C_USE_ITEM reply = new W2C_USE_ITEM();
                if (Use(server.world, s, msg.itemId, msg.num, reply)) s.Send(reply);
            });
            server.On(ProtoID.C2W_USE_GIFT, (s, bytes) =>
            {
                C2W_USE_GIFT msg = Codec.Read<C2W_USE_GIFT>(bytes);
                if (Use(server.world, s, msg.itemId, msg.num, new W2C_USE_ITEM())) s.Send(ProtoID.W2C_USE_GIFT, new ByteArray());
            });
        }

        /// <summary>Takes num of the item from the bag and gives num times its R2CfgGift row (gold, diamonds, experience or bag items).</summary>
        private static bool Use(World world, Session s, short itemId, short num, W2C_USE_ITEM got)
        {
            Role r = s.role;
            INFO_ITEM stack = r.items.Find(i => i.itemId == itemId);
            R2CfgGift gift = R2ConfigBase<int, R2CfgGift>.dataMap.Get(itemId);
            if (num <= 0 || stack == null || stack.stack < num || gift == null)
            {
                s.Error(NoItem);
                return false;
            }
            Bag.Take(s, stack, num);
            for (int k = 0; k < gift.giftID.Count; k++)
            {
                int id = gift.giftID[k], count = gift.num[k] * num;
                got.items.Add(new INFO_ITEM { itemId = (short)id, stack = count });
                Awards.Give(world, s, id, count, ProtoID.C2W_USE_ITEM);
            }
            return true;
        }

        /// <summary>Adds experience; the level rises while the R2CfgRoleExp row of the level asks no more and a next row exists (a new level may open a time shop,
        /// sent after what beforeShops sends).</summary>
        public static void AddExp(Role r, Session s, int count, System.Action beforeShops = null)
        {
            short before = r.lv;
            r.expr += count;
            R2CfgRoleExp next;
            while (R2ConfigBase<int, R2CfgRoleExp>.dataMap.TryGetValue(r.lv, out next) && r.expr >= next.lvexp
                && R2ConfigBase<int, R2CfgRoleExp>.dataMap.ContainsKey(r.lv + 1))
            {
                r.expr -= next.lvexp;
                r.lv++;
                World.UpdateAttrs(r);
            }
            s.Send(new W2C_EXPR_UPDATE { val = count, lv = r.lv, expr = r.expr });
            beforeShops?.Invoke();
            if (r.lv != before)
                Shops.TierUp(s);
        }
    }
}
