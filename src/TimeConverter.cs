public static class TimeConverter
{
    /// <summary>
    /// The largest whole unit: 10080 gives "7 DAYS", 150 "2 HOURS", 45 "45 MINUTES".
    /// </summary>
    public static string MinutesToLargest(ushort minutes)
    {
        if (minutes >= 1440)
            return minutes / 1440 + " DAYS";
        if (minutes >= 60)
            return minutes / 60 + " HOURS";
        return minutes + " MINUTES";
    }
}
