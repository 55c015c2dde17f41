// Stand-in for the game's server: newbie tasks (NewGuideTaskWindow, GuideTaskWindow): the R2CfgTaskNewbie rows of the
// role's career open one at a time in task order, counted from what the role does while open; its award opens the next.
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public partial class Role
    {
        /// <summary>Newbie tasks (R2CfgTaskNewbie keys) whose award was taken.</summary>
        public HashSet<short> newbieAwarded = new HashSet<short>();
    }

    public static class NewbieTasks
    {
        private const int NotFinished = 4705, Awarded = 4706;

        /// <summary>The award of each newbie task, "itemId,count": the server's own figures, the rows hold none.</summary>
        private static readonly Dictionary<int, string> Awards = new Dictionary<int, string>
        {
            [181] = "2,20", [182] = "1,300", [183] = "2,50",
        };

        /// <summary>The task list; an open task's award once it is done, which opens the next task.</summary>
        public static void Register(Server server)
        {
            World world = server.world;
            server.On(ProtoID.C2W_NEWBIE_TASK, (s, bytes) => Send(s));
            server.On(ProtoID.C2W_NEWBIE_AWARD, (s, bytes) =>
            {
                Role r = s.role;
                short id = Codec.Read<C2W_NEWBIE_AWARD>(bytes).taskId;
                R2CfgTaskNewbie task = Open(r);
                if (r.newbieAwarded.Contains(id))
                {
                    s.Error(Awarded);
                    return;
                }
                if (task == null || task.taskId != id || Done(r, id) < task.maxCount)
                {
                    s.Error(NotFinished);
                    return;
                }
                r.newbieAwarded.Add(id);
                Tasks.Give(world, s, new List<string> { Awards[id] });
                s.Send(new W2C_NEWBIE_TASK_UPDATE { taskId = id, doCount = -1 });
                Send(s);
                R2CfgTaskNewbie next = Open(r);
                if (next != null)
                    s.Send(new W2C_NEWBIE_TASK_UPDATE { taskId = (short)next.taskId, doCount = Done(r, next.taskId) });
            });
        }

        /// <summary>The open task: the first of the role's career (0: every career) in task order whose award is not taken.</summary>
        private static R2CfgTaskNewbie Open(Role r)
        {
            return R2ConfigBase<int, R2CfgTaskNewbie>.dataMap.Values.Where(t => (t.careerGet == 0 || t.careerGet == r.career)
                && Awards.ContainsKey(t.taskId) && !r.newbieAwarded.Contains((short)t.taskId)).OrderBy(t => t.taskId).FirstOrDefault();
        }

        private static short Done(Role r, int taskId)
        {
            short n;
            return r.newbieDone.TryGetValue((short)taskId, out n) ? n : (short)0;
        }

        /// <summary>Counts one thing done in a screen for the open task when its row names that screen, up to its maxCount.</summary>
        public static void Count(Session s, UIManager.WindowID window)
        {
            R2CfgTaskNewbie task = Open(s.role);
            if (task == null || task.windowID != (int)window || Done(s.role, task.taskId) >= task.maxCount)
                return;
            short n = (short)(Done(s.role, task.taskId) + 1);
            s.role.newbieDone[(short)task.taskId] = n;
            s.Send(new W2C_NEWBIE_TASK_UPDATE { taskId = (short)task.taskId, doCount = n });
        }

        /// <summary>The open task with what is done of it and its award; an empty list once all are awarded.</summary>
        public static void Send(Session s)
        {
            R2CfgTaskNewbie task = Open(s.role);
            List<INFO_NEWBIE_TASK> list = new List<INFO_NEWBIE_TASK>();
            if (task != null)
            {
                string[] award = Awards[task.taskId].Split(',');
                list.Add(new INFO_NEWBIE_TASK
                {
                    taskId = (short)task.taskId, doCount = Done(s.role, task.taskId),
                    reward = new INFO_AWARD { itemId = short.Parse(award[0]), stack = int.Parse(award[1]) }
                });
            }
            s.Send(new W2C_NEWBIE_TASK { taskNewbie = list });
        }
    }
}
