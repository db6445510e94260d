/*
 * Measures wall-clock intervals with DateTime.Now. While the timer runs, elapsed time is measured
 * up to now; after StopTimer, it is the fixed span from start to stop. Before any start both times
 * are default, so elapsed is 0.
 */
using System;
 
public class TimerCS {
  private DateTime start_time;
  private DateTime stop_time;
  private bool running = false;

  public void StartTimer() {
    this.start_time = DateTime.Now;;
    this.running = true;
  }

  public void StopTimer() {
    this.stop_time = DateTime.Now;
    this.running = false;
  }

  // elaspsed time in milliseconds
  public double GetElapsedTime() {
    TimeSpan interval; 
    if (this.running) {
      interval = DateTime.Now - this.start_time;
    } else {
      interval = stop_time - start_time;
    }
    return interval.TotalMilliseconds;
  }

  public double GetElapsedTimeSecs() {
    TimeSpan interval;
    if (this.running) {
      interval = DateTime.Now - this.start_time;
    } else {
      interval = stop_time - start_time;
    }
    return interval.TotalSeconds;
  }

}
