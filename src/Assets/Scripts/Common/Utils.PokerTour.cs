using System;
using System.Globalization;

public static partial class Utils
{
    /// <summary>
    /// First day of the given week of the year, weeks counted as the current culture counts them
    /// (its first day of the week and its week rule, as Calendar.GetWeekOfYear does).
    /// </summary>
    public static DateTime FirstDateOfWeek(int week, int year)
    {
        var info = DateTimeFormatInfo.CurrentInfo;
        var jan1 = new DateTime(year, 1, 1);
        var firstWeekStart = jan1.AddDays(-(((int)jan1.DayOfWeek - (int)info.FirstDayOfWeek + 7) % 7));
        if (info.Calendar.GetWeekOfYear(jan1, info.CalendarWeekRule, info.FirstDayOfWeek) != 1)
        {
            firstWeekStart = firstWeekStart.AddDays(7);
        }
        return firstWeekStart.AddDays((week - 1) * 7);
    }

    /// <summary>Last day of the given week of the year: six days after FirstDateOfWeek.</summary>
    public static DateTime LastDateOfWeek(int week, int year)
    {
        return FirstDateOfWeek(week, year).AddDays(6);
    }
}
