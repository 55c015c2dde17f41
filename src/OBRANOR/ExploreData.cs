/*
 * Holds the server's mercenary explore list and the player's current mercenary selection.
 * UpdateInfo stores and sorts a new list and sets the explore tip. The static helpers read that
 * stored list to find idle mercenaries, pick a team automatically by score against a task's
 * requirement config, forecast a team's progress and map progress to reward tiers. Data routes
 * every static member through the GameData singleton, so UpdateInfo must have run before
 * exploreInfo is read.
 */
using System.Collections.Generic;
using LanveTo;
using OBRANOR.Config;
using UnityEngine;
namespace OBRANOR
{

    public class ExploreData
    {
        /// <summary>
        /// 任务信息 服务器发过来的
        /// </summary>
        public W2C_MER_EXPLORE_LIST exploreInfo;

        /// <summary>
        /// 正在进行中的时候刷新的次数
        /// </summary>
        public List<int> inQuestFinishTimes = new List<int>();
        /// <summary>
        /// 任务每次刷新时间
        /// </summary>
        public int refreshTimeStamp;
        /// <summary>
        /// 当前选择的佣兵
        /// </summary>
        public List<short> curExploreMercs = new List<short>();
        /// <summary>
        /// 扩展队列的价格
        /// </summary>
        public List<int> ExpandPrices = new List<int>() { 100, 500, 1000 };
        public static ExploreData Data
        {
            get
            {
                return Singleton<GameData>.Instance.exploreData;
            }
        }


        public void UpdateInfo(W2C_MER_EXPLORE_LIST info)
        {
            exploreInfo = info;
            // Sorts the received lists in place: waiting tasks by configured lv, highest first,
            // and in-progress tasks by deadline, earliest first.
            exploreInfo.taskWait.Sort((x,y)=>
            {
                return R2ConfigBase<int, R2CfgMerExplore>.dataMap.Get(y.taskId).lv.CompareTo(R2ConfigBase<int, R2CfgMerExplore>.dataMap.Get(x.taskId).lv);
            });
            exploreInfo.taskDo.Sort((x, y) =>
            {
                return x.deadline.CompareTo(y.deadline);
            });
            // The tip shows when any in-progress task's deadline is already before server UTC
            // time, and is cleared otherwise.
            bool FuncTip = exploreInfo.taskDo.Exists(e => { return e.deadline < Singleton<TimeManager>.Instance.GetServerTime_UTC(); });
            Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ShowFuncTips, funcEnum.MercExplore, FuncTip);
        }


        /// <summary>
        /// 获取进行中的任务
        /// </summary>
        public static INFO_MER_EXPLORE_ING GetInQuestById(short taskId)
        {
            // Returns the first in-progress task with this id, or List.Find's default when none
            // matches.
            return Data.exploreInfo.taskDo.Find(e => { return e.taskId == taskId; });
        }
        /// <summary>
        /// 获取可用的佣兵
        /// </summary>
        public static List<short> GetAvailableMercs()
        {
            List<short> ableMercs = new List<short>();
            // A mercenary is available when no in-progress task lists its mercenaryId, and the
            // result keeps OwnMercnaryList's order.
            List<OwnMercnary> temp = MercenaryData.OwnMercnaryList.FindAll(e =>
            {
                return !Data.exploreInfo.taskDo.Exists(t => { return t.merIdList.Contains(e.InfoFrServer.mercenaryId); });
            });
            temp.ForEach(e => { ableMercs.Add(e.InfoFrServer.mercenaryId); });
            return ableMercs;
        }

