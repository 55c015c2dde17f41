/*
 * Formats and compares times in seconds against server time: differences come from TimeManager's
 * UTC server timestamp, and durations become localized text, with unit words looked up by id.
 */
using UnityEngine;
using LitJson;

public class TimeKit
{
    //友好时间
    public enum TimeUnit
    {
        Day,
        Hour,
        Minite,
        Second
    }

    public enum HHMMSSType
    {
        HHMMSS,
        HHMM,
        MMSS
    }

    private static int timeFix = 0;
    public static int ServerTimeZone = 0;


    private static readonly System.DateTime initTime2 = new System.DateTime(1970, 1, 1,0,0,0, System.DateTimeKind.Utc);
    public static bool CompareTimeWithNow(string timeformat)
    {
        System.DateTime serverDate = System.Convert.ToDateTime(timeformat);
        // Shifts the parsed value by ServerTimeZone hours to reach UTC, so 12:00 with
        // ServerTimeZone 8 becomes 04:00, then returns true if that moment is still in the future.
        serverDate = serverDate.AddHours(-ServerTimeZone);

        bool result = serverDate > System.DateTime.UtcNow;

        return result;
    }

    public static int currentTimestamp()
    {
        return Singleton<TimeManager>.Instance.GetServerTime_UTC();
    }

    //把服务器时间戳计算差值返回
    public static System.TimeSpan Equation(int dest, int now = 0)
    {
        // A now of 0 means use the current server timestamp; a dest in the past gives a negative
        // span.
        if (now == 0)
            now = currentTimestamp();
        return System.TimeSpan.FromSeconds(dest - now);
    }

    //把时间参数格式化(时、分、秒)
    public static string TimeTransformHMS(int time)
    {
        if (time <= 0)
            time = 0;

        int hour = time / 3600;
        int min = time / 60 % 60;
        int second = time % 60;

        string str = string.Empty;

        // Zero parts are left out, so 3725 gives hour, minute and second parts of 1, 2 and 5,
        // while 3600 gives only the hour; seconds appear even at 0 when nothing else does.
        if (hour > 0)
            str += hour + LanguageRead.TextById("Basic_1001");
        if (min > 0)
            str += min + LanguageRead.TextById("Basic_1002");
        if (second > 0 || (hour == 0 && min == 0))
            str += second + LanguageRead.TextById("Basic_1003");
        return str;
    }

    //用户友好时间 一天以上为天，一小时以上为小时，一分钟以上为分钟
    public static string TimeTransformMaxUnit(float time, TimeUnit minUnit = TimeUnit.Second)
    {
        // The first unit the time reaches, or minUnit, wins: 129600 gives "1.50" days, 7200 gives
        // "2" hours, and 90 seconds with minUnit Hour gives "0".
        if (time >= 1 * 24 * 3600 || minUnit == TimeUnit.Day)
        {
            return (time / (1 * 24 * 3600)).ToString("F2") + LanguageRead.TextById("Basic_1000");
        }
        else if (time >= 3600 || minUnit == TimeUnit.Hour)
        {
            return (time / 3600).ToString("F0") + LanguageRead.TextById("Basic_1001");
        }
        else if (time >= 60 || minUnit == TimeUnit.Minite)
        {
            return (time / 60).ToString("F0") + LanguageRead.TextById("Basic_1002");
        }
        else
        {
            return time + LanguageRead.TextById("Basic_1003");
        }
    }

	public static string TimeTransformHHMMSS(int time, HHMMSSType type = HHMMSSType.HHMMSS)
	{
		if (time < 0)
			time = 0;

		int hour = time / 3600;
		int min = time / 60 % 60;
		int second = time % 60;
		// Hours are not capped at 24, so 90000 gives "25:00:00"; MMSS drops hours, so 3725 gives
		// "02:05".
		string hourString = hour >= 10 ? hour.ToString() : "0" + hour;
		string minString = min >= 10 ? min.ToString() : "0" + min;
		string secString = second >= 10 ? second.ToString() : "0" + second;
		if (hour == 0 && min == 0 && second <= 0)
		{
			if (type == HHMMSSType.HHMM)
				return "00:00";
			else if (type == HHMMSSType.MMSS)
				return "00:00";
			else
				return "00:00:00";
		}

		if (type == HHMMSSType.HHMM)
			return hourString + ":" + minString;
		else if (type == HHMMSSType.MMSS)
			return minString + ":" + secString;
		else
			return  hourString + ":" + minString + ":" + secString;
	}
}
