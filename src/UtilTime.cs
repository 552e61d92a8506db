/*
 * Static clock and time-formatting helpers built on seconds since the 1970 UTC epoch.
 * SetServerTime stores the offset between server time and the device's UTC clock, which
 * GetCurrentTimestamp adds to every reading. The separate server and local timezone offsets are
 * added when converting to DateTime. The resulting DateTime is marked UTC, but its fields read as
 * wall-clock time in that zone. SetServerTime also records the server's current date, which
 * IsDiffDay compares against. Reset clears all of this state.
 */
using System;
using UnityEngine;
public class UtilTime
{
    public enum DayTime { MORNING, EVENING, NIGHT };
    public enum TimeFormat { MINUTESECONDS, HOURMINUTESECONDS, HOURMINUTE, DATE_MONTH_YEAR, DATE_MONTH_YEAR2,
        DAY_DATE_MONTH_YEAR, FULL_DAY_DATE_MONTH_YEAR, HOUR, FULL, ALL_WITHOUT_YEAR, 
        DAY_ALL_WITHOUT_YEAR, DAY, TIMESTAMP_FULL, TIMESTAMP_DATE, TIMELEFT, TIMELEFT_SECONDS};

    private const int WIB_OFFSET = -60 * 7; //Corrective hard-code
    /// <summary>
    /// 24 * 60 * 60 = 86400 seconds.
    /// </summary>
    public const int ONE_DAY_SECS = 24 * 60 * 60;
    /// <summary>
    /// Server timestamp minus device timestamp, in seconds.
    /// </summary>
    private static int SrvDiffTime = 0;
    private static int SrvTimezoneSeconds = 0;
    private static int LclTimezoneSeconds = 0;
    private static string StrTimezone = string.Empty;

