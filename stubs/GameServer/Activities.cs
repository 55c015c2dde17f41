// Stand-in for the game's server: limited activities (C2W_LIMIT_ACTIVITY) of the OP activity window, the festival and the
// king task ranking: each activity's goals, the role's progress from its state, and each reached goal's reward paid once.
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public partial class Role
    {
        /// <summary>Limited activity goals whose reward was taken: (activity id, goal id).</summary>
        public HashSet<(short, short)> activityClaimed = new HashSet<(short, short)>();
    }

    public static class Activities
    {
        private const byte NotReached = 0, Reachable = 1, Claimed = 2;
        private const int GoalNotReached = 4707, GoalClaimed = 4708;

        /// <summary>A goal: reached when the activity's progress is at val, or for an exchange (the festival) when the
        /// role holds the "itemId,count" items it takes; its "itemId,count" rewards.</summary>
        private sealed class Goal
        {
            public readonly short id;
            public readonly int val;
            public readonly string[] takes, rewards;

            public Goal(short id, int val, string takes, params string[] rewards)
            {
                this.id = id;
                this.val = val;
                this.takes = takes == null ? new string[0] : new[] { takes };
                this.rewards = rewards;
            }
        }

        /// <summary>The goals of each activity (R2CfgActivity key): the server's own rows, the client's tables describe
        /// only the activity. 180: levels reached; 2: festival exchanges of lanterns (27000); 45: the king task ranking's
        /// tiers, paid by place when the activity ends (not during it).</summary>
        private static readonly Dictionary<short, Goal[]> Goals = new Dictionary<short, Goal[]>
        {
            [180] = new[] { new Goal(1, 1, null, "7,150", "27000,3"), new Goal(2, 2, null, "1,500", "27000,2"), new Goal(3, 5, null, "2,100") },
            [2] = new[] { new Goal(1, 0, "27000,3", "2,30"), new Goal(2, 0, "27000,5", "10302,1") },
            [45] = new[] { new Goal(1, 1, null, "2,300"), new Goal(2, 10, null, "2,100"), new Goal(3, 50, null, "2,50") },
        };

        /// <summary>Answers the activities above; other activities' requests go on to the handlers registered before.</summary>
        public static void Register(Server server)
        {
            World world = server.world;
            Server.Handler info = server.Registered(ProtoID.C2W_LIMIT_ACTIVITY), reward = server.Registered(ProtoID.C2W_LIMIT_ACTIVITY_REWARD),
                list = server.Registered(ProtoID.C2W_ACTIVITY);
            // The activity list makes the client drop every activity's details (DeleteExpireActivity) until it has asked
            // for them again: the details it asks for (a detail type) follow the list at once, so a running one never
            // looks ended in between.
            server.On(ProtoID.C2W_ACTIVITY, (s, bytes) =>
            {
                list(s, bytes);
                foreach (short id in Goals.Keys.Where(k => R2ConfigBase<int, R2CfgActivity>.dataMap.Get(k).detailTypeId != 0))
                    s.Send(Info(s.role, id));
            });
            server.On(ProtoID.C2W_LIMIT_ACTIVITY, (s, bytes) =>
            {
                int at = bytes.Position;
                short id = Codec.Read<C2W_LIMIT_ACTIVITY>(bytes).id;
                if (!Goals.ContainsKey(id)) { bytes.Position = at; info?.Invoke(s, bytes); return; }
                s.Send(Info(s.role, id));
            });
            server.On(ProtoID.C2W_LIMIT_ACTIVITY_REWARD, (s, bytes) =>
            {
                int at = bytes.Position;
                C2W_LIMIT_ACTIVITY_REWARD msg = Codec.Read<C2W_LIMIT_ACTIVITY_REWARD>(bytes);
                if (!Goals.ContainsKey(msg.id)) { bytes.Position = at; reward?.Invoke(s, bytes); return; }
                Role r = s.role;
                Goal goal = Goals[msg.id].FirstOrDefault(g => g.id == msg.subTaskId);
                byte state = goal == null ? NotReached : State(r, msg.id, goal);
                if (state != Reachable)
                {
                    s.Error(state == Claimed ? GoalClaimed : GoalNotReached);
                    return;
                }
                r.activityClaimed.Add((msg.id, goal.id));
                foreach (string take in goal.takes)
                {
                    string[] parts = take.Split(',');
                    Bag.Take(s, r.items.Find(i => i.itemId == short.Parse(parts[0])), int.Parse(parts[1]));
                }
                List<INFO_ITEM> given = Tasks.Give(world, s, goal.rewards.ToList());
                s.Send(new W2C_LIMIT_ACTIVITY_REWARD { param = msg.id, awardItem = given.Select(i => new INFO_ACTIVITY_ITEM { itemID = i.itemId, num = i.stack }).ToList() });
                s.Send(Info(r, msg.id));
            });
        }

        /// <summary>The activity's progress: the king task points for the king task, the role's level for a level
        /// activity (detail LVRank); other measures are not kept here.</summary>
        private static int Progress(Role r, short id)
        {
            R2CfgActivity a = R2ConfigBase<int, R2CfgActivity>.dataMap.Get(id);
            if (a.typeId == (int)ActivityType.KingTask)
                return r.kingIntegral;
            return a.detailTypeId == (int)ActivityDetailType.LVRank ? r.lv : 0;
        }

        private static int Held(Role r, string item)
        {
            short id = short.Parse(item.Split(',')[0]);
            return r.items.Where(i => i.itemId == id).Sum(i => i.stack);
        }

        private static byte State(Role r, short id, Goal goal)
        {
            if (r.activityClaimed.Contains((id, goal.id)))
                return Claimed;
            if (R2ConfigBase<int, R2CfgActivity>.dataMap.Get(id).typeId == (int)ActivityType.KingTask)
                return NotReached;
            bool reached = goal.takes.Length > 0 ? goal.takes.All(t => Held(r, t) >= int.Parse(t.Split(',')[1])) : Progress(r, id) >= goal.val;
            return reached ? Reachable : NotReached;
        }

        private static List<INFO_ACTIVITY_ITEM> Items(IEnumerable<string> items, System.Func<string, int> num)
        {
            return items.Select(i => new INFO_ACTIVITY_ITEM { itemID = short.Parse(i.Split(',')[0]), num = num(i) }).ToList();
        }

        /// <summary>The activity as the role sees it, running as the activity list says; an
        /// exchange activity lists the items the role holds of those its goals take.</summary>
        private static W2C_LIMIT_ACTIVITY Info(Role r, short id)
        {
            List<INFO_ACTIVITY_SUB_TASK> goals = Goals[id].Select(g => new INFO_ACTIVITY_SUB_TASK
            {
                subTaskId = g.id, subTaskVal = g.val, subTaskState = State(r, id, g),
                subTaskItem = Items(g.takes, t => int.Parse(t.Split(',')[1])), reward = Items(g.rewards, t => int.Parse(t.Split(',')[1]))
            }).ToList();
            return new W2C_LIMIT_ACTIVITY
            {
                id = id, beginTime = Play.ActivityBegin, endTime = Play.ActivityEnd, deadline = Play.ActivityEnd - World.Now(), val = Progress(r, id),
                state = (byte)(goals.All(g => g.subTaskState == Claimed) ? CommEnum.ENUM_ATYTASK.ATYTASK_COMPLETED
                    : goals.Any(g => g.subTaskState == Reachable) ? CommEnum.ENUM_ATYTASK.ATYTASK_REWARD : CommEnum.ENUM_ATYTASK.ATYTASK_GOING),
                taskItem = Items(Goals[id].SelectMany(g => g.takes).Select(t => t.Split(',')[0]).Distinct(), i => Held(r, i)),
                subTasks = goals
            };
        }
    }
}
