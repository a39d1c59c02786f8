using System;

public static class StWorldTime
{
    /// <summary>
    /// The time that stands for "no valid time"; it serializes to 0, the uTime of a fresh Slot1.
    /// </summary>
    public static DateTime failTime = DateTime.MinValue;

    public static DateTime GetNow()
    {
        return DateTime.UtcNow;
    }

    public static long GetNowLong()
    {
        return SerializeTime(GetNow());
    }

    public static long SerializeTime(DateTime time)
    {
        return time.ToBinary();
    }

    public static TimeSpan PassedTime(long value)
    {
        return GetNow() - DateTime.FromBinary(value);
    }
}
