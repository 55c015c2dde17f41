using System;
using System.Globalization;

/// <summary>The mercenary draw state from W2C_LOTTERY_RET_INFO: free draws left, luck, next free draw time.</summary>
public class SearchData
{
    public int FreeTimes;
    public int luckyCount;
    public int countDown;
    public bool Isfirst;

    /// <summary>A pool's time text from the lottery table, such as "2016-10-01 00:00:00".</summary>
    public static DateTime ParseTime(string text)
    {
        return DateTime.Parse(text, CultureInfo.InvariantCulture);
    }
}
