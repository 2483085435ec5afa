/*
 * Takes one lock shared by all instances and disables the given timer; Dispose re-enables the
 * timer and releases the lock. A null timer only takes the lock.
 */
using System;
using System.Threading;
using System.Timers;

namespace KaltgasTool
{
    public class TimerLock : IDisposable
    {
        private readonly System.Timers.Timer _timer;

        static TimerLock()
        {
            LockObject = new Object();
        }

        public TimerLock(System.Timers.Timer timer)
        {
            _timer = timer;
            // Dispose must run on this same thread, because Monitor.Exit needs the owning thread.
            Monitor.Enter(LockObject);
            Pause();
        }

        public static Object LockObject { get; }

        public void Dispose()
        {
            if (_timer != null) _timer.Enabled = true;
            Monitor.Exit(LockObject);
        }

        private void Pause()
        {
            if (_timer == null) return;
            _timer.Enabled = false;
            _timer.Stop();
            _timer.Close();
        }
    }
}
