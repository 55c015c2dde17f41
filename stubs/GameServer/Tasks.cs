// Stand-in for the game's server: growth tasks measured from the role's state, and their rewards.
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public static class Tasks
    {
        private const byte Done = 1, Doing = 2, Rewarded = 3;
        private const int GoldItem = 1, DiamondItem = 2;

        /// <summary>The growth task list and its rewards, from the role's progress.</summary>
        public static void Register(Server server)
        {
            server.On(ProtoID.C2W_GROWTH_TASK, (s, bytes) => s.Send(new W2C_GROWTH_TASK { taskGrowth = Growth(s.role) }));
            server.On(ProtoID.C2W_GROWTH_TASK_REWARD, (s, bytes) =>
            {
                Role r = s.role;
                short id = Codec.Read<C2W_GROWTH_TASK_REWARD>(bytes).taskId;
                INFO_GROWTH_TASK task = Growth(r).FirstOrDefault(t => t.taskId == id);
                if (task != null && task.state == Done)
                {
                    int key = id * 100 + task.curSubTaskId;
                    r.growthClaimed.Add(key);
                    Give(s, R2ConfigBase<int, R2CfgTaskGrowth>.dataMap[key].reward);
                }
                s.Send(new W2C_GROWTH_TASK_REWARD { taskGrowth = Growth(r) });
            });
        }

        /// <summary>What a growth task measures: 1 the role's level, 2 its battle score, 3 the furthest map it reached.</summary>
        private static int Progress(Role r, int task)
        {
            switch (task)
            {
                case 1: return r.lv;
                case 2: return r.BtScore;
                case 3: return r.maxMapId;
                default: return 0;
            }
        }

        /// <summary>Each task (rows keyed task * 100 + step) at its first unclaimed step; when all are
        /// claimed, at its last step, rewarded.</summary>
        private static List<INFO_GROWTH_TASK> Growth(Role r)
        {
            return R2ConfigBase<int, R2CfgTaskGrowth>.dataMap.Keys.GroupBy(k => k / 100).OrderBy(g => g.Key).Select(g =>
            {
                int key = g.Where(k => !r.growthClaimed.Contains(k)).DefaultIfEmpty(-1).Min();
                int progress = Progress(r, g.Key);
                byte state = key < 0 ? Rewarded : progress >= R2ConfigBase<int, R2CfgTaskGrowth>.dataMap[key].val ? Done : Doing;
                return new INFO_GROWTH_TASK { taskId = (short)g.Key, curSubTaskId = (byte)((key < 0 ? g.Max() : key) % 100), maxVal = progress, state = state };
            }).ToList();
        }

        /// <summary>Gives the "itemId,count" rewards the role can hold: gold and diamonds.</summary>
        private static void Give(Session s, List<string> rewards)
        {
            Role r = s.role;
            foreach (string reward in rewards ?? new List<string>())
            {
                string[] parts = reward.Split(',');
                int itemId = int.Parse(parts[0]), count = int.Parse(parts[1]);
                if (itemId == GoldItem)
                {
                    r.gold += count;
                    s.Send(new W2C_GOLD_UPDATE { val = count, balance = r.gold });
                }
                else if (itemId == DiamondItem)
                {
                    r.diamond += count;
                    s.Send(new W2C_DIAMOND_UPDATE { val = count, balance = r.diamond });
                }
            }
        }
    }
}
