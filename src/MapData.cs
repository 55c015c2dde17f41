/*
 * Holds the client's map progress: the current map and its chapter container, the furthest map
 * reached, elite challenge progress and sweep limits, and a boss countdown for the current map.
 * Setting an id property looks up the matching R2CfgMap or R2CfgMapContainer entry in the
 * R2ConfigBase tables, so ids and cached configs only stay in step when they are set through those
 * setters. Some setters and timer callbacks raise EventManager events (CompleteBossDelay,
 * UpdateBossProgress, UpdateEliteTimes) so listeners can refresh.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using LanveTo;
using OBRANOR;
using OBRANOR.Config;

public class MapData
{
    /// <summary>
    /// Daily cap on elite purchases; SurplusBuyTimes counts down from it.
    /// </summary>
    public const int TotalTimesPreday = 15;
    //扫荡相关。
    public byte RushCnt;
    //剩余的扫荡次数。
    public Int16 RushPoint;
    //遊戲幣買的次數 
    public Int16 RushBuy;
    //vip購買
    public Int16 vipBuy;
    //上一次更新精力点的时间。
    public TimeSpan RushPointRecoverTime
    {
        get
        {
            var diff = 1000 - RushPoint;
            return TimeSpan.FromSeconds(diff * 0 * 0 * 0 * 0f);
        }
    }
    //当前章节ID
    int mCurMapID;
    public int CurMapID
    {
        set 
        {
            // Only a changed id triggers lookups. If the id has no config, the error is logged and
            // CurMap and both container values keep their previous contents while the id is
            // already updated.
            if (mCurMapID != value) 
            {
                mCurMapID = value;
                if (R2ConfigBase<int,R2CfgMap>.dataMap.ContainsKey(mCurMapID))
                {
                    CurMap = R2ConfigBase<int, R2CfgMap>.dataMap.Get(mCurMapID);
                    CurMapContainerID = CurMap.ContainerID;
                    CurMapContainer = R2ConfigBase<int, R2CfgMapContainer>.dataMap.Get(CurMapContainerID);
                }
                else
                    Debug.LogErrorFormat("map cfg does not exist, id = {0}", mCurMapID);
            }
        }
        get { return mCurMapID; }
    }
    //当前章节ID
    public int CurMapContainerID
    {
        get;
        private set;
    }
    //当前章节配置。
    public R2CfgMap CurMap
    {
        get;
        private set;
    }
    //当前
    public R2CfgMapContainer CurMapContainer
    {
        get;
        private set;
    }
    //最近的一个章节。
    int mlatestMapID;
    public int LatestMapID
    {
        get { return mlatestMapID; }
        set
        {
            // Zero is always reprocessed, even when unchanged, so the latest container can be
            // rebuilt from CurMap; a nonzero id is only handled when it changes.
            if (value == 0 || value != mlatestMapID) 
            {
                mlatestMapID = value;
                if (value != 0)
                {
                    LatestMap = R2ConfigBase<int, R2CfgMap>.dataMap.Get(mlatestMapID);
                }


                // With zero, LatestMap keeps its old value and the container comes from the
                // current map; otherwise it comes from the map after LatestMap.
                var cfg = value == 0 ? CurMap : R2ConfigBase<int, R2CfgMap>.dataMap.Get(LatestMap.nextId);
                latestContainer = R2ConfigBase<int, R2CfgMapContainer>.dataMap.Get(cfg.ContainerID);
                // If that container needs a higher regenerateLv than the player has, the container
                // of LatestMap itself is used instead.
                if (latestContainer.rLvReq > PlayerData.Data.accInfo.regenerateLv) {
                    latestContainer = R2ConfigBase<int, R2CfgMapContainer>.dataMap.Get(LatestMap.ContainerID);
                }
                
            }
        }
    }
    //最近的一个章节配置。
    public R2CfgMap LatestMap
    {
        get;
        private set;
    }
    //最近的一个章节配置。
    public R2CfgMapContainer latestContainer
    {
        get;
        private set;
    }
    //进度条值。
    public float ProgressValue;

    //boss时间倒计时
    public Timer BossTimer;

    public float maxtime;
    float mMaxStay;
    //计时时间。
    public float PassTime;

    public void SetMaxStay(float value)
    {
        // Runs only when no latest map is known or the player is on the map right after it.
        if (LatestMap == null || CurMapID == LatestMap.nextId) 
        {
            mMaxStay = value;
            maxtime = R2ConfigBase<int, R2CfgMap>.dataMap.Get(GameData.Instance.mapdata.CurMapID).idleCnt;
            // idleCnt is the stay limit. A value already at or past it ends the delay at once;
            // e.g. idleCnt 30 and value 12 start a timer for the remaining 18.
            if (maxtime <= mMaxStay)
                EventManager.Instance.TriggerEvent(EventManager.EventType.CompleteBossDelay);
            else
            {
                // Any earlier timer is stopped so its callbacks do not run alongside the new one.
                if (BossTimer != null)
                    BossTimer.stop();
                BossTimer = TimerManager.Instance.getTimer(0.01f, maxtime - mMaxStay);
                BossTimer.addOnTimer(OnBossTimer);
                BossTimer.addOnComplete(OnBossComplete);
                BossTimer.start();
            }
            
        }
    }

    void OnBossComplete() 
    {
        EventManager.Instance.TriggerEvent(EventManager.EventType.CompleteBossDelay);
    }

    void OnBossTimer(float obj) 
    {
        // The stay carried in through SetMaxStay is added to the timer's value so progress
        // continues from it.
        PassTime = obj + mMaxStay;
        EventManager.Instance.TriggerEvent(EventManager.EventType.UpdateBossProgress);
    }

    //精英挑战win
    W2C_ELITE_CHALLENGE_WIN mEliteWin;
    public W2C_ELITE_CHALLENGE_WIN EliteWin
    {
        get { return mEliteWin; }
        set 
        {
            mEliteWin = value;
            // A null value only clears the stored win; the other fields keep their values.
            if (value!=null)
            {
                LatestEliteMapID = value.curMapId;
                ResultType = 1;
                LatestSweepMapId = value.maxSweepId;
            }
        }
    }
    //精英挑战失败数据
    public W2C_ELITE_CHALLENGE_LOSE mEliteFail;
    //当前章节配置。
    public R2CfgMap LatestEliteMap;
    int mLatestEliteMapID;

    public List<short> DialogInfo;
    //上次解锁的精英章节id。
    public int LatestEliteMapID
    {
        // Unchanged ids skip the lookups; a new id refreshes the elite map and its container
        // together.
        set {
            if (mLatestEliteMapID != value)
            {
                mLatestEliteMapID = value;
                LatestEliteMap = R2ConfigBase<int, R2CfgMap>.dataMap.Get(value);

                CurEliteMapContainer = R2ConfigBase<int, R2CfgMapContainer>.dataMap.Get(LatestEliteMap.ContainerID);
            }
        }
        get { return mLatestEliteMapID; }
    }
    //当前章节配置。
    public R2CfgMapContainer CurEliteMapContainer
    {
        get;
        private set;
    }
    /// <summary>
    /// Write-only: copies a server snapshot into the elite fields, and setting EliteTimes also
    /// raises UpdateEliteTimes.
    /// </summary>
    public W2C_ELITE_INFOS Info
    {
        set 
        {
            LatestEliteMapID = value.mapid;
            EliteTimes = value.times;
            BuyTimes = value.buyTimes;
            LatestSweepMapId = value.sweepid;
        }
    }
    //精英挑战扫荡的最大地图id
    public R2CfgMap LatestSweepMap;
    int mLatestSweepMapId;
    public int LatestSweepMapId 
    {
        get { return mLatestSweepMapId; }
        set 
        {
            if (value != mLatestSweepMapId)
            {
                mLatestSweepMapId = value;
                // Zero means no sweepable map and clears LatestSweepMap.
                if (value != 0)
                {
                    LatestSweepMap = R2ConfigBase<int, R2CfgMap>.dataMap.Get(value);
                }
                else
                    LatestSweepMap = null;
            }
        }
    }
    int mEliteTimes;
    public int EliteTimes
    {
        get { return mEliteTimes; }
        set
        {
            // Raises UpdateEliteTimes on every assignment, even an unchanged value.
            mEliteTimes = value;
            EventManager.Instance.TriggerEvent(EventManager.EventType.UpdateEliteTimes);
        }
    }
    //精英挑战购买的次数
    public int BuyTimes;
    /// <summary>
    /// 还能购买的次数
    /// </summary>
    public int SurplusBuyTimes 
    {
        get 
        {
            // For example, 4 purchases leave 11.
            return TotalTimesPreday - BuyTimes;
        }
    }
    /// <summary>
    /// 领取的钻石数量
    /// </summary>
    public int price 
    {
        get 
        {
            // The cost doubles every two purchases: 0 or 1 bought gives 50, 2 or 3 gives 100, 4 or
            // 5 gives 200.
            return (int)(50 * Mathf.Pow(2, Mathf.FloorToInt(BuyTimes * 0.5f)));
        }
    }

    //ResultType == 1 win | 2 fail
    public int ResultType;
}
