// Stand-in for the game's server: the world shop (the town's Shop building), its goods from the
// R2CfgShopNewWorld rows at their R2CfgItem price in gold. A row's kind is its item's: a boost (an R2CfgItem usefulTime, its
// days) runs at once, a pack (a box, opened by its R2CfgGift row) and other goods go to the item bag. A row's buys start again
// with each period of its refresh hours counted from 1970 (24: each UTC day). The stand-in's own numbers: the boost 10140
// doubles the experience and 10141 the gold that battles pay (won map fights, the idle report and the hourly rate).
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using Assets.Scripts.Common;
using OBRANOR.Config;

namespace GameServer
{
    public partial class Role
    {
        /// <summary>When each world shop row was last bought (Unix seconds), and when the experience and gold boosts end.</summary>
        public Dictionary<int, int> worldShopTime = new Dictionary<int, int>();
        public int expBoostEnd, goldBoostEnd;
    }

    public static class Shop
    {
        private const byte Gold = 1, Diamond = 2;
        private const int NotEnoughGold = 1003, NotEnoughDiamond = 1004, NoBuysLeft = 2803;
        private const short ExpBoost = 10140, GoldBoost = 10141;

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

        /// <summary>The table's rows in key order; a row's num limits the buys (-1: no limit, sent as 0) in each period of its
        /// refresh hours (0: for good), and a row bought up tells the days until its next period.</summary>
        private static List<KeyValuePair<int, INFO_SHOP_ITEM>> Goods(Role r)
        {
            int now = World.Now();
            return R2ConfigBase<int, R2CfgShopNewWorld>.dataMap.OrderBy(kv => kv.Key).Select(kv =>
            {
                R2CfgItem item = R2ConfigBase<int, R2CfgItem>.dataMap[kv.Value.itemId];
                byte bought;
                int at, period = kv.Value.refresh * 3600;
                r.worldShopBought.TryGetValue(kv.Key, out bought);
                if (period > 0 && r.worldShopTime.TryGetValue(kv.Key, out at) && at / period != now / period)
                    bought = 0;
                return new KeyValuePair<int, INFO_SHOP_ITEM>(kv.Key, new INFO_SHOP_ITEM
                {
                    itemId = (short)item.itemID, num = 1, moneyType = Gold, money = item.price, off = 100,
                    buyTimes = (byte)System.Math.Max(kv.Value.num, 0), hadBuyTimes = bought, duration = (byte)item.usefulTime,
                    nextBuyDay = (byte)(period > 0 && kv.Value.num > 0 && bought >= kv.Value.num ? ((now / period + 1) * period - now + 86399) / 86400 : 0),
                    subType = (byte)(item.usefulTime > 0 ? ShopSubType.BUFF : item.subType == (int)ItemSubType.ItemSubType_Box ? ShopSubType.PACK : ShopSubType.GOODS)
                });
            }).ToList();
        }

        /// <summary>The boosts running, by their seconds left (W2C_BUFF_INFO: above 0 while running).</summary>
        public static W2C_BUFF_INFO Buffs(Role r)
        {
            int now = World.Now();
            return new W2C_BUFF_INFO { expBuff = System.Math.Max(r.expBoostEnd - now, 0), coinBuff = System.Math.Max(r.goldBoostEnd - now, 0) };
        }

        /// <summary>A battle's payout of experience or gold (Awards' ids) with the boosts running: twice count while its boost runs.</summary>
        public static int Boosted(Role r, int resId, int count)
        {
            int end = resId == Awards.Exp ? r.expBoostEnd : resId == Awards.Gold ? r.goldBoostEnd : 0;
            return World.Now() < end ? count * 2 : count;
        }

        /// <summary>Buys the goods at index (from 0): the price is taken, a boost starts, other goods go to the bag; else the error.</summary>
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
            r.worldShopTime[goods[index].Key] = World.Now();
            if (g.subType == (byte)ShopSubType.BUFF)
            {
                // A boost bought again while it runs adds its days to the end.
                if (g.itemId == ExpBoost)
                    r.expBoostEnd = System.Math.Max(r.expBoostEnd, World.Now()) + g.duration * 86400;
                if (g.itemId == GoldBoost)
                    r.goldBoostEnd = System.Math.Max(r.goldBoostEnd, World.Now()) + g.duration * 86400;
                s.Send(Buffs(r));
            }
            else
                s.Send(new W2C_ITEM_BAG_UPDATE { op = op, upArray = { Bag.Add(world, r, g.itemId, g.num) } });
            s.Send(new W2C_SHOP_BUY { itemId = g.itemId, num = g.num });
        }
    }
}
