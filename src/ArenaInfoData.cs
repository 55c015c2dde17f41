/*
 * Holds the player's arena state from an INFO_ARENA message: rank, attempt counts, an attack
 * cooldown, a reward deadline, and the enemy list with a reward computed for each enemy's rank.
 * Both countdowns run through CountdownBoardManager, whose tick callbacks count cd and
 * timeDeadline down here. The ArenaWindow, when open, is told when the cooldown starts and ends.
 */
using System.Collections.Generic;
using UnityEngine;
using LanveTo;
using OBRANOR.Config;

public class ArenaInfoData
{
    public short rank;
    public short times;
    public short buyTimes;
    public short cd;
    public short leftTime;
    public Timer curTimer;
    public int timeDeadline;

    public List<INFO_ENEMY> enemys = new List<INFO_ENEMY>();
    public List<ArenaInfoAward> enemyAwards = new List<ArenaInfoAward>();
    public ArenaInfoAward roleAward = new ArenaInfoAward();
    public INFO_ENEMY curArenaEnemy;
    public int queId = 1;
    public int curID = -1;
    public short curRank = -1;

    public ArenaInfoData()
    {

    }

    public void InitData(INFO_ARENA arenaInfo)
    {
        rank = arenaInfo.rank;
        // The player's own reward is looked up from the rank just copied, so it follows the rank
        // in the latest message.
        roleAward = GetAwardByRank(rank);
        times = arenaInfo.times;
        buyTimes = arenaInfo.buyTimes;
        cd = arenaInfo.cd;
        queId = arenaInfo.queId;
        timeDeadline = arenaInfo.deadline;
        UnityEngine.Debug.Log("  !!!!!!!!!!!!!   mCD time " + cd + "!!!!!!!!!!!!!!!!");
        // A cooldown of zero or less starts no timer here, whereas UpdatCD restarts the timer
        // whatever the value.
        if (cd > 0)
        {
            RestartTimer();
        }

        enemys.Clear();
        enemys = arenaInfo.enemys;

        enemyAwards.Clear();
        // enemyAwards is rebuilt in the same order as enemys, so enemyAwards[i] belongs to
        // enemys[i].
        for (int i = 0; i < enemys.Count; ++i)
        {
            ArenaInfoAward award = GetAwardByRank(enemys[i].rank);
            enemyAwards.Add(award);
        }


        CountdownBoardManager.Instance.UpdateCountdownBoard("ArenaRewardTimer", timeDeadline, OnRewardTime, EndRewardTime);

    }

    public void UpdatTimes(short shortTimes, short hasBuyTimes)
    {
        times = shortTimes;
        buyTimes = hasBuyTimes;
    }

    public void UpdatCD(short cdTime)
    {
        cd = cdTime;
        RestartTimer();
    }

    public void EndCD()
    {
        ArenaWindow arenaWin = Singleton<UIManager>.Instance.getWindow<ArenaWindow>();
        if (arenaWin != null)
        {
            arenaWin.EndCD();
        }
    }

    public void OnRewardTime()
    {
        timeDeadline--;
    }

    public void EndRewardTime()
    {
        timeDeadline = 0;
    }

    public void RestartTimer()
    {        
        // Registers under the fixed key "ArenaTimer", with OnCDTimer lowering cd on each tick and
        // EndCD called when it finishes.
        CountdownBoardManager.Instance.UpdateCountdownBoard("ArenaTimer", cd, OnCDTimer, EndCD);
        ArenaWindow arenaWin = Singleton<UIManager>.Instance.getWindow<ArenaWindow>();
        if (arenaWin != null)
        {
            arenaWin.StartTimer(cd);
        }
    }

    private void OnCDTimer()
    {
        cd--;
    }

    private ArenaInfoAward GetAwardByRank(int rank)
    {
        ArenaInfoAward award = new ArenaInfoAward();
        // Walks keys 1 to Count, so the reward rows are expected to be numbered contiguously from
        // 1. The first row whose inclusive range rank[0]..rank[1] contains the rank wins; for
        // example, rank 7 matches a row with {4, 10}. With no match, the award keeps its default
        // values.
        for (int i = 1; i <= R2CfgArenaReward.dataMap.Count; ++i)
        {
            R2CfgArenaReward cfgArena = R2CfgArenaReward.dataMap.Get(i);
            if (rank >= cfgArena.rank[0] && rank <= cfgArena.rank[1])
            {
                award.gem = cfgArena.diamond;
                award.honor = cfgArena.honor;
                award.soul = cfgArena.prestige;
                break;
            }
        }
        return award;
    }

}
