// Stand-in for the game's server: mercenary explore (ExploreWindow). A waiting task goes out with free mercenaries of
// the role for its R2CfgMerExploreRequire hours; done, or skipped for diamonds, it pays the rewards its team's percent reaches.
// More teams may explore at once for diamonds, up to five.
using System;
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public partial class Role
    {
        /// <summary>Teams that may explore at once.</summary>
        public byte exploreDoMax = World.ExploreDoMax;
    }

    public static class Explore
    {
        private const short Op = 1204;
        private const int NotEnoughDiamond = 1004, BadTeam = 3211, ExploreFull = 4313;
        private const byte ExploreMax = 5;

        public static void Register(Server server)
        {
            server.On(ProtoID.C2W_MER_EXPLORE_DO, (s, bytes) => Do(s, Codec.Read<C2W_MER_EXPLORE_DO>(bytes)));
            server.On(ProtoID.C2W_MER_EXPLORE_COMPLETE, (s, bytes) => Complete(server.world, s, Codec.Read<C2W_MER_EXPLORE_COMPLETE>(bytes).taskId));
            server.On(ProtoID.C2W_MER_EXPLORE_EXPAND, (s, bytes) => Expand(s));
        }

        private static void SendList(Session s)
        {
            Role r = s.role;
            s.Send(new W2C_MER_EXPLORE_LIST { taskDoMax = r.exploreDoMax, refreshTs = r.exploreRefreshTs, taskWait = r.exploreWait, taskDo = r.exploreDo });
        }

        /// <summary>Sends the team when the task waits, a team may still go out, and the ids are 1 to mercNum distinct
        /// mercenaries of the role that are not out already.</summary>
        private static void Do(Session s, C2W_MER_EXPLORE_DO msg)
        {
            Role r = s.role;
            INFO_MER_EXPLORE_ING task = r.exploreWait.Find(t => t.taskId == msg.taskId);
            R2CfgMerExploreRequire req = task == null ? null : R2ConfigBase<int, R2CfgMerExploreRequire>.dataMap.Get(task.reqId);
            List<short> ids = msg.merId;
            if (req == null || r.exploreDo.Count >= r.exploreDoMax || ids.Count == 0 || ids.Count > req.mercNum || ids.Distinct().Count() != ids.Count
                || ids.Any(id => !r.mercenaries.Exists(m => m.mercenaryId == id) || r.exploreDo.Exists(t => t.merIdList.Contains(id))))
            {
                s.Error(BadTeam);
                SendList(s);
                return;
            }
            r.exploreWait.Remove(task);
            task.merIdList = new List<short>(ids);
            task.percent = Percent(r, task, req);
            task.deadline = World.Now() + req.hour * 3600;
            r.exploreDo.Add(task);
            Tasks.Count(s, UIManager.WindowID.MercExpore);
            SendList(s);
        }

        /// <summary>Each place of the team scores 100: 40 less off the careers asked (each career asked counts once),
        /// 10 a star and 10 a strengthen level off the task's, up to 30 each; the percent of mercNum * 100, 0 to 100.</summary>
        private static byte Percent(Role r, INFO_MER_EXPLORE_ING task, R2CfgMerExploreRequire req)
        {
            List<int> jobs = req.mercJobs.Select(int.Parse).ToList();
            int score = 0;
            foreach (short id in task.merIdList)
            {
                INFO_MERCENARY own = r.mercenaries.Find(m => m.mercenaryId == id);
                R2CfgMercenary cfg = R2ConfigBase<int, R2CfgMercenary>.dataMap.Get(id);
                if (cfg == null)
                    continue;
                int one = 100;
                if (!jobs.Remove(cfg.career))
                    one -= 40;
                one -= Math.Clamp((task.avgStar - own.curStar) * 10, -30, 30);
                one -= Math.Clamp((task.avgLv - own.strenLv) * 10, -30, 30);
                score += one;
            }
            return (byte)Math.Clamp((int)Math.Ceiling(score * 100.0 / (req.mercNum * 100)), 0, 100);
        }

        /// <summary>One more team may explore, up to five, at the client's price for the count now (ExploreData.ExpandPrices
        /// from two teams on).</summary>
        private static void Expand(Session s)
        {
            Role r = s.role;
            int price = r.exploreDoMax >= ExploreMax ? 0 : new OBRANOR.ExploreData().ExpandPrices[Math.Max(0, r.exploreDoMax - 2)];
            int error = r.exploreDoMax >= ExploreMax ? ExploreFull : r.diamond < price ? NotEnoughDiamond : 0;
            if (error != 0)
            {
                s.Error(error);
                return;
            }
            r.diamond -= price;
            s.Send(new W2C_DIAMOND_UPDATE { op = ProtoID.C2W_MER_EXPLORE_EXPAND, val = -price, balance = r.diamond });
            r.exploreDoMax++;
            SendList(s);
        }

        /// <summary>Brings a running task's team back: free from its deadline on, else 10 diamonds a started 10 minutes left.
        /// Pays the first reward from 40%, the first two from 70%, all three at 100%.</summary>
        private static void Complete(World world, Session s, short taskId)
        {
            Role r = s.role;
            INFO_MER_EXPLORE_ING task = r.exploreDo.Find(t => t.taskId == taskId);
            if (task == null)
            {
                SendList(s);
                return;
            }
            int left = task.deadline - World.Now();
            if (left > 0)
            {
                int price = (int)Math.Ceiling(left / 600f) * 10;
                if (r.diamond < price)
                {
                    s.Error(NotEnoughDiamond);
                    return;
                }
                r.diamond -= price;
                s.Send(new W2C_DIAMOND_UPDATE { op = Op, val = -price, balance = r.diamond });
            }
            r.exploreDo.Remove(task);
            List<string> rewards = R2ConfigBase<int, R2CfgMerExploreRequire>.dataMap.Get(task.reqId).reward;
            int tiers = task.percent >= 100 ? 3 : task.percent >= 70 ? 2 : task.percent >= 40 ? 1 : 0;
            foreach (string reward in rewards.Take(tiers))
            {
                string[] parts = reward.Split(',');
                Awards.Give(world, s, int.Parse(parts[0]), int.Parse(parts[1]), Op);
            }
            SendList(s);
        }
    }
}
