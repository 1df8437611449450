/*
 * Each Start stops the previous timer and tags the new run with a fresh object. The callback ticks
 * only while that object is still the current run, and it checks this under the same lock that
 * Stop takes. So a callback already queued when Stop or a later Start runs finds a different run
 * and does nothing.
 */
using System;
using System.Threading;

namespace Galnolio.MvvmCross.Core.Droid
{
    /// <summary>
    /// Runs OnTick every Interval milliseconds on a pool thread from Start until Stop; no tick starts after Stop returns.
    /// </summary>
    public class DroidTimer : ITimer
    {
        private readonly object sync = new object();
        private Timer timer;
        private object run;

        public double Interval { get; set; }

        public Action OnTick { get; set; }

        public void Start()
        {
            Stop();
            var current = new object();
            lock (sync)
            {
                run = current;
                // Interval is cast to whole milliseconds for both the first delay and the period,
                // so 1500.7 gives 1500.
                timer = new Timer(_ =>
                {
                    lock (sync)
                    {
                        if (run == current)
                            OnTick?.Invoke();
                    }
                }, null, (long)Interval, (long)Interval);
            }
        }

        public void Stop()
        {
            lock (sync)
            {
                run = null;
                timer?.Dispose();
                timer = null;
            }
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
