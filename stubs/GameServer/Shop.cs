// Stand-in for the game's server: the world shop (the town's Shop building), its goods from the
// R2CfgShopNewWorld rows at their R2CfgItem price in gold, bought into the item bag.
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using Assets.Scripts.Common;
using OBRANOR.Config;

namespace GameServer
{
    public static class Shop
    {
        private const byte Gold = 1, Diamond = 2;
        private const int NotEnoughGold = 1003, NotEnoughDiamond = 1004, NoBuysLeft = 2803;

        /// <summary>Answers the world shop's get and buy; the other shops' requests go on to the handlers before.</summary>
        public static void Register(Server server)
        {
            Server.Handler get = server.Registered(ProtoID.C2W_SHOP_GET), buy = server.Registered(ProtoID.C2W_SHOP_BUY);
            server.On(ProtoID.C2W_SHOP_GET, (s, bytes) =>
            {
                int at = bytes.Position;
                if (Codec.Read<C2W_SHOP_GET>(bytes).ShopType != (byte)ShopType.EXShop) { bytes.Position = at; get(s, bytes); return; }
                Send(s);
            });
            server.On(ProtoID.C2W_SHOP_BUY, (s, bytes) =>
            {
                int at = bytes.Position;
                C2W_SHOP_BUY msg = Codec.Read<C2W_SHOP_BUY>(bytes);
                if (msg.ShopType != (byte)ShopType.EXShop) { bytes.Position = at; buy(s, bytes); return; }
                Buy(server.world, s, msg.index - 1);
                Send(s);
            });
        }

        private static void Send(Session s)
        {
            s.Send(new W2C_SHOP_REFRESH { ShopType = (byte)ShopType.EXShop, moneyType = Gold, items = Goods(s.role).Select(g => g.Value).ToList() });
        }

        /// <summary>The table's rows in key order; a row's num limits the buys (-1: no limit, sent as 0).</summary>
        private static List<KeyValuePair<int, INFO_SHOP_ITEM>> Goods(Role r)
        {
            return R2ConfigBase<int, R2CfgShopNewWorld>.dataMap.OrderBy(kv => kv.Key).Select(kv =>
            {
                R2CfgItem item = R2ConfigBase<int, R2CfgItem>.dataMap[kv.Value.itemId];
                byte bought;
                r.worldShopBought.TryGetValue(kv.Key, out bought);
                return new KeyValuePair<int, INFO_SHOP_ITEM>(kv.Key, new INFO_SHOP_ITEM
                {
                    itemId = (short)item.itemID, num = 1, moneyType = Gold, money = item.price, off = 100,
                    buyTimes = (byte)System.Math.Max(kv.Value.num, 0), hadBuyTimes = bought, subType = (byte)ShopSubType.GOODS
                });
            }).ToList();
        }

        /// <summary>Buys the goods at index (from 0): the price is taken, the item goes to the bag; else the error.</summary>
        private static void Buy(World world, Session s, int index)
        {
            Role r = s.role;
            List<KeyValuePair<int, INFO_SHOP_ITEM>> goods = Goods(r);
            if (index < 0 || index >= goods.Count)
                return;
            INFO_SHOP_ITEM g = goods[index].Value;
            short op = (short)ShopType.EXShop;
            if (g.buyTimes > 0 && g.hadBuyTimes >= g.buyTimes)
            {
                s.Error(NoBuysLeft);
                return;
            }
            if (g.moneyType == Gold ? r.gold < g.money : r.diamond < g.money)
            {
                s.Error(g.moneyType == Gold ? NotEnoughGold : NotEnoughDiamond);
                return;
            }
            if (g.moneyType == Gold)
            {
                r.gold -= g.money;
                s.Send(new W2C_GOLD_UPDATE { val = -g.money, balance = r.gold, op = op });
            }
            else
            {
                r.diamond -= g.money;
                s.Send(new W2C_DIAMOND_UPDATE { val = -g.money, balance = r.diamond, op = op });
            }
            r.worldShopBought[goods[index].Key] = (byte)(g.hadBuyTimes + 1);
            s.Send(new W2C_ITEM_BAG_UPDATE { op = op, upArray = { Bag.Add(world, r, g.itemId, g.num) } });
            s.Send(new W2C_SHOP_BUY { itemId = g.itemId, num = g.num });
        }
    }
}
