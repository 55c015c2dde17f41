// Stand-in for the game's server: the luck activities (R2CfgActivity rows by their ActivityType). The lucky nine shop
// (ShopType.ActivityShop) hides the R2CfgAtyShop prizes in nine boxes; the n-th box opened costs the n-th diamonds of
// R2cfgCommon "ActivityShop_open", each box adds "ActivityShop_luck" percent of luck and at 100 the next box pays
// double; a refresh deals nine new boxes, free once all are open, else for "ActivityShop_refresh" diamonds. Each
// diamond spent there is a lucky point: rank list 9 orders the roles by them, list 11 gives today's R2CfgLuckNine
// places to the roles whose points today reach their minimums. The activity's details (C2W_LIMIT_ACTIVITY) carry the
// points and, as its sub tasks, each place's prizes of the day.
// The turnplate (diamonds) and the fruit machine (gold) spin for R2cfgCommon "<ActivityType>_price" and pay one of their
// "<ActivityType>_prizes" ("itemId,count|..."), each an equal share; their details give the spins the role's money
// covers and the price. The diamond pool draws one or five of its 18 "DiamondPool_prizes" for "DiamondPool_price" or
// "DiamondPoolFivetimes_price" diamonds; each draw's price goes into the world's pool (from "DiamondPool_start"), and
// its third and twelfth slots pay the whole pool. Other activities go on to the handlers before.
using System;
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using Assets.Scripts.Common;
using OBRANOR.Config;

namespace GameServer
{
    public partial class Role
    {
        /// <summary>Diamonds spent in the lucky nine shop, in all and today; its luck (percent) and its nine boxes.</summary>
        public int luckyPoints, luckyToday;
        public int luckyLuck;
        public List<INFO_SHOP_ITEM> luckyBoxes;
        /// <summary>The diamond pool's slot (from 1) that the role's last draw stopped on first.</summary>
        public int poolSlot;
    }

    public partial class World
    {
        /// <summary>The diamonds in the diamond pool (-1 before the first draw), and the latest draws of every role, newest last.</summary>
        public int diamondPool = -1;
        public readonly List<INFO_DIAMOND_POOL_LOG> poolLog = new List<INFO_DIAMOND_POOL_LOG>();
    }

    public static class Luck
    {
        private const byte Gold = 1, Diamond = 2, Shop = (byte)ShopType.ActivityShop;
        private const int Boxes = 9, PoolSlots = 18, LogLength = 20;
        /// <summary>The diamond pool's slots that pay the pool (from 0), as DiamondPoolWindow draws them.</summary>
        private static readonly int[] Jackpots = { 2, 11 };
        private const int NoBoxLeft = 2803;

        /// <summary>Registered after Shops: the lucky nine shop's requests and the luck activities' details are answered
        /// here, the rest go on to the handlers before.</summary>
        public static void Register(Server server)
        {
            World world = server.world;
            world.newDay.Add(r => r.luckyToday = 0);
            Server.Handler get = server.Registered(ProtoID.C2W_SHOP_GET), buy = server.Registered(ProtoID.C2W_SHOP_BUY),
                refresh = server.Registered(ProtoID.C2W_SHOP_REFRESH), details = server.Registered(ProtoID.C2W_LIMIT_ACTIVITY),
                reward = server.Registered(ProtoID.C2W_LIMIT_ACTIVITY_REWARD);
            server.On(ProtoID.C2W_SHOP_GET, (s, bytes) =>
            {
                int at = bytes.Position;
                if (Codec.Read<C2W_SHOP_GET>(bytes).ShopType != Shop) { bytes.Position = at; get(s, bytes); return; }
                SendBoxes(s);
            });
            server.On(ProtoID.C2W_SHOP_BUY, (s, bytes) =>
            {
                int at = bytes.Position;
                C2W_SHOP_BUY msg = Codec.Read<C2W_SHOP_BUY>(bytes);
                if (msg.ShopType != Shop) { bytes.Position = at; buy(s, bytes); return; }
                Open(world, s, msg.index - 1);
                SendBoxes(s);
            });
            server.On(ProtoID.C2W_SHOP_REFRESH, (s, bytes) =>
            {
                int at = bytes.Position;
                if (Codec.Read<C2W_SHOP_REFRESH>(bytes).ShopType != Shop) { bytes.Position = at; refresh(s, bytes); return; }
                int price = RefreshPrice(s.role);
                if (Shops.Error(s, Shops.Pay(world, s, Diamond, price, ProtoID.C2W_SHOP_REFRESH)))
                    return;
                s.role.luckyBoxes = null;
                Spent(world, s, price);
                SendBoxes(s);
            });
            server.On(ProtoID.C2W_LIMIT_ACTIVITY, (s, bytes) =>
            {
                int at = bytes.Position;
                R2CfgActivity row = R2ConfigBase<int, R2CfgActivity>.dataMap.Get(Codec.Read<C2W_LIMIT_ACTIVITY>(bytes).id);
                if (row != null && IsLuck(row))
                {
                    s.Send(Details(world, s.role, row));
                    if ((ActivityType)row.typeId == ActivityType.DiamondPool && world.poolLog.Count > 0)
                        s.Send(new W2C_DIAMOND_POOL_LOG { atyLog = world.poolLog });
                }
                else if (details != null)
                {
                    bytes.Position = at;
                    details(s, bytes);
                }
            });
            server.On(ProtoID.C2W_LIMIT_ACTIVITY_REWARD, (s, bytes) =>
            {
                int at = bytes.Position;
                C2W_LIMIT_ACTIVITY_REWARD msg = Codec.Read<C2W_LIMIT_ACTIVITY_REWARD>(bytes);
                R2CfgActivity row = R2ConfigBase<int, R2CfgActivity>.dataMap.Get(msg.id);
                if (row != null && IsLuck(row) && (ActivityType)row.typeId != ActivityType.LuckyNineShop)
                    Spin(world, s, row, msg.subTaskId);
                else if (reward != null)
                {
                    bytes.Position = at;
                    reward(s, bytes);
                }
            });
        }

