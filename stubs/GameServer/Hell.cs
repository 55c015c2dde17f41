// Stand-in for the game's server: hell (the town's PVEEntrance), its floors from R2CfgHell, a fight
// decided by the role's battle score against the floor boss's (a win pays the floor's gold, diamonds and hell coins;
// a loss may bring the demon deal, DevilTrade.cs), tries bought with diamonds.
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public static class Hell
    {
        private const int NotEnoughDiamond = 1004, TopFloor = 1601, NoTries = 1602;

        public static void Register(Server server)
        {
            server.world.newDay.Add(r => { r.hellLeft = 3; r.hellBuys = 0; });
            server.On(ProtoID.C2W_HELL_INFO, (s, bytes) => SendInfo(s));
            server.On(ProtoID.C2W_HELL_FIGHT, (s, bytes) => Fight(server.world, s));
            server.On(ProtoID.C2W_HELL_BUY, (s, bytes) =>
            {
                Role r = s.role;
                int price = 50 * (r.hellBuys / 2 + 1);
                if (r.diamond < price)
                {
                    s.Error(NotEnoughDiamond);
                    return;
                }
                r.diamond -= price;
                r.hellBuys++;
                r.hellLeft++;
                s.Send(new W2C_DIAMOND_UPDATE { val = -price, balance = r.diamond });
                SendInfo(s);
            });
        }

        /// <summary>The floor to fight next (hellFloor is the last one cleared, 0 for none) and its boss's skills.</summary>
        private static void SendInfo(Session s)
        {
            Role r = s.role;
            R2CfgMonster boss = Boss(r);
            s.Send(new W2C_HELL_INFO
            {
                floorId = r.hellFloor, leftCnt = r.hellLeft, lostCnt = r.hellLost, buyCnt = r.hellBuys,
                skills = (boss == null || boss.skills == null ? new List<int>() : boss.skills)
                    .Select(id => new INFO_SKILL_ITEM { skillId = (short)id, skillLv = 1 }).ToList()
            });
        }

        private static R2CfgMonster Boss(Role r)
        {
            R2CfgHell floor;
            return R2ConfigBase<int, R2CfgHell>.dataMap.TryGetValue(r.hellFloor + 1, out floor)
                ? R2ConfigBase<int, R2CfgMonster>.dataMap.Get(floor.bossId) : null;
        }

        /// <summary>The boss's battle score: the sum of its "attrId,value" attributes, as the role's is of its own.</summary>
        private static int Need(R2CfgMonster boss)
        {
            return (boss.attr ?? new List<string>()).Sum(a => int.Parse(a.Split(',')[1]));
        }

        /// <summary>Uses a try: the role wins when its battle score reaches the boss's, clears the floor and takes its award; else a loss is counted.</summary>
        private static void Fight(World world, Session s)
        {
            Role r = s.role;
            R2CfgMonster boss = Boss(r);
            if (boss == null || r.hellLeft == 0)
            {
                s.Error(boss == null ? TopFloor : NoTries);
                return;
            }
            r.hellLeft--;
            Tasks.Count(s, UIManager.WindowID.HellWindow);
            W2C_HELL_FIGHT_RESULT result = new W2C_HELL_FIGHT_RESULT();
            if (r.BtScore >= Need(boss))
            {
                r.hellFloor++;
                r.hellLost = 0;
                result.result = 1;
                foreach (string award in R2ConfigBase<int, R2CfgHell>.dataMap[r.hellFloor].award ?? new List<string>())
                {
                    string[] parts = award.Split(',');
                    INFO_RESOURCE res = new INFO_RESOURCE { resId = short.Parse(parts[0]), count = int.Parse(parts[1]) };
                    if (res.resId != Awards.Gold && res.resId != Awards.Diamond && res.resId != Awards.HellCoin)
                        continue;
                    Awards.Give(world, s, res.resId, res.count);
                    result.awards.Add(res);
                }
            }
            else
                r.hellLost++;
            result.leftCnt = r.hellLeft;
            result.lostCnt = r.hellLost;
            s.Send(result);
            if (result.result == 0)
                DevilTrade.Offer(s);
        }
    }
}