    private static readonly string[] txtDayShort = new string[] { "Sun", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat" };
    private static readonly string[] txtMonthShort = new string[] { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" };

    /// <summary>
    /// Set only by SetServerTime and Reset. IsDiffDay treats MinValue as "not yet synced".
    /// </summary>
    private static DateTime LastDate = DateTime.MinValue; // Last recorded day of central server date

    private static readonly DateTime baseEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc); // Just a known point in real time

    public static void Reset()
    {
        SrvDiffTime = 0;
        SrvTimezoneSeconds = 0;
        LclTimezoneSeconds = 0;
        StrTimezone = string.Empty;
        LastDate = DateTime.MinValue; 
    }

    #region Timer
    public static int GetDeviceTimestamp()
    {
        // The cast drops fractional seconds.
        return (int)ConvertDateTimeToSeconds(DateTime.UtcNow);
    }

    /// <summary>
    /// The duration formats, such as MINUTESECONDS, TIMELEFT and DAY, have no pattern and return
    /// empty. DateTime.ToString treats an empty pattern as the general "G" format. Day and month
    /// names come from the current culture.
    /// </summary>
    static string GetStringFormat(TimeFormat format)
    {
        switch (format)
        {
            case TimeFormat.HOURMINUTE:
                return "HH:mm";
            case TimeFormat.DATE_MONTH_YEAR:
                return "dd MMM yyyy";
            case TimeFormat.DATE_MONTH_YEAR2:
                return "d MMMM yyyy";
            case TimeFormat.DAY_DATE_MONTH_YEAR:
                return "ddd, dd-MMM-yyyy";
            case TimeFormat.FULL_DAY_DATE_MONTH_YEAR:
                return "dddd, MMMM dd, yyyy";
            case TimeFormat.HOUR:
                return "HH";
            case TimeFormat.FULL:
                return "dd MMM yyyy, HH:mm";
            case TimeFormat.ALL_WITHOUT_YEAR:
                return "dd MMM, HH:mm";
            case TimeFormat.DAY_ALL_WITHOUT_YEAR:
                return "ddd, dd MMM, HH:mm";
            case TimeFormat.TIMESTAMP_DATE:
                return "dd-MMM-yyyy";
            case TimeFormat.TIMESTAMP_FULL:
                return "ddd, dd-MMM-yyyy HH:mm";
            default:
                return string.Empty;
        }
    }

    public static void SetSrvTimezoneSeconds(int gSeconds)
    {
        SrvTimezoneSeconds = gSeconds;
    }

    public static void SetLclTimezoneSeconds(int gSeconds)
    {
        LclTimezoneSeconds = gSeconds;
    }

    public static void SetStrTimezone(string strTimezone)
    {
        StrTimezone = strTimezone;
    }

    public static string GetStrTimezone()
    {
        return StrTimezone;
    }

    public static string GetFormattedTimeLeft(int timeSecond, TimeFormat format)
    {
        int seconds, minutes, hours, day;
        string result = string.Empty;

        // minutes and hours are totals, not remainders. For 3725 seconds: seconds 5, minutes 62,
        // hours 1.
        seconds = timeSecond % 60;
        minutes = timeSecond / 60;
        hours = timeSecond / 3600;
        day = hours / 24;

        switch (format)
        {
            case TimeFormat.DAY:
                result = day.ToString();
                break;
            case TimeFormat.MINUTESECONDS:
                // Minutes are not reduced here, so 3725 seconds shows as "62:05".
                result = string.Format("{0:00}:{1:00}", minutes, seconds);
                break;
            case TimeFormat.HOURMINUTESECONDS:
                // For 3725 seconds this gives "01:02:05". Hours are never reduced by 24.
                minutes %= 60;
                if (hours > 0)
                    result = string.Format("{0:00}:{1:00}:{2:00}", hours, minutes, seconds);
                else
                    result = string.Format("{0:00}:{1:00}", minutes, seconds);
                break;
            case TimeFormat.HOURMINUTE:
                minutes %= 60;
                result = string.Format("{0:00}:{1:00}", hours, minutes);
                break;
            // Adds one to the largest non-zero unit, rounding up. For example, 3725 gives "2h", 59
            // gives "60s" and 0 gives "1s".
            case TimeFormat.TIMELEFT:
                if (day > 0)
                    result = (day + 1) + "d";
                else if (hours > 0)
                    result = (hours + 1) + "h";
                else if (minutes > 0)
                    result = (minutes + 1) + "m";
                else
                    result = (seconds + 1) + "s";
                break;
            case TimeFormat.TIMELEFT_SECONDS:
                result = timeSecond + "s";
                break;
            // Date-style formats give an empty string here, while any other unlisted format gives
            // "00:00".
            case TimeFormat.DATE_MONTH_YEAR:
            case TimeFormat.DATE_MONTH_YEAR2:
            case TimeFormat.HOUR:
            case TimeFormat.FULL:
            case TimeFormat.ALL_WITHOUT_YEAR:
            case TimeFormat.DAY_ALL_WITHOUT_YEAR:
                break;
            default:
                result = "00:00";
                break;
        }
        return result;
    }

    public static string GetFormattedLocalTime(int timestamp, string timeFormat)
    {
        return GetLocalDateTime(timestamp).ToString(timeFormat);
    }
    public static string GetFormattedLocalTime(TimeFormat format)
    {
        return GetFormattedLocalTime(GetCurrentTimestamp(), format);
    }

    public static string GetFormattedLocalTime(string format)
    {
        return GetFormattedLocalTime(GetCurrentTimestamp(), format);
    }
    public static string GetFormattedLocalTime(int timestamp, TimeFormat format)
    {
        return GetFormattedLocalTime(timestamp, GetStringFormat(format));
    }

    public static DayTime GetDayTime()
    {
        return GetDayTime(GetCurrentTimestamp());
    }

    public static DayTime GetDayTime(int timestamp)
    {
        // The hour is local wall-clock time using the local timezone offset. Hours 6 to 14 are
        // morning, 15 to 18 evening, and the rest night.
        int currentHour = GetLocalDateTime(timestamp).Hour;

        // Set Day, Evening, or Night
        if (currentHour >= 6 && currentHour < 15)
            return DayTime.MORNING;
        else if (currentHour >= 15 && currentHour < 19)
            return DayTime.EVENING;
        else
            return DayTime.NIGHT;
    }

    public static DateTime GetLocalDateTime(int timestamp)
    {
        // Adding the zone offset to a UTC epoch yields wall-clock fields for that zone, while Kind
        // stays UTC.
        return baseEpoch.AddSeconds(timestamp + LclTimezoneSeconds);
    }

    public static DateTime GetLocalDateTime()
    {
        return GetLocalDateTime(GetCurrentTimestamp());
    }

    public static DateTime GetServerDateTime(int timestamp)
    {
        return baseEpoch.AddSeconds(timestamp + SrvTimezoneSeconds);
    }

    public static DateTime GetServerDateTime()
    {
        return GetServerDateTime(GetCurrentTimestamp());
    }

    public static double ConvertDateTimeToSeconds(DateTime time)
    {
        // Returns fractional seconds and is the inverse of the epoch-based conversions above.
        return (time - baseEpoch).TotalSeconds;
    }

    /// <summary>
    /// Set timestamp from server.
    /// </summary>
    /// <param name="serverTime">Server time.</param>
    public static void SetServerTime(int serverTime)
    {
        // For example, server 1000 and device 990 give a difference of 10, which
        // GetCurrentTimestamp adds from now on.
        SrvDiffTime = serverTime - GetDeviceTimestamp();
        // Must follow the previous line, because GetCurrentTimestamp reads the difference just
        // stored.
        LastDate = GetServerDateTime(GetCurrentTimestamp()).Date;
    }

    /// <summary>
    /// Get current timestamp from server.
    /// </summary>
    public static int GetCurrentTimestamp()
    {
        int currTime =  GetDeviceTimestamp();
        return currTime + SrvDiffTime;
    }

    /// <summary>
    /// Get different date from server.
    /// </summary>
    /// <returns>True if different day.</returns>
    public static bool IsDiffDay()
    {
        // Before SetServerTime, a day change is never reported.
        if (LastDate == DateTime.MinValue)
            return false;

        // consider 5 minutes to be same day (for round-trip variances)
        DateTime curDay = GetServerDateTime(GetCurrentTimestamp() - 300).Date;
        // For example, at 00:03 server time the previous date still matches. LastDate is not
        // updated here, so once the date changes this stays true until SetServerTime runs again.
        return curDay != LastDate;
    }

    public static string ConvertDayToString(int dayIndex)
    {
        // Index 0 is Sunday, matching DayOfWeek order. Values outside 0 to 6 throw.
        return txtDayShort[dayIndex];
    }

    public static string ConvertMonthToString(int monthIndex)
    {
        // Expects months 1 to 12.
        return txtMonthShort[monthIndex - 1];
    }
    #endregion
}