        /// <summary>The times the activity list gives every activity (Play's C2W_ACTIVITY); deadline is the seconds left.</summary>
        private static W2C_LIMIT_ACTIVITY Running(R2CfgActivity row)
        {
            return new W2C_LIMIT_ACTIVITY { id = (short)row.activityId, state = 1, beginTime = Play.ActivityBegin, endTime = Play.ActivityEnd, deadline = Play.ActivityEnd - World.Now() };
        }

        private static bool IsLuck(R2CfgActivity row)
        {
            ActivityType type = (ActivityType)row.typeId;
            return type == ActivityType.LuckyNineShop || type == ActivityType.TurnPlate || type == ActivityType.FruitMachine || type == ActivityType.DiamondPool;
        }

        private static string Setting(string key)
        {
            return R2ConfigBase<string, R2cfgCommon>.dataMap[key].value;
        }

        /// <summary>A wheel's prizes; the diamond pool's jackpot slots hold the pool.</summary>
        private static List<INFO_ACTIVITY_ITEM> WheelPrizes(World world, ActivityType type)
        {
            List<INFO_ACTIVITY_ITEM> prizes = Setting(type + "_prizes").Split('|').Select(p => p.Split(','))
                .Select(p => new INFO_ACTIVITY_ITEM { itemID = short.Parse(p[0]), num = int.Parse(p[1]) }).ToList();
            if (type == ActivityType.DiamondPool)
            {
                if (world.diamondPool < 0)
                    world.diamondPool = int.Parse(Setting("DiamondPool_start"));
                foreach (int slot in Jackpots)
                    prizes[slot] = new INFO_ACTIVITY_ITEM { itemID = Diamond, num = world.diamondPool };
            }
            return prizes;
        }

        /// <summary>The wheel's money and the price of one spin (five draws for the diamond pool when five).</summary>
        private static int Price(ActivityType type, bool five)
        {
            return int.Parse(Setting(five ? "DiamondPoolFivetimes_price" : type + "_price"));
        }

        private static byte Money(ActivityType type)
        {
            return type == ActivityType.FruitMachine ? Gold : Diamond;
        }

        private static W2C_LIMIT_ACTIVITY Details(World world, Role r, R2CfgActivity row)
        {
            W2C_LIMIT_ACTIVITY msg = Running(row);
            ActivityType type = (ActivityType)row.typeId;
            if (type != ActivityType.LuckyNineShop)
            {
                // The spins the role's money covers and the price; the last slot the pool's draws stopped on.
                int price = Price(type, false);
                msg.val = type == ActivityType.DiamondPool ? r.poolSlot : (int)Math.Min(int.MaxValue, (Money(type) == Gold ? r.gold : r.diamond) / price);
                msg.paramOne = price;
                msg.subTasks.Add(new INFO_ACTIVITY_SUB_TASK { subTaskId = 1, reward = WheelPrizes(world, type) });
                return msg;
            }
            msg.val = r.luckyPoints;
            int day = Day(msg);
            msg.subTasks = R2ConfigBase<int, R2CfgLuckNine>.dataMap.Values.OrderBy(p => p.rank).Select(p => new INFO_ACTIVITY_SUB_TASK
            {
                subTaskId = (short)p.rank, subTaskVal = p.rank, reward = Prizes(p, day)
            }).ToList();
            return msg;
        }

