/*
 * Converts between Unix-style second counts and DateTime values, and formats seconds as Chinese
 * date strings or duration strings. The timestamp-to-date helpers all go through
 * GetDateTimeBySeconds, which anchors the 1970-01-01 epoch in the local time zone, so their output
 * is local wall-clock time. ConvertDateTimeInt is the reverse step. The format* methods work on
 * durations rather than dates: they split a second count into days (86400), hours (3600), minutes
 * and seconds with integer division, then build the text piece by piece. Nothing is shared between
 * calls.
 */
using UnityEngine;
using System;

public class DateUtil {
    /// <summary>
    /// 根据秒得到时间
    /// </summary>
    public static DateTime GetDateTimeBySeconds(int seconds) {
        // The epoch 1970-01-01 is treated as UTC and shifted to local time before the seconds are
        // added, so the result is local time; e.g. in a UTC+8 zone, 0 gives 08:00 on the epoch
        // day.
        return TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddSeconds(seconds);
    }

    /// <summary>
    /// 根据毫秒得到时间
    /// </summary>
    public static DateTime GetDateTimeByMiliSeconds(double msec) {
        // Uses the same local-time anchor as GetDateTimeBySeconds, with a fractional millisecond
        // offset.
        return TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddMilliseconds(msec);
    }

    public static int GetDateTimeYMDHMS(int year, int month, int day) {
        // Uses the last second of the given day, 23:59:59 local, so the result marks the end of
        // that day.
        System.DateTime dataTimeA = new DateTime(year, month, day, 23, 59, 59);
        // Converts the local moment to UTC and subtracts the epoch; the cast to int truncates any
        // fractional second.
        return (int)(dataTimeA.ToUniversalTime() - System.DateTime.Parse("1970-1-1")).TotalSeconds;
    }

    public static int GetDateTimeYMDHMS(string time) {
        // The string is read by DateTime.Parse under the current culture, then handled the same
        // way as the overload above.
        System.DateTime dataTimeA = System.DateTime.Parse(time);
        return (int)(dataTimeA.ToUniversalTime() - System.DateTime.Parse("1970-1-1")).TotalSeconds;
    }

    /// <summary>
    /// 当天时间戳
    /// </summary>
    public static int DateTimeTotalSeconds() {
        System.DateTime dataTimeA = DateTime.Parse("01/01/1970");
        // Gives the seconds from the epoch to the current UTC time, truncated to int.
        return (int)(System.DateTime.UtcNow - dataTimeA).TotalSeconds;
    }
    /// <summary>
    /// 得到格式化时间
    /// </summary>
    /// <param name="Str">格式化日期格式</param>
    public static DateTime GetDateTimeByStr(string Str) {
        // Formats the current time with the given pattern and parses it back, which drops every
        // part the pattern leaves out; e.g. "yyyy-MM-dd" yields today at 00:00:00. The pattern's
        // output must be parseable by DateTime.Parse.
        return DateTime.Parse(DateTime.Now.ToString(Str));
    }

    /// <summary>
    /// 时间戳转Unity时区时间
    /// </summary>
    /// <param name="timeStamp">时间戳</param>
    public static DateTime GetTime(object timeStamp) {
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(
            new DateTime(1970, 1, 1));
        // Appending seven zeros multiplies the second count by 10,000,000, turning seconds into
        // 100-nanosecond ticks; e.g. 60 becomes 600000000 ticks, one minute.
        long lTime = long.Parse(timeStamp.ToString() + "0000000");
        TimeSpan toNow = new TimeSpan(lTime);
        return dtStart.Add(toNow);

    }

    /// <summary>
    /// 格式化时间出入时间戳返回时间戳天
    /// </summary>
    /// <param name="timeStamp">时间戳</param>
    public static string GetTimeYMDMS(int timeStamp) {
        System.DateTime time = GetDateTimeBySeconds(timeStamp);
        // Year, month, day and hour carry Chinese unit markers and no zero padding, so hour 7
        // gives 7时 rather than 07时.
        return time.Year.ToString() + "年" + time.Month + "月" + time.Day + "日" + time.Hour.ToString()+"时";
    }

    /// <summary>
    /// 格式化时间出入时间戳返回时间戳天
    /// </summary>
    /// <param name="timeStamp">时间戳</param>
    public static string GetTimeYMD(int timeStamp) {
        System.DateTime time = GetDateTimeBySeconds(timeStamp);
        string t= time.Year.ToString() + "年" + time.Month + "月" + time.Day + "日";
        // Hour and minute are zero-padded to two digits and appended straight after 日 with no
        // separator, giving a form like ...日09:05.
        if (time.Hour < 10) {
            t = t + "0" + time.Hour;
        } else {
            t = t + time.Hour;
        }

        t = t + ":";
        if (time.Minute < 10) {
            t = t + "0"+ time.Minute;
        } else {
            t = t + time.Minute;
        }
        return t;
    }

    /// <summary>
    /// 格式化时间出入时间戳返回时间戳天
    /// </summary>
    /// <param name="timeStamp">时间戳</param>
    public static string GetTimeMDHM(int timeStamp) {
        System.DateTime time = GetDateTimeBySeconds(timeStamp);
        // Month and day stay unpadded, followed by a space and a zero-padded HH:mm; e.g. month 3,
        // day 5 at 9:05 gives "3/5 09:05".
        string t = time.Month + "/" + time.Day + " ";
        if (time.Hour < 10) {
            t = t + "0" + time.Hour;
        } else {
            t = t + time.Hour;
        }

        t = t + ":";
        if (time.Minute < 10) {
            t = t + "0" + time.Minute;
        } else {
            t = t + time.Minute;
        }
        return t;
    }