        /// <summary>
        /// 计算佣兵的派遣分数
        /// </summary>
        static int CalMercExploreScore(short mercId,List<ENUM_CAREER> jobEnums,int avgStar,int avgLv)
        {
            // Scoring starts at 100 and loses 40 if the career is not in jobEnums. It then loses
            // ten times the star gap and ten times the strength level gap, each clamped to ±30, so
            // results lie in 0 to 160. Example: with the career listed, avgStar 5 vs curStar 3
            // takes off 20, and avgLv 10 vs strenLv 15 gives -50, clamped to -30, so the score is
            // 100 - 20 + 30 = 110. An unknown mercenary scores 0.
            int score = 100;
            MercenaryInfo mInfo = MercenaryData.FindMercenaryInfo(mercId);
            if (mInfo == null)
            {
                return 0;
            }
            int jobIndex = jobEnums.FindIndex(e => { return (int)e == mInfo.mercBase.career; });
            if (jobIndex == -1)
            {
                score -= 40;
            }
            int star = avgStar - mInfo.OwnMercanry.InfoFrServer.curStar;
            int starScore = star * 10;
            starScore = UnityEngine.Mathf.Clamp(starScore, -30, 30);
            score -= starScore;
            //-----
            int lv = avgLv - mInfo.OwnMercanry.InfoFrServer.strenLv;
            int lvScore = lv * 10;
            lvScore = UnityEngine.Mathf.Clamp(lvScore, -30, 30);
            score -= lvScore;
            return score;
        }