        /// <summary>The day of the activity, 1 to 7.</summary>
        private static int Day(W2C_LIMIT_ACTIVITY running)
        {
            return Math.Min(7, (World.Now() - running.beginTime) / 86400 + 1);
        }

        /// <summary>A place's prizes on a day of the activity ("itemId,count" entries of its day1..day7).</summary>
        private static List<INFO_ACTIVITY_ITEM> Prizes(R2CfgLuckNine place, int day)
        {
            List<string> prizes = new[] { place.day1, place.day2, place.day3, place.day4, place.day5, place.day6, place.day7 }[day - 1];
            return (prizes ?? new List<string>()).Select(p => p.Split(',')).Select(p => new INFO_ACTIVITY_ITEM { itemID = short.Parse(p[0]), num = int.Parse(p[1]) }).ToList();
        }

        /// <summary>Rank list 9: the roles with lucky points, most first.</summary>
        public static List<INFO_RANK_ITEM> PointsList(World world, int len)
        {
            return world.Roles.Where(r => r.luckyPoints > 0).OrderByDescending(r => r.luckyPoints).ThenBy(r => r.id).Take(len)
                .Select(r => Rank(r, 9, r.luckyPoints)).ToList();
        }

        /// <summary>Rank list 11: today's places of R2CfgLuckNine, each to the next role by today's points that reaches its
        /// minimums (else a place without a name); sex carries the activity's day, lv the asking role's points today.</summary>
        public static List<INFO_RANK_ITEM> TodayList(World world, Role asking)
        {
            List<Role> roles = world.Roles.Where(r => r.luckyToday > 0).OrderByDescending(r => r.luckyToday).ThenBy(r => r.id).ToList();
            R2CfgActivity row = R2ConfigBase<int, R2CfgActivity>.dataMap.Values.FirstOrDefault(a => (ActivityType)a.typeId == ActivityType.LuckyNineShop);
            byte day = (byte)(row == null ? 1 : Day(Running(row)));
            int next = 0;
            return R2ConfigBase<int, R2CfgLuckNine>.dataMap.Values.OrderBy(p => p.rank).Select(p =>
            {
                Role holder = next < roles.Count && roles[next].luckyToday >= p.minimums ? roles[next++] : null;
                INFO_RANK_ITEM item = holder == null ? new INFO_RANK_ITEM { name = "", gName = "", sign = "" } : Rank(holder, 11, holder.luckyToday);
                item.sex = day;
                item.lv = (short)asking.luckyToday;
                return item;
            }).ToList();
        }

        private static INFO_RANK_ITEM Rank(Role r, int list, int points)
        {
            return new INFO_RANK_ITEM { pid = r.id, rid = (byte)list, career = r.career, hero = r.career, name = r.name, sex = r.sex, gName = "", lv = r.lv, mainVal = points, sign = r.sign, regenerateLv = r.regenerateLv };
        }

        /// <summary>The role's nine boxes, dealt anew when it has none: each hides one R2CfgAtyShop prize, in random order.</summary>
        private static List<INFO_SHOP_ITEM> Deal(Role r)
        {
            if (r.luckyBoxes == null)
            {
                List<R2CfgAtyShop> prizes = R2ConfigBase<int, R2CfgAtyShop>.dataMap.Values.OrderBy(p => Random.Shared.Next()).ToList();
                r.luckyBoxes = Enumerable.Range(0, Boxes).Select(i => prizes[i % prizes.Count]).Select(p => new INFO_SHOP_ITEM
                {
                    itemId = (short)p.itemId, num = p.num, moneyType = Diamond, off = 100, buyTimes = 1, subType = (byte)ShopSubType.GOODS
                }).ToList();
            }
            return r.luckyBoxes;
        }

        /// <summary>The diamonds the next box costs (the n-th price for the n-th box opened).</summary>
        private static int OpenPrice(Role r)
        {
            string[] prices = R2ConfigBase<string, R2cfgCommon>.dataMap["ActivityShop_open"].value.Split(',');
            return int.Parse(prices[Math.Min(Deal(r).Count(b => b.buyTimes == 0), prices.Length - 1)]);
        }

        private static int RefreshPrice(Role r)
        {
            return Deal(r).All(b => b.buyTimes == 0) ? 0 : int.Parse(R2ConfigBase<string, R2cfgCommon>.dataMap["ActivityShop_refresh"].value);
        }

