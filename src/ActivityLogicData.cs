using System;
using LanveTo;

/// <summary>
/// Holds the diamond prize-pool log and turns each log time into a relative label.
/// </summary>
public class ActivityLogicData
{
    public static ActivityLogicData Data
    {
        get
        {
            return GameData.Instance.activityLogicData;
        }
    }

    public W2C_DIAMOND_POOL_LOG diamondPoolLogInfo = null;

    /// <summary>
    /// the record at index of records
    /// </summary>
    /// <param name="index">0...Data.records.Count - 1</param>
    /// <returns>return the record at index of Data.records, or return null if index is out of range</returns>
    public static INFO_DIAMOND_POOL_LOG GetDiamondPoolRecord(int index)
    {
        if (index < Data.diamondPoolLogInfo.atyLog.Count && index >= 0)
        {
            return Data.diamondPoolLogInfo.atyLog[index];
        }

        return null;
    }

    /// <summary>
    /// Elapsed time is server UTC now minus the entry's timestamp, in seconds. Under one hour gives
    /// a fixed label, under 24 hours gives rounded-up hours, and anything longer gives rounded-up
    /// days. For example, 5400 s shows 2 hours and 90000 s shows 2 days.
    /// </summary>
    public static string ConvertLogTime(INFO_DIAMOND_POOL_LOG info)
    {
        long secs = TimeManager.Instance.GetServerTime_UTC() - info.ts;
        TimeSpan ts = TimeSpan.FromSeconds(secs);
        if (ts.TotalHours < 1)
        {
            return LanguageRead.TextById("daletou1002");
        }
        else if (ts.TotalHours >= 1 && ts.TotalHours < 24)
        {
            return LanguageRead.TextById("mail1006", UnityEngine.Mathf.CeilToInt((float)ts.TotalHours));
        }
        else if (ts.TotalHours >= 24)
        {
            return LanguageRead.TextById("mail1007", UnityEngine.Mathf.CeilToInt((float)ts.TotalDays));
        }
        // Reached only when TotalHours is NaN, because the three branches above cover every real
        // value.
        return string.Empty;
    }

}
