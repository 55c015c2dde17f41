// Stand-in for the game's server: the tavern's draws (SearchWindow). A pool is an R2CfgLotteryType row;
// its lots are the R2CfgLottery rows keyed typeId * 100 + n, each one equal share of the draw. A mercenary
// the role already owns comes as its pieces.
using System;
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public static class Search
    {
        private const int Free = 1, Luck = 5, Mercenary = 1;
        private const byte Item = 2;
        private const short GoldItem = 1, DiamondItem = 2, Op = 1094;
        private const int NotEnoughGold = 1003, NotEnoughDiamond = 1004, NoFreeDraw = 2901, NotEnoughLuck = 2902;

        public static void Register(Server server)
        {
            server.On(ProtoID.C2W_LOTTERY_DRAW, (s, bytes) => Draw(server.world, s, Codec.Read<C2W_LOTTERY_DRAW>(bytes).drawType));
        }

        /// <summary>Takes the pool's price (a free draw, luck points, or resCost "itemId,count": gold, diamonds or
        /// a bag item whose shortfall is paid at resDiamond each), then draws drawTimes lots into the role.</summary>
        private static void Draw(World world, Session s, int typeId)
        {
            Role r = s.role;
            R2CfgLotteryType pool;
            if (!R2ConfigBase<int, R2CfgLotteryType>.dataMap.TryGetValue(typeId, out pool))
                return;
            List<R2CfgLottery> lots = R2ConfigBase<int, R2CfgLottery>.dataMap.Values.Where(l => l.id / 100 == typeId).OrderBy(l => l.id).ToList();
            if (lots.Count == 0)
                return;
            int error = Pay(s, pool);
            if (error != 0)
            {
                s.Error(error);
                return;
            }
            W2C_LOTTERY_DRAW_RESULT result = new W2C_LOTTERY_DRAW_RESULT();
            List<INFO_MERCENARY> gained = new List<INFO_MERCENARY>();
            List<INFO_ITEM> stacks = new List<INFO_ITEM>();
            for (int i = 0; i < Math.Max(1, pool.drawTimes); i++)
            {
                R2CfgLottery lot = lots[Random.Shared.Next(lots.Count)];
                if (lot.awardType == Mercenary && r.mercenaries.Any(m => m.mercenaryId == lot.awardId))
                {
                    // A mercenary the role owns comes as the pieces it is composed of (its R2CfgComposeMer row), a whole one's worth each.
                    R2CfgComposeMer pieces = R2ConfigBase<int, R2CfgComposeMer>.dataMap.Values.FirstOrDefault(c => c.targetID == lot.awardId);
                    if (pieces == null)
                        continue;
                    result.info.Add(new INFO_LOTTERY_ITEM { lType = Item, id = (short)pieces.itemID, num = (short)(pieces.fromNum * lot.awardNum) });
                    INFO_ITEM got = Bag.Add(world, r, (short)pieces.itemID, pieces.fromNum * lot.awardNum);
                    if (!stacks.Contains(got))
                        stacks.Add(got);
                    continue;
                }
                result.info.Add(new INFO_LOTTERY_ITEM { lType = (byte)lot.awardType, id = (short)lot.awardId, num = (short)lot.awardNum });
                if (lot.awardType == Mercenary)
                {
                    R2CfgMercenary merc;
                    if (!R2ConfigBase<int, R2CfgMercenary>.dataMap.TryGetValue(lot.awardId, out merc))
                        continue;
                    INFO_MERCENARY own = new INFO_MERCENARY { mercenaryId = (short)lot.awardId, curStar = (byte)merc.oriStar };
                    r.mercenaries.Add(own);
                    gained.Add(own);
                }
                else
                {
                    INFO_ITEM stack = Bag.Add(world, r, (short)lot.awardId, lot.awardNum);
                    if (!stacks.Contains(stack))
                        stacks.Add(stack);
                }
            }
            r.lotteryFirst = 0;
            Tasks.Count(s, UIManager.WindowID.SearchWindow);
            if (gained.Count > 0)
            {
                s.Send(new W2C_MERCENARY_LIST { mercenaries = gained });
                Mercenaries.SendBoost(s);
            }
            if (stacks.Count > 0)
                s.Send(new W2C_ITEM_BAG_UPDATE { op = Op, upArray = stacks });
            s.Send(result);
            s.Send(new W2C_LOTTERY_RET_INFO { freeTimes = r.lotteryFree, luckPoint = r.lotteryLuck, lastFreeAddedTime = r.lastLotteryFree, isFirstTime = r.lotteryFirst });
        }

        /// <summary>0 when paid, else the error code.</summary>
        private static int Pay(Session s, R2CfgLotteryType pool)
        {
            Role r = s.role;
            if (pool.type == Free)
            {
                if (r.lotteryFree == 0)
                    return NoFreeDraw;
                r.lotteryFree--;
                r.lastLotteryFree = World.Now();
                return 0;
            }
            if (pool.type == Luck)
            {
                if (r.lotteryLuck < pool.lp)
                    return NotEnoughLuck;
                r.lotteryLuck -= (short)pool.lp;
                return 0;
            }
            string[] cost = pool.resCost[0].Split(',');
            short itemId = short.Parse(cost[0]);
            int need = int.Parse(cost[1]);
            if (itemId == GoldItem)
            {
                if (r.gold < need)
                    return NotEnoughGold;
                r.gold -= need;
                s.Send(new W2C_GOLD_UPDATE { val = -need, balance = r.gold, op = Op });
                return 0;
            }
            INFO_ITEM stack = r.items.Find(i => i.itemId == itemId);
            int have = itemId == DiamondItem ? 0 : Math.Min(need, stack != null ? stack.stack : 0);
            int diamonds = itemId == DiamondItem ? need : (need - have) * pool.resDiamond;
            if (r.diamond < diamonds)
                return NotEnoughDiamond;
            if (diamonds > 0)
            {
                r.diamond -= diamonds;
                s.Send(new W2C_DIAMOND_UPDATE { val = -diamonds, balance = r.diamond, op = Op });
            }
            if (have > 0)
                Bag.Take(s, stack, have);
            return 0;
        }

    }
}
