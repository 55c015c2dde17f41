using System;
using System.Collections;
using UnityEngine;

public static class Utils
{
    /// <summary>Short form of a big number: 123456 gives "123.5K" (digits decimals), 2500000 "2.5M".</summary>
    public static string NumConvert(this long num, int digits = 1)
    {
        string format = digits > 0 ? "0." + new string('#', digits) : "0";
        long abs = Math.Abs(num);
        if (abs >= 1000000000L)
            return (num / 1000000000.0).ToString(format) + "B";
        if (abs >= 1000000L)
            return (num / 1000000.0).ToString(format) + "M";
        if (abs >= 100000L)
            return (num / 1000.0).ToString(format) + "K";
        return num.ToString();
    }

    public static string NumConvert(this int num, int digits = 1)
    {
        return NumConvert((long)num, digits);
    }

    /// <summary>Day and month of a unix time in seconds, as "dd/MM".</summary>
    public static string SecondToDayMonth(long unixSeconds)
    {
        return DateTimeOffset.FromUnixTimeSeconds(unixSeconds).UtcDateTime.ToString("dd/MM");
    }

    /// <summary>A span of seconds as "hh:mm:ss"; negative spans show as zero.</summary>
    public static string SecondToTime(long seconds)
    {
        return TimeKit.TimeTransformHHMMSS((int)seconds);
    }

    /// <summary>The whole numbers of "1,2,3" split at separator (boxed ints); parts that are no number are left out.</summary>
    public static ArrayList GetIntListKeys(string text, char separator)
    {
        ArrayList list = new ArrayList();
        if (string.IsNullOrEmpty(text))
            return list;
        foreach (string part in text.Split(separator))
        {
            int value;
            if (int.TryParse(part.Trim(), out value))
                list.Add(value);
        }
        return list;
    }

    public static void DestoryChilds(GameObject parent)
    {
        if (parent != null)
            GameObjectTools.ClearChild(parent.transform);
    }
}
