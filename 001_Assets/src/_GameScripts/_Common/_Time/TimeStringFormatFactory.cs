/*
 * Formats durations and clock hours as text. The timer methods pad components to two digits;
 * getMinutesTimer drops hours and getHoursTimer folds days into the hour count. The text methods
 * list the nonzero days, hours, minutes and seconds from largest to smallest. Each is a number
 * followed by the word that the int extensions daysTxt, hoursTxt, minutesTxt and secondsTxt return
 * for it. getTimeHours uses a 24-hour clock for Russian and am/pm otherwise.
 */
using System;

public static class TimeStringFormatFactory {

  /// <summary>
  /// One delegate per unit lets getTimeFormat share the number-plus-word layout.
  /// </summary>
  static Func<int, string> func_seconds = (x) => x.secondsTxt();
  static Func<int, string> func_minutes = (x) => x.minutesTxt();
  static Func<int, string> func_hours = (x) => x.hoursTxt();
  static Func<int, string> func_days = (x) => x.daysTxt();

  public static string getMinutesTimer(TimeSpan ts) {
    return getMinutesTimer(ts, "{0:00} : {1:00}");
  }

  public static string getMinutesTimer(TimeSpan ts, string format) {
    // Only the hours component is checked, and the output still shows just minutes and seconds.
    // For example, 3725 s logs an error and gives 02 : 05.
    if (ts.Hours > 0) {
      Dbg.logErr("Use getHoursTimer func, ts.Hours {0} > 0 !", ts.Hours);
    }
    return string.Format(format, ts.Minutes, ts.Seconds);
  }

  public static string getMinutesTimer(double total_seconds) {
    TimeSpan ts = TimeSpan.FromSeconds(total_seconds);
    return getMinutesTimer(ts);
  }

  public static string getMinutesTimer(double total_seconds, string format) {
    TimeSpan ts = TimeSpan.FromSeconds(total_seconds);
    return getMinutesTimer(ts, format);
  }


  public static string getHoursTimer(double time_in_seconds) {
    TimeSpan ts = TimeSpan.FromSeconds(time_in_seconds);
    return getHoursTimer(ts);
  }

  public static string getHoursTimer(TimeSpan ts) {
    // TotalHours is truncated, so days fold into the hour count: 90061 s gives 25 : 01 : 01.
    return string.Format("{0:00} : {1:00} : {2:00}", (int)ts.TotalHours, ts.Minutes, ts.Seconds);
  }
  
  public static string timeFromDeciseconds(ulong total_deciseconds) {
    // Input is in tenths of a second, so 125 gives 12.5 s, shown as 12 seconds.
    return getTextFormatTime(TimeSpan.FromSeconds(total_deciseconds * 0.1d));
  }

  public static string timeFromSeconds(double total_seconds) {
    return getTextFormatTime(TimeSpan.FromSeconds(total_seconds));
  }

  static string getTextFormatTime(TimeSpan ts) {
    // Builds from seconds upward, putting each nonzero component in front, and stops once the
    // total is below the next unit. Under one second the result is empty. Each step leaves a
    // trailing space: 3661 s yields hour, minute and second parts, while 3600 s shows only the
    // hour because zero minutes and seconds are skipped.
    string str_res = string.Empty;
    if (ts.TotalSeconds >= 1d) {
      if (ts.Seconds >= 1) {
        str_res = string.Format("{0} {1}", getSeconds(ts.Seconds), str_res);
      }
    } else {
      return str_res;
    }

    if (ts.TotalMinutes >= 1d) {
      if (ts.Minutes >= 1) {
        str_res = string.Format("{0} {1}", getMinutes(ts.Minutes), str_res);
      }
    } else {
      return str_res;
    }

    if (ts.TotalHours >= 1d) {
      if (ts.Hours >= 1) {
        str_res = string.Format("{0} {1}", getHours(ts.Hours), str_res);
      }
    } else {
      return str_res;
    }

    if (ts.TotalDays >= 1d) {
      if (ts.Days >= 1) {
        str_res = string.Format("{0} {1}", getDays(ts.Days), str_res);
      }
    } else {
      return str_res;
    }

    return str_res;
  }

  public static string getDays(double cnt) {
    return getTimeFormat(cnt, func_days);
  }

  public static string getHours(double cnt) {
    return getTimeFormat(cnt, func_hours);
  }

  public static string getMinutes(double cnt) {
    return getTimeFormat(cnt, func_minutes);
  }

  public static string getSeconds(double cnt) {
    return getTimeFormat(cnt, func_seconds);
  }

  static string getTimeFormat(double cnt, Func<int, string> func) {
    // The count is printed as given, while the unit word is chosen from its truncated int value.
    return string.Format("{0} {1}", cnt, func((int)cnt));
  }

  public static string getTimeHours(byte hour) {
    switch (LocalSave.language) {
      case LanguageCode.RU: {
        return getTime24HoursFormat(hour);
      }
      default: {
        return getTime12HoursFormat(hour);
      }
    }
  }

  static string getTime12HoursFormat(byte hour) {
    if (hour < 12) {
      // Hour 0 is written as 12 am and hours 13 to 23 drop 12, so 15 gives 3 pm and 12 gives 12
      // pm.
      return string.Format("{0} am", hour == 0 ? 12 : hour);
    }
    return string.Format("{0} pm", hour == 12 ? 12 : (hour - 12));
  }

  static string getTime24HoursFormat(byte hour) {
    // The 24-hour form has no padding, so 9 gives 9:00.
    return string.Format("{0}:00", hour);
  }
}
