// Stand-in for the game's server: rebirth (regenerate). The R2CfgTaskRegenerate rows of the next rebirth level are its tasks,
// measured from the role; once all are done the role is reborn, and the account, which carries the rebirth level, goes out again.
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public partial class Role
    {
        /// <summary>Rebirths done (Regenerate.cs).</summary>
        public byte regenerateLv;
    }

    public static class Regenerate
    {
        private const byte Failed = 0, Reborn = 1;

        public static void Register(Server server)
        {
            World world = server.world;
            server.On(ProtoID.C2W_REGENERATE_TASK, (s, bytes) => s.Send(TaskList(s.role)));
            server.On(ProtoID.C2W_REGENERATE, (s, bytes) =>
            {
                W2C_REGENERATE_TASK tasks = TaskList(s.role);
                if (tasks.task.Count == 0 || tasks.done == 0)
                {
                    s.Send(new W2C_REGENERATE { result = Failed });
                    return;
                }
                s.role.regenerateLv++;
                s.Send(new W2C_REGENERATE { result = Reborn });
                s.Send(Login.Account(s.role, world));
            });
        }

        /// <summary>What a task measures, by its id's last two digits, and its target from the tables: 1 the role's level
        /// against the top level (the last R2CfgRoleExp row), 2 the furthest map it has reached (the one it fights next)
        /// against the last map (no next one).</summary>
        private static INFO_REGENERATE_TASK Task(Role r, int taskId)
        {
            switch (taskId % 100)
            {
                case 1:
                    return new INFO_REGENERATE_TASK { taskId = (short)taskId, curVal = r.lv, destVal = R2ConfigBase<int, R2CfgRoleExp>.dataMap.Keys.Max() };
                case 2:
                    return new INFO_REGENERATE_TASK
                    {
                        taskId = (short)taskId, curVal = System.Math.Max(IdleBattle.Frontier(r), r.maxMapId),
                        destVal = R2ConfigBase<int, R2CfgMap>.dataMap.Values.Where(m => m.nextId == 0).Select(m => m.mapId).DefaultIfEmpty(0).Max()
                    };
                default:
                    return new INFO_REGENERATE_TASK { taskId = (short)taskId };
            }
        }

        /// <summary>The tasks of the role's next rebirth, done when each has reached its target.</summary>
        private static W2C_REGENERATE_TASK TaskList(Role r)
        {
            List<INFO_REGENERATE_TASK> tasks = R2ConfigBase<int, R2CfgTaskRegenerate>.dataMap.Values.Where(t => t.regenerageLv == r.regenerateLv + 1)
                .OrderBy(t => t.taskId).Select(t => Task(r, t.taskId)).ToList();
            return new W2C_REGENERATE_TASK { done = (byte)(tasks.All(t => t.curVal >= t.destVal) ? 1 : 0), task = tasks };
        }
    }
}
