// Stand-in for the game's server: growth tasks measured from the role's state, daily tasks counted from what the
// role did that day and the liveness boxes they fill, and the rewards of both.
using System;
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public partial class Role
    {
        /// <summary>Liveness boxes (R2CfgTaskLiveness keys) claimed this day.</summary>
        public HashSet<int> livenessClaimed = new HashSet<int>();
    }

    public static class Tasks
    {
        private const byte Done = 1, Doing = 2, Rewarded = 3;
        private const int BoxNotReached = 4700, BoxClaimed = 4701;

        /// <summary>The growth task list and its rewards, from the role's progress; the daily tasks and liveness boxes of the role's day.</summary>
        public static void Register(Server server)
        {
            World world = server.world;
            world.newDay.Add(r => r.livenessClaimed.Clear());
            server.On(ProtoID.C2W_DAILY_TASK, (s, bytes) =>
            {
                Role r = s.role;
                s.Send(new W2C_DAILY_TASK
                {
                    taskDaily = R2ConfigBase<int, R2CfgTaskDaily>.dataMap.Values.OrderBy(t => t.taskId)
                        .Select(t => new INFO_DAILY_TASK { taskId = (short)t.taskId, doCount = Count(r.dailyDone, t.taskId) }).ToList(),
                    taskLiveness = Boxes(r), liveness = (short)Liveness(r)
                });
            });
            server.On(ProtoID.C2W_LIVENESS_TASK_REWARD, (s, bytes) =>
            {
                Role r = s.role;
                short id = Codec.Read<C2W_LIVENESS_TASK_REWARD>(bytes).taskId;
                R2CfgTaskLiveness box = R2ConfigBase<int, R2CfgTaskLiveness>.dataMap.Get(id);
                W2C_LIVENESS_TASK_REWARD reply = new W2C_LIVENESS_TASK_REWARD();
                if (box == null || Liveness(r) < box.taskVal)
                    s.Error(BoxNotReached);
                else if (!r.livenessClaimed.Add(id))
                    s.Error(BoxClaimed);
                else
                    reply.rewards = Give(world, s, box.reward.Concat(VipReward(box, r.viplv) ?? new List<string>()).ToList());
                reply.taskLiveness = Boxes(r);
                s.Send(reply);
            });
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
                    Give(world, s, R2ConfigBase<int, R2CfgTaskGrowth>.dataMap[key].reward);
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

        /// <summary>Counts one thing the role did, by the screen a task row sends the player to (its windowID):
        /// each daily task, king task and the open newbie task of that screen, up to its goal.</summary>
        public static void Count(Session s, UIManager.WindowID window)
        {
            Role r = s.role;
            foreach (R2CfgTaskDaily t in R2ConfigBase<int, R2CfgTaskDaily>.dataMap.Values.Where(t => t.windowID == (int)window))
                r.dailyDone[(short)t.taskId] = (short)Math.Min(t.maxCount, Count(r.dailyDone, t.taskId) + 1);
            KingTasks.Count(r, window);
            NewbieTasks.Count(s, window);
        }

        private static short Count(Dictionary<short, short> done, int taskId)
        {
            short n;
            return done.TryGetValue((short)taskId, out n) ? n : (short)0;
        }

        /// <summary>The day's liveness: the sum of the finished daily tasks' liveness.</summary>
        private static int Liveness(Role r)
        {
            return R2ConfigBase<int, R2CfgTaskDaily>.dataMap.Values.Where(t => Count(r.dailyDone, t.taskId) >= t.maxCount).Sum(t => t.liveness);
        }

        /// <summary>Each liveness box: reached (done) when the day's liveness is at its value, and whether it was claimed.</summary>
        private static List<INFO_LIVENESS_TASK> Boxes(Role r)
        {
            int liveness = Liveness(r);
            return R2ConfigBase<int, R2CfgTaskLiveness>.dataMap.Values.OrderBy(t => t.taskId).Select(t => new INFO_LIVENESS_TASK
            {
                taskId = (short)t.taskId, done = (short)(liveness >= t.taskVal ? 1 : 0), reward = (short)(r.livenessClaimed.Contains(t.taskId) ? 1 : 0)
            }).ToList();
        }

        /// <summary>The box's extra reward for a VIP level (vip1..vip15), null for none.</summary>
        private static List<string> VipReward(R2CfgTaskLiveness box, int viplv)
        {
            return viplv < 1 || viplv > 15 ? null : (List<string>)typeof(R2CfgTaskLiveness).GetField("vip" + viplv).GetValue(box);
        }

        /// <summary>Gives the "itemId,count" rewards (Awards.Give); returns what was given.</summary>
        public static List<INFO_ITEM> Give(World world, Session s, List<string> rewards)
        {
            Role r = s.role;
            List<INFO_ITEM> given = new List<INFO_ITEM>();
            foreach (string reward in rewards ?? new List<string>())
            {
                string[] parts = reward.Split(',');
                int itemId = int.Parse(parts[0]), count = int.Parse(parts[1]);
                given.Add(new INFO_ITEM { itemId = (short)itemId, stack = count });
                Awards.Give(world, s, itemId, count);
            }
            return given;
        }
    }
}
