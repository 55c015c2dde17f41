/*
 * Holds daily and monthly check-in state copied from INFO_CHECK_IN and looks up check-in rewards
 * in the day and month config tables. Each reward entry is an "id,count" string turned into a
 * Reward, whose count is scaled by player level for id 1.
 */
using System;
using System.Collections.Generic;
using LanveTo;
using OBRANOR.Config;

public class CheckInfo
{
    public byte iDayCheckIn
    {
        get;
        set;
    }

    public byte iMonth
    {
        get;
        set;
    }

    public byte iMaxDaysMon
    {
        get;
        set;
    }

    public byte iMonthCheckIn
    {
        get;
        set;
    }

    public string strMonthLanID
    {
        get;
        set;
    }

    public byte iHadCheckInDay
    {
        get;
        set;
    }

    public byte iHadCheckInMonth
    {
        get;
        set;
    }

    public void InitData(INFO_CHECK_IN data)
    {
        if (data == null)
            return;

        iDayCheckIn = data.dayCheckIn;
        iMonth = data.month;
        iMaxDaysMon = data.maxDaysMon;
        iMonthCheckIn = data.monthCheckIn;
        iHadCheckInDay = data.hadCheckInDay;
        iHadCheckInMonth = data.hadCheckInMonth;
		// The language key is the month number plus 2; for example, month 3 gives "sign5".
		strMonthLanID = "sign" + (iMonth + 2);
    }

    public Reward RewardByDay(int dayIndex)
    {
        if (R2CfgCheckInDay.dataMap.ContainsKey(dayIndex))
        {
            R2CfgCheckInDay cfgCheckInDay = R2CfgCheckInDay.dataMap.Get(dayIndex);
            List<string> configReward = cfgCheckInDay.reward;
            // Only the first reward string is used. It is split on commas and both parts are
            // parsed with int.Parse, so a non-numeric part throws FormatException and a string
            // without a comma throws IndexOutOfRangeException. Null is returned when the day has
            // no row or the row lists no rewards.
            if (configReward.Count > 0)
            {
                string strRewards = configReward[0];
                string[] str = strRewards.Split(',');
                Reward reward = new Reward();
                reward.initData(int.Parse(str[0]), int.Parse(str[1]));
                return reward;
            }
        }

        return null;
    }
    
    public Reward RewardByDay(int month, int day)
    {
        // Month rows are keyed as month × 100 + day; for example, month 3, day 15 gives key 315.
        int key = month * 100 + day;
        if (R2CfgCheckInMonth.dataMap.ContainsKey(key))
        {
            R2CfgCheckInMonth cfgCheckInMonth = R2CfgCheckInMonth.dataMap.Get(key);
            List<string> configReward = cfgCheckInMonth.reward;
            if (configReward.Count > 0)
            {
                string strRewards = configReward[0];
                string[] str = strRewards.Split(',');
                Reward reward = new Reward();
                reward.initData(int.Parse(str[0]), int.Parse(str[1]));
                return reward;
            }
        }

        return null;
    }
}

public class Reward
{
    public int iRewardId
    {
        get;
        set;
    }

    public int iRewardNum
    {
        get;
        set;
    }

    public void initData(int id, int num)
    {
        iRewardId = id;
        // Id 1 is multiplied by the player's current level, so 50 at level 20 gives 1000. Every
        // other id, including 2, keeps the configured number.
        if (id == 2)
        {
            iRewardNum = num;
        }
        else if (id == 1)
        {
            iRewardNum = num * GameData.Instance.playerData.iLv;
        }
        else
        {
            iRewardNum = num;
        }
    }
}