    /// <summary>
    /// 格式化时间出入时间戳返回时间戳天
    /// </summary>
    /// <param name="timeStamp">时间戳</param>
    public static string GetTimeMD(int timeStamp) {
        System.DateTime time = GetDateTimeBySeconds(timeStamp);
        // Joins month and day with a dot, without padding.
        return  time.Month + "." + time.Day;
    }

    /// <summary>
    /// 获取连接时间的秒数
    /// </summary>
    public static int ConvertDateTimeInt(System.DateTime time) {
        // This is the inverse of GetDateTimeBySeconds: it measures from the same local-time epoch,
        // so a DateTime produced there maps back to the same second count.
        System.DateTime dataTimeA = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        return (int)(time - dataTimeA).TotalSeconds;
    }

    /// <summary>
    /// 根据秒返回时间
    /// </summary>
    public static string formatActivities(int totalSeconds) {
        // Example 90061: allday 1, hour 1, fen 1, miao (90061 − 3600) % 60 = 1, giving "1天1时1分1秒".
        // The amounts subtracted are multiples of 60, so miao equals totalSeconds % 60.
        int allday = totalSeconds / 86400;
        int hour = (totalSeconds - allday * 24 * 3600) / 3600;
        int fen = (totalSeconds - (allday * 24 * 3600 + hour * 3600)) / 60;
        int miao = (totalSeconds - hour * 3600) % 60;
        string times = "";
        if (allday > 0) {
            times = times + allday + "天";
        }
        if (hour > 0) {
            times = times + hour + "时";
        }
        if (fen > 0) {
            times = times + fen + "分";
        }

        // Seconds are written even when zero, so 3600 gives "1时0秒"; the day, hour and minute parts
        // appear only when nonzero.
        if (miao == 0) {
            times = times + "0秒";
        } else {
            times = times + miao + "秒";
        }
        return times;
    }

    /// <summary>
    /// 根据秒返回时间
    /// </summary>
    public static string formatOneCount(int totalSeconds) {
        int allday = totalSeconds / 86400;
        int hour = (totalSeconds - allday * 24 * 3600) / 3600;
        int fen = (totalSeconds - (allday * 24 * 3600 + hour * 3600)) / 60;
        int miao = (totalSeconds - hour * 3600) % 60;
        string times = "";

        // Returns only the largest nonzero unit, truncated: 90061 gives "1天" and 3599 gives "59分".
        // 0 falls through to an empty string.
        if (allday > 0) {
            times = times + allday + "天";
            return times;
        } else if (hour > 0) {
            times = times + hour + "时";
            return times;
        } else if (fen > 0) {
            times = times + fen + "分";

            return times;
        } else if (miao > 0) {
            times = times + miao + "秒";
            return times;
        }

        return times;
    }

    public static string FormatThreeCount(int totalSeconds) {
        int allday = totalSeconds / 86400;
        int hour = (totalSeconds - allday * 24 * 3600) / 3600;
        int fen = (totalSeconds - (allday * 24 * 3600 + hour * 3600)) / 60;
        string times = "";

        // Days, hours and minutes appear only when nonzero and seconds are dropped, so anything
        // under 60 gives an empty string; 90061 gives "1天1时1分".
        if (allday > 0) {
            times = times + allday + "天";
        } if (hour > 0) {
            times = times + hour + "时";
        } if (fen > 0) {
            times = times + fen + "分";
        }

        return times;
    }

    public static string FormatDH(int totalSeconds) {
        int allday = totalSeconds / 86400;
        int hour = (totalSeconds - allday * 24 * 3600) / 3600;
        int fen = (totalSeconds - (allday * 24 * 3600 + hour * 3600)) / 60;
        string times = "";

        // Only days and hours are written; 86400 gives "1天" and 3599 gives an empty string.
        if (allday > 0) {
            times = times + allday + "天";
        } if (hour > 0) {
            times = times + hour + "时";
        }

        return times;
    }

    public static string formatTime(int totalSeconds) {
        // Hours are not capped at 24; e.g. 90061 gives "25:01:01".
        int hour = totalSeconds / 3600;
        int fen = (totalSeconds - hour * 3600) / 60;
        int miao = (totalSeconds - hour * 3600) % 60;
        string times = "";
        // The hour field is left out entirely at zero, so 125 gives "02:05" while 3725 gives
        // "01:02:05".
        if (hour > 0 && hour < 10) {
            times = times + "0" + hour + ":";
        } else if (hour >= 10) {
            times = times + hour + ":";
        }

        if (fen < 10) {
            times = times + "0" + fen;
        }
        else {
            times = times + fen;
        }

        if (miao < 10) {
            times = times + ":0" + miao;
        }
        else {
            times = times + ":" + miao;
        }
        return times;
    }

    public static string formatDayTime(int totalSeconds) {
        // Days are stripped off first and the remainder is split, so 90061 gives "1天 01:01:01".
        // Without a day the hour is still padded, e.g. 61 gives "00:01:01".
        int day = totalSeconds / 86400;
        totalSeconds = totalSeconds - 86400 * day;
        int hour = totalSeconds / 3600;
        totalSeconds = totalSeconds - 3600 * hour;

        int fen = totalSeconds / 60;
        int miao = totalSeconds % 60;
        string times = "";
        if (day > 0) {
            times = times + day + "天 ";
        }
        if (hour < 10) {
            times = times + "0" + hour + ":";
        }
        else {
            times = times + hour + ":";
        }

        if (fen < 10) {
            times = times + "0" + fen;
        }
        else {
            times = times + fen;
        }

        if (miao < 10) {
            times = times + ":0" + miao;
        }
        else {
            times = times + ":" + miao;
        }

        return times;
    }
}