        /// <summary>The boxes (an opened one has buyTimes 0; each carries the next box's price), the refresh price and the luck.</summary>
        private static void SendBoxes(Session s)
        {
            List<INFO_SHOP_ITEM> boxes = Deal(s.role);
            int price = OpenPrice(s.role);
            boxes.ForEach(b => b.money = price);
            s.Send(new W2C_SHOP_REFRESH { ShopType = Shop, moneyType = Diamond, money = RefreshPrice(s.role), luck = s.role.luckyLuck, items = boxes });
        }

        /// <summary>Opens the box at index (from 0) for its price: its prize (doubled at full luck) goes to the role;
        /// the reply names the box (from 1) and whether it paid double.</summary>
        private static void Open(World world, Session s, int index)
        {
            Role r = s.role;
            List<INFO_SHOP_ITEM> boxes = Deal(r);
            if (index < 0 || index >= boxes.Count)
                return;
            INFO_SHOP_ITEM box = boxes[index];
            int price = OpenPrice(r);
            if (Shops.Error(s, box.buyTimes == 0 ? NoBoxLeft : Shops.Pay(world, s, Diamond, price, ProtoID.C2W_SHOP_BUY)))
                return;
            bool twice = r.luckyLuck >= 100;
            r.luckyLuck = twice ? 0 : Math.Min(100, r.luckyLuck + int.Parse(R2ConfigBase<string, R2cfgCommon>.dataMap["ActivityShop_luck"].value));
            box.buyTimes = 0;
            if (twice)
                box.num *= 2;
            Awards.Give(world, s, box.itemId, box.num, ProtoID.C2W_SHOP_BUY);
            s.Send(new W2C_SHOP_BUY { itemId = (short)(index + 1), num = box.num, param = (byte)(twice ? 1 : 0) });
            Spent(world, s, price);
        }

        /// <summary>A spin of the turnplate or the fruit machine, or one or five (draws 5) draws of the diamond pool: the
        /// price is taken, each draw pays a slot at random (sealId: the slot from 1), the details and the pool's log follow.</summary>
        private static void Spin(World world, Session s, R2CfgActivity row, int draws)
        {
            Role r = s.role;
            ActivityType type = (ActivityType)row.typeId;
            bool pool = type == ActivityType.DiamondPool, five = pool && draws == 5;
            int price = Price(type, five);
            if (Shops.Error(s, Shops.Pay(world, s, Money(type), price, ProtoID.C2W_LIMIT_ACTIVITY_REWARD)))
                return;
            W2C_LIMIT_ACTIVITY_REWARD result = new W2C_LIMIT_ACTIVITY_REWARD { param = row.activityId };
            if (pool)
                world.diamondPool = WheelPrizes(world, type)[Jackpots[0]].num + price;
            for (int i = 0; i < (five ? 5 : 1); i++)
            {
                List<INFO_ACTIVITY_ITEM> prizes = WheelPrizes(world, type);
                int slot = Random.Shared.Next(pool ? PoolSlots : prizes.Count);
                INFO_ACTIVITY_ITEM prize = new INFO_ACTIVITY_ITEM { itemID = prizes[slot].itemID, num = prizes[slot].num, sealId = (byte)(slot + 1) };
                result.awardItem.Add(prize);
                Awards.Give(world, s, prize.itemID, prize.num, ProtoID.C2W_LIMIT_ACTIVITY_REWARD);
                if (!pool)
                    continue;
                if (Jackpots.Contains(slot))
                    world.diamondPool = int.Parse(Setting("DiamondPool_start"));
                world.poolLog.Add(new INFO_DIAMOND_POOL_LOG { name = r.name, itemId = prize.itemID, num = prize.num, ts = World.Now() });
                if (world.poolLog.Count > LogLength)
                    world.poolLog.RemoveAt(0);
            }
            if (pool)
                r.poolSlot = result.awardItem[0].sealId;
            s.Send(result);
            s.Send(Details(world, r, row));
            if (pool)
                s.Send(new W2C_DIAMOND_POOL_LOG { atyLog = world.poolLog });
        }

        /// <summary>Diamonds spent in the lucky nine shop become lucky points; the activity's details follow.</summary>
        private static void Spent(World world, Session s, int diamonds)
        {
            s.role.luckyPoints += diamonds;
            s.role.luckyToday += diamonds;
            R2CfgActivity row = R2ConfigBase<int, R2CfgActivity>.dataMap.Values.FirstOrDefault(a => (ActivityType)a.typeId == ActivityType.LuckyNineShop);
            if (row != null)
                s.Send(Details(world, s.role, row));
        }
    }
}
