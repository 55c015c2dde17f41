using System;

/// <summary>
/// The server's clock: the login reply gives the server's UTC seconds, and the difference to this
/// machine's clock is kept. Dates are shown in the server's time zone (TimeKit.ServerTimeZone).
/// </summary>
public class TimeManager : Singleton<TimeManager>
{
    private long offsetSeconds;

    public void SetServerTime(int serverUtcSeconds)
    {
        offsetSeconds = serverUtcSeconds - DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    public int GetServerTime_UTC()
    {
        return (int)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() + offsetSeconds);
    }

    public DateTime GetServerTime()
    {
        return StampToDateTime(GetServerTime_UTC());
    }

    public DateTime StampToDateTime(long stamp)
    {
        return DateTimeOffset.FromUnixTimeSeconds(stamp).UtcDateTime.AddHours(TimeKit.ServerTimeZone);
    }

    public int DateTimeToStamp(DateTime time)
    {
        return (int)new DateTimeOffset(DateTime.SpecifyKind(time.AddHours(-TimeKit.ServerTimeZone), DateTimeKind.Utc)).ToUnixTimeSeconds();
    }

    /// <summary>
    /// "1d 02:03:04" with days, or "26:03:04" counting whole hours when withDays is false.
    /// </summary>
    public string FormatTimeSpan(TimeSpan span, bool withDays = true)
    {
        if (withDays && span.Days > 0)
            return span.Days + "d " + TimeKit.TimeTransformHHMMSS((int)span.TotalSeconds - span.Days * 86400);
        return TimeKit.TimeTransformHHMMSS((int)span.TotalSeconds);
    }

    /// <summary>
    /// "1h 2m 5s" (3725 seconds), with "Nd " in front from one day on; a negative span shows as 0.
    /// </summary>
    public string FormatTimeSpan3(TimeSpan span)
    {
        if (span < TimeSpan.Zero)
            span = TimeSpan.Zero;
        string hms = span.Hours + "h " + span.Minutes + "m " + span.Seconds + "s";
        return span.Days > 0 ? span.Days + "d " + hms : hms;
    }
}
