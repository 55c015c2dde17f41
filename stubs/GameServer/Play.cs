// Stand-in for the game's server: skills, team, shop, activities, lottery,
// mercenary explore, each from the role's state and the client's tables.
using System;
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using Assets.Scripts.Common;
using OBRANOR.Config;

namespace GameServer
{
    public static class Play
    {
        private const byte Gold = 1, Diamond = 2;
        private const short GoldItem = 1;
        private const int GoldPrice = 10;
        /// <summary>Every activity runs from the UTC midnight before the day the server started for eight days (the
        /// stand-in's own times: no table gives them), so its days and "today" turn with the UTC day.</summary>
        public static readonly int ActivityBegin = (int)new DateTimeOffset(DateTime.UtcNow.Date.AddDays(-1)).ToUnixTimeSeconds(),
            ActivityEnd = ActivityBegin + 8 * 86400;

        public static void Register(Server server)
        {
            World world = server.world;
            world.newDay.Add(r => { r.freeGoldLeft = 2; r.paidGoldLeft = 10; r.dailyDone.Clear(); });
            server.On(ProtoID.C2W_MERCENARY_REQ_LIST, (s, bytes) => s.Send(new W2C_MERCENARY_LIST { mercenaries = s.role.mercenaries }));
            server.On(ProtoID.C2W_MERCENARY_REQ_SLOT_LIST, (s, bytes) => Mercenaries.SendSlots(s));
            server.On(ProtoID.C2W_SHOP_GET, (s, bytes) =>
            {
                SendShop(s, Codec.Read<C2W_SHOP_GET>(bytes).ShopType);
            });
            server.On(ProtoID.C2W_SHOP_BUY, (s, bytes) =>
            {
                C2W_SHOP_BUY msg = Codec.Read<C2W_SHOP_BUY>(bytes);
                Role r = s.role;
                if (msg.ShopType == (byte)ShopType.Common)
                {
                    INFO_SHOP_ITEM offer = GoldOffer(r);
                    if (offer.buyTimes > 0 && r.diamond >= offer.money)
                    {
                        if (r.freeGoldLeft > 0) r.freeGoldLeft--; else r.paidGoldLeft--;
                        r.diamond -= offer.money;
                        r.gold += offer.num;
                        if (offer.money > 0)
                            s.Send(new W2C_DIAMOND_UPDATE { op = msg.ShopType, val = -offer.money, balance = r.diamond });
                        s.Send(new W2C_GOLD_UPDATE { val = offer.num, balance = r.gold, op = msg.ShopType });
                        s.Send(new W2C_SHOP_BUY { itemId = offer.itemId, num = offer.num });
                        Tasks.Count(s, UIManager.WindowID.WorldShopWindow);
                    }
                }
                SendShop(s, msg.ShopType);
            });
            server.On(ProtoID.C2W_ACTIVITY, (s, bytes) =>
            {
                s.Send(new W2C_ACTIVITY
                {
                    activies = R2ConfigBase<int, R2CfgActivity>.dataMap.Values.OrderBy(a => a.activityId).Select(a => new INFO_ACTIVITY
                    {
                        activityId = (byte)a.activityId, activityType = (byte)a.typeId, beginTime = ActivityBegin, endTime = ActivityEnd
                    }).ToList()
                });
            });
            server.On(ProtoID.C2W_LOTTERY_REQ_INFO, (s, bytes) => s.Send(new W2C_LOTTERY_RET_INFO
            {
                freeTimes = s.role.lotteryFree, luckPoint = s.role.lotteryLuck, lastFreeAddedTime = s.role.lastLotteryFree, isFirstTime = s.role.lotteryFirst
            }));
            server.On(ProtoID.C2W_MER_EXPLORE_GET, (s, bytes) =>
            {
                Role r = s.role;
                if (Codec.Read<C2W_MER_EXPLORE_GET>(bytes).refresh == 1)
                {
                    r.exploreWait = world.ExploreTasks(r);
                    r.exploreRefreshTs = World.Now();
                }
                s.Send(new W2C_MER_EXPLORE_LIST { taskDoMax = r.exploreDoMax, refreshTs = r.exploreRefreshTs, taskWait = r.exploreWait, taskDo = r.exploreDo });
            });
        }

        private static void SendShop(Session s, byte type)
        {
            s.Send(new W2C_SHOP_REFRESH { ShopType = type, moneyType = Diamond, items = ShopItems(s.role, type) });
        }

        /// <summary>The common shop sells gold for diamonds: free buys first (their count shown as
        /// 100 + left), then paid ones; the gold grows with the role's level. Other shops sell the
        /// item table's goods up to the role's level, at their price.</summary>
        private static List<INFO_SHOP_ITEM> ShopItems(Role role, byte type)
        {
            if (type == (byte)ShopType.Common)
                return new List<INFO_SHOP_ITEM> { GoldOffer(role) };
            return R2ConfigBase<int, R2CfgItem>.dataMap.Values.Where(i => i.price > 0 && i.lv <= role.lv).OrderBy(i => i.itemID)
                .Select(i => new INFO_SHOP_ITEM { itemId = (short)i.itemID, num = 1, moneyType = Gold, money = i.price, off = 10 }).ToList();
        }

        private static INFO_SHOP_ITEM GoldOffer(Role r)
        {
            bool free = r.freeGoldLeft > 0;
            return new INFO_SHOP_ITEM
            {
                itemId = GoldItem, num = 1000 + r.lv * 100, moneyType = Diamond, money = free ? 0 : GoldPrice * (11 - r.paidGoldLeft),
                off = 10, buyTimes = (byte)(free ? 100 + r.freeGoldLeft : r.paidGoldLeft)
            };
        }
    }
}