        /// <summary>
        /// 自动选择佣兵
        /// </summary>
        public static void AutoSelectExploreMercs(int requireNum,INFO_MER_EXPLORE_ING questInfo)
        {
            // The selection is cleared first, so with no idle mercenaries it stays empty after the
            // tip and no update event fires.
            Data.curExploreMercs.Clear();
            List<short> ableMerc = GetAvailableMercs();
            if (ableMerc.Count == 0)
            {
                TipsManager.Instance.ShowTips(LanguageRead.TextById("mercenaryexpedition1011"), R2Color.EquipComStrenFail);
                return;
            }
            R2CfgMerExploreRequire quReq = R2ConfigBase<int, R2CfgMerExploreRequire>.dataMap.Get(questInfo.reqId);
            int mercNum = quReq.mercNum;
            List<string> mercJobs = quReq.mercJobs;
            List<ENUM_CAREER> jobEnums = new List<ENUM_CAREER>();
            // Job ids come from the config as strings, and int.Parse throws on any non-numeric
            // entry.
            mercJobs.ForEach(e => { jobEnums.Add((ENUM_CAREER)(int.Parse(e))); });
            for (int i = 0; i < requireNum; i++)
            {
                // Once the pool runs out the remaining rounds do nothing, so fewer than requireNum
                // mercenaries may be chosen.
                if (ableMerc.Count == 0)
                {
                    continue;
                }
                // The pool is re-sorted each round, best score first, because removing a picked
                // career from jobEnums changes who still avoids the 40-point penalty.
                ableMerc.Sort((x, y) =>
                {
                    return CalMercExploreScore(y, jobEnums, questInfo.avgStar, questInfo.avgLv).CompareTo(CalMercExploreScore(x, jobEnums, questInfo.avgStar, questInfo.avgLv));
                });
                MercenaryInfo mInfo = MercenaryData.FindMercenaryInfo(ableMerc[0]);
                Data.curExploreMercs.Add(mInfo.OwnMercanry.InfoFrServer.mercenaryId);
                ableMerc.RemoveAt(0);
                // Remove drops only one occurrence, so a career listed twice can still be matched
                // once more.
                jobEnums.Remove((ENUM_CAREER)mInfo.mercBase.career);
            }
            Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateSelectExploreMercs);
        }

        public static void SetCurExploreMerc(List<short> mercIds)
        {
            // Stores the caller's list itself, not a copy, so later changes on either side,
            // including the Clear in AutoSelectExploreMercs, affect both.
            Data.curExploreMercs = mercIds;
            Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateSelectExploreMercs);
        }


        /// <summary>
        /// 是否需要扩展
        /// </summary>
        public static bool IsNeedExpand
        {
            get
            {
                // True only when at least one task is in progress and taskDoMax is below 5.
                if (Data.exploreInfo.taskDo.Count > 0)
                {
                    if (Data.exploreInfo.taskDoMax < 5)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
        }

        public static float CalQuestProgressForecast(INFO_MER_EXPLORE_ING questInfo, List<short> mercIds)
        {
            R2CfgMerExploreRequire quReq = R2ConfigBase<int, R2CfgMerExploreRequire>.dataMap.Get(questInfo.reqId);
            int mercNum = quReq.mercNum;
            List<string> mercJobs = quReq.mercJobs;
            List<ENUM_CAREER> jobEnums = new List<ENUM_CAREER>();
            mercJobs.ForEach(e => { jobEnums.Add((ENUM_CAREER)(int.Parse(e))); });
            // Each required slot is worth 100 points.
            int scoreTotal = mercNum * 100;
            int score = 0;
            for (int i = 0; i < mercNum; i++)
            {
                // Only the first mercNum ids count, and a missing or unknown mercenary adds 0 to
                // its slot.
                if (i >= mercIds.Count)
                {
                    continue;
                }
                short mId = mercIds[i];
                MercenaryInfo mInfo = MercenaryData.FindMercenaryInfo(mId);
                if (mInfo == null)
                {
                    continue;
                }
                int mScore = 100;
                int jobIndex = jobEnums.FindIndex(e => { return (int)e == mInfo.mercBase.career; });
                if (jobIndex == -1)
                {
                    mScore -= 40;
                }
                else
                {
                    // Unlike CalMercExploreScore, a matched career is used up here, so two
                    // mercenaries of one required career match only once.
                    jobEnums.RemoveAt(jobIndex);
                }
                int star = questInfo.avgStar - mInfo.OwnMercanry.InfoFrServer.curStar;
                int starScore = star * 10;
                starScore = UnityEngine.Mathf.Clamp(starScore, -30, 30);
                mScore -= starScore;
                //-----
                int lv = questInfo.avgLv - mInfo.OwnMercanry.InfoFrServer.strenLv;
                int lvScore = lv * 10;
                lvScore = UnityEngine.Mathf.Clamp(lvScore, -30, 30);
                mScore -= lvScore;
                score += mScore;
            }
            // The result is clamped to 0..1. For example, with mercNum 2 and slot scores 110 and
            // 60, 170 / 200 gives 0.85.
            float progress = ((float)score) / scoreTotal;
            if (progress > 1f)
            {
                progress = 1f;
            }
            else if (progress < 0f)
            {
                progress = 0;
            }
            return progress;
        }

        public static List<string> GetQuestReward(INFO_MER_EXPLORE_ING questInfo, List<short> mercIds)
        {
            R2CfgMerExploreRequire quReq = R2ConfigBase<int, R2CfgMerExploreRequire>.dataMap.Get(questInfo.reqId);
            List<string> rewards = quReq.reward;
            List<string> temp = new List<string>();
            int quality1 = 40;
            int quality2 = 70;
            int quality3 = 100;

            float rate = CalQuestProgressForecast(questInfo, mercIds);
            // Rounding up means a rate of 0.399 already reaches 40 and the first tier.
            int progress = Mathf.CeilToInt(rate * 100);
            // Below 40 gives an empty list, 40 to 69 the first reward, 70 to 99 the first two and
            // 100 the first three. The config needs at least three rewards for a full result, or
            // GetRange throws.
            if (progress >= quality1 && progress < quality2)
            {
                temp = rewards.GetRange(0, 1);
            }
            else if (progress >= quality2 && progress < quality3)
            {
                temp = rewards.GetRange(0, 2);
            }
            else if (progress >= quality3)
            {
                temp = rewards.GetRange(0, 3);
            }
            return temp;
        }

        public static  List<string> GetInQuestReward(INFO_MER_EXPLORE_ING questInfo)
        {
            R2CfgMerExploreRequire quReq = R2ConfigBase<int, R2CfgMerExploreRequire>.dataMap.Get(questInfo.reqId);
            List<string> rewards = quReq.reward;
            List<string> temp = new List<string>();
            int quality1 = 40;
            int quality2 = 70;
            int quality3 = 100;

            // Uses the same tiers as GetQuestReward, but reads the server's percent for a task
            // already running.
            int progress = questInfo.percent;
            if (progress >= quality1 && progress < quality2)
            {
                temp = rewards.GetRange(0, 1);
            }
            else if (progress >= quality2 && progress < quality3)
            {
                temp = rewards.GetRange(0, 2);
            }
            else if (progress >= quality3)
            {
                temp = rewards.GetRange(0, 3);
            }
            return temp;
        }
    }
}
