using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The helpers the slot games call.
/// </summary>
public static partial class Utils
{
    /// <summary>A number given as text, grouped like NumberGroup(long); text that is not a number is returned as it is.</summary>
    public static string NumberGroup(this string number)
    {
        long value;
        return long.TryParse(number, out value) ? NumberGroup(value) : number;
    }

    /// <summary>Day and time as the slot histories show them: "dd/MM/yyyy HH:mm:ss".</summary>
    public static string FormatDateTime(this DateTime time)
    {
        return time.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
    }

    /// <summary>The index held within min..max.</summary>
    public static int GetSafeIndex(this int index, int min, int max)
    {
        return Math.Max(min, Math.Min(max, index));
    }

    /// <summary>The ids joined by commas: [1, 3, 5] is "1,3,5" (the lines a slot spin sends).</summary>
    public static string ConvertToString(List<int> list)
    {
        return string.Join(",", list);
    }

    /// <summary>A sum in short: 500 is "500", 1000 is "1K", 2500000 is "2.5M".</summary>
    public static string FormatMoney(this long number)
    {
        if (number >= 1000000)
        {
            return (number / 1000000f).ToString(CultureInfo.InvariantCulture) + "M";
        }
        if (number >= 1000)
        {
            return (number / 1000f).ToString(CultureInfo.InvariantCulture) + "K";
        }
        return number.ToString();
    }
}
