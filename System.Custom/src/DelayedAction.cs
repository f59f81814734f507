using System.Windows.Forms;
using System.Collections.Generic;

namespace System.Custom
{
    /// <summary>
    /// Uses Windows Forms timers, so ticks arrive through the calling thread's message loop.
    /// </summary>
    public static class DelayedAction
    {
        public static void Do(Action action, int milliseconds)
        {
            // Zero or a negative delay runs the action at once, on the caller's thread.
            if (milliseconds <= 0)
            {
                action();
                return;
            }
            var timer = new Timer();
            timer.Interval = milliseconds;
            timer.Tick += (s, e) =>
            {
                // The timer is disposed before the action runs, so it fires only once even if the
                // action throws.
                timer.Dispose();
                action();
            };
            timer.Start();
        }


        /// <summary>
        /// Holds at most one pending timer per target. An entry is removed when its timer fires.
        /// </summary>
        static Dictionary<object, Timer> FDelayedActionTimers = new Dictionary<object, Timer>();

        /// <param name="putoffSequenceOfCall">
        /// Cancels timer and restarts it if action is called continuously
        /// </param>
        public static void Do(object target, Action action, int milliseconds,
            bool putoffSequenceOfCall)
        {
            if (milliseconds <= 0)
            {
                action();
                return;
            }
            Timer timer = null;
            FDelayedActionTimers.TryGetValue(target, out timer);
            if (timer == null)
            {
                timer = new Timer();
                timer.Enabled = false;
                timer.Interval = milliseconds;
                FDelayedActionTimers[target] = timer;
                timer.Tick += (s, e) =>
                {
                    FDelayedActionTimers.Remove(target);
                    timer.Dispose();
                    action();
                };
            }
            // While a timer is pending, the first action passed is the one that runs. Putting off
            // restarts the countdown with the new delay. Without it, the original schedule stands.
            if (putoffSequenceOfCall)
                timer.Stop();
            if (!timer.Enabled)
            {
                timer.Interval = milliseconds;
                timer.Start();
            }
        }

        /// <summary>
        /// Restarts a pending timer for target. A null or unknown target does nothing, and
        /// milliseconds of 0 or less keep the old interval.
        /// </summary>
        public static void Putoff(object target, int milliseconds)
        {
            Timer timer = null;
            if ((target != null) && FDelayedActionTimers.TryGetValue(target, out timer))
            {
                timer.Stop();
                if (milliseconds > 0)
                    timer.Interval = milliseconds;
                timer.Start();
            }
        }
    }
}
