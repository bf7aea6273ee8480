using System;

/// <summary>
/// Unix time in seconds: the current stamp for file names and create times, and a stamp back to
/// local time.
/// </summary>
public static class TimeStamp
{
    private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public static string GetTimeStame()
    {
        return ((long)(DateTime.UtcNow - Epoch).TotalSeconds).ToString();
    }

    public static DateTime GetTime(string unixTimestamp)
    {
        return Epoch.AddSeconds(long.Parse(unixTimestamp)).ToLocalTime();
    }
}
