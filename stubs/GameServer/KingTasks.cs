// Stand-in for the game's server: king tasks (KingTaskWindow, activity 45): the R2CfgTaskKing tasks counted from what
// the role did, their points when claimed, and the award once every task of the round is claimed.
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public partial class Role
    {
        /// <summary>King tasks: what is done of each this round, and those claimed.</summary>
        public Dictionary<short, short> kingDone = new Dictionary<short, short>();
        public HashSet<short> kingClaimed = new HashSet<short>();
    }

    public static class KingTasks
    {
        private const byte Doing = 0, Done = 1, Claimed = 2;
        private const int NotReached = 4702, AlreadyClaimed = 4703, RoundOpen = 4704;

        /// <summary>What each king task asks (times done in its row's screen) and the points it gives: the server's
        /// own figures, R2CfgTaskKing rows hold only the text and the screen.</summary>
        private static readonly Dictionary<int, (short times, short points)> Goals = new Dictionary<int, (short, short)>
        {
            [181] = (1, 10), [182] = (3, 20), [183] = (2, 30),
        };

        /// <summary>The award of a round, once all its tasks are claimed: 50 diamonds.</summary>
        private const string Award = "2,50";

        /// <summary>The task list (refresh 0), or the round's award and a new round (refresh 1); claiming a task.</summary>
        public static void Register(Server server)
        {
            World world = server.world;
            world.newDay.Add(r => { r.kingDone.Clear(); r.kingClaimed.Clear(); });
            server.On(ProtoID.C2W_KING_TASK, (s, bytes) =>
            {
                Role r = s.role;
                if (Codec.Read<C2W_KING_TASK>(bytes).refresh == 1)
                {
                    if (List(r).Any(t => t.state != Claimed))
                        s.Error(RoundOpen);
                    else
                    {
                        Tasks.Give(world, s, new List<string> { Award });
                        r.kingDone.Clear();
                        r.kingClaimed.Clear();
                    }
                }
                Send(s);
            });
            server.On(ProtoID.C2W_KING_TASK_REWARD, (s, bytes) =>
            {
                Role r = s.role;
                short id = Codec.Read<C2W_KING_TASK_REWARD>(bytes).taskId;
                INFO_KING_TASK task = List(r).FirstOrDefault(t => t.taskId == id);
                if (task == null || task.state == Doing)
                    s.Error(NotReached);
                else if (task.state == Claimed)
                    s.Error(AlreadyClaimed);
                else
                {
                    r.kingClaimed.Add(id);
                    r.kingIntegral += task.integral;
                }
                Send(s);
            });
        }

        /// <summary>Counts one thing done in a screen for each king task whose row names that screen, up to its goal.</summary>
        public static void Count(Role r, UIManager.WindowID window)
        {
            foreach (R2CfgTaskKing t in R2ConfigBase<int, R2CfgTaskKing>.dataMap.Values.Where(t => t.windowID == (int)window && Goals.ContainsKey(t.taskId)))
            {
                short n;
                r.kingDone.TryGetValue((short)t.taskId, out n);
                r.kingDone[(short)t.taskId] = (short)System.Math.Min(Goals[t.taskId].times, n + 1);
            }
        }

        private static List<INFO_KING_TASK> List(Role r)
        {
            return R2ConfigBase<int, R2CfgTaskKing>.dataMap.Values.Where(t => Goals.ContainsKey(t.taskId)).OrderBy(t => t.taskId).Select(t =>
            {
                short n, id = (short)t.taskId;
                r.kingDone.TryGetValue(id, out n);
                (short times, short points) goal = Goals[t.taskId];
                byte state = r.kingClaimed.Contains(id) ? Claimed : n >= goal.times ? Done : Doing;
                return new INFO_KING_TASK { taskId = id, curVal = n, destVal = goal.times, state = state, integral = goal.points };
            }).ToList();
        }

        private static void Send(Session s)
        {
            string[] award = Award.Split(',');
            s.Send(new W2C_KING_TASK
            {
                integral = s.role.kingIntegral, task = List(s.role),
                award = new List<INFO_AWARD> { new INFO_AWARD { itemId = short.Parse(award[0]), stack = int.Parse(award[1]) } }
            });
        }
    }
}
