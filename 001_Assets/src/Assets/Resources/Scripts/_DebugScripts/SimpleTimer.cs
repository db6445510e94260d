/*
 * Times code sections with Stopwatch and reports the elapsed milliseconds through Dbg. The
 * parameterless overloads share one static stopwatch and message, so overlapping calls overwrite
 * each other. The id overloads keep a separate Stopwatch and format string for each integer key.
 * In messages, {0} is the milliseconds and, for id timers, {1} is the id.
 */
using System.Diagnostics;
using System.Collections.Generic;

public class SimpleTimer {

  static Stopwatch stopwatch = new Stopwatch();
  static string msg = "{0} ms";
  static Dictionary<int, string> ids_msgs = new Dictionary<int, string>();
  static Dictionary<int, Stopwatch> ids_timers = new Dictionary<int, Stopwatch>();
	
  public static void startTimer(string message = "{0} ms") {
    msg = message;
    // Reset comes before Start so counting begins at zero instead of resuming the last run.
    SimpleTimer.stopwatch.Reset();
    SimpleTimer.stopwatch.Start();
  }

  public static long stopTimer(bool use_warning_log = false) {
    SimpleTimer.stopwatch.Stop();
    if (use_warning_log) {
      Dbg.logWarning(msg, SimpleTimer.stopwatch.ElapsedMilliseconds);
    } else {
      Dbg.logFormat(msg, SimpleTimer.stopwatch.ElapsedMilliseconds);
    }
    return SimpleTimer.stopwatch.ElapsedMilliseconds;
  }

  // -------------------------- ID METHODS -------------------------- 

  public static void startTimer(int id, string message = "id{1} {0} ms") {
    // A stopwatch is created the first time an id is used and is reused afterwards, so entries are
    // never removed.
    if (!ids_timers.ContainsKey(id)) {
      ids_timers.Add(id, new Stopwatch());
    }
    ids_timers[id].Reset();
    ids_timers[id].Start();
    ids_msgs[id] = message;
  }

  public static long stopTimer(int id, bool use_warning_log = false) {
    if (!ids_timers.ContainsKey(id)) {
      Dbg.logWarning("Timer id {0} not exist", id);
      // Returns -1 when startTimer was never called for this id.
      return -1;
    }
    Stopwatch stopwatch = ids_timers[id];
    stopwatch.Stop();
    if (use_warning_log) {
      Dbg.logWarning(ids_msgs[id], stopwatch.ElapsedMilliseconds, id);
    } else {
      Dbg.logFormat(ids_msgs[id], stopwatch.ElapsedMilliseconds, id);
    }
    return stopwatch.ElapsedMilliseconds;
  }

}
