using JalsaVel.Log;
using System;
using System.Threading;

namespace JalsaVel.Multithreading
{
    /// <summary>
    /// Runs an action on a background thread now and then every delay seconds until Stop. A delay
    /// of -1 runs it once. The next action runs once, after the first run.
    /// </summary>
    public class SimpleTask
    {
        /// <summary>
        /// One started loop. Stop cancels it; a later Start makes a new one, so a loop still
        /// finishing its action never touches the new one.
        /// </summary>
        private class Loop
        {
            public readonly CancellationTokenSource Cancellation = new CancellationTokenSource();
            public readonly AutoResetEvent Wake = new AutoResetEvent(false);
            public volatile bool Finished;
        }

        private readonly string name;
        private readonly Action action;
        private readonly int? failoverDelay;
        private readonly Action next;
        private readonly object sync = new object();
        private volatile int delay;
        private volatile bool failoverEnabled;
        private bool skipLoop;
        private bool nextDone;
        private Loop loop;

        public SimpleTask(string name, Action action, int delaySeconds) : this(name, action, delaySeconds, null, null)
        {
        }

        /// <summary>
        /// A null failover delay means twice the delay.
        /// </summary>
        public SimpleTask(string name, Action action, int delaySeconds, int? failoverDelay, Action next)
        {
            this.name = name;
            this.action = action;
            this.delay = delaySeconds;
            this.failoverDelay = failoverDelay;
            this.next = next;
        }

        public bool IsRunning
        {
            get
            {
                lock (sync)
                {
                    return loop != null && !loop.Finished && !loop.Cancellation.IsCancellationRequested;
                }
            }
        }

        /// <summary>
        /// Starts the loop; on a running task it runs the action again now, as ForceRestart.
        /// </summary>
        public void Start()
        {
            lock (sync)
            {
                if (IsRunning)
                {
                    loop.Wake.Set();
                    return;
                }
                var started = new Loop();
                loop = started;
                new Thread(() => run(started)) { IsBackground = true, Name = name }.Start();
            }
        }

        /// <summary>
        /// Returns at once, also when called from the action; a run in progress finishes first.
        /// </summary>
        public void Stop()
        {
            lock (sync)
            {
                loop?.Cancellation.Cancel();
            }
        }

        /// <summary>
        /// The first run waits one delay instead of running at Start.
        /// </summary>
        public void SkipLoop()
        {
            skipLoop = true;
        }

        /// <summary>
        /// Runs the action again now and restarts the wait. Does nothing when the task is not running.
        /// </summary>
        public void ForceRestart()
        {
            lock (sync)
            {
                if (IsRunning)
                {
                    loop.Wake.Set();
                }
            }
        }

        public void EnableFailoverDelay()
        {
            failoverEnabled = true;
        }

        public void DisableFailoverDelay()
        {
            failoverEnabled = false;
        }

        public int GetDelay()
        {
            return delay;
        }

        public void SetDelay(int delaySeconds)
        {
            delay = delaySeconds;
        }

        private int currentDelay()
        {
            return failoverEnabled ? failoverDelay ?? delay * 2 : delay;
        }

        private void run(Loop current)
        {
            try
            {
                var wait = skipLoop;
                while (!current.Cancellation.IsCancellationRequested)
                {
                    if (wait)
                    {
                        var seconds = Math.Max(0, currentDelay());
                        var signaled = WaitHandle.WaitAny(new[] { current.Cancellation.Token.WaitHandle, current.Wake }, TimeSpan.FromSeconds(seconds));
                        if (signaled == 0)
                        {
                            break;
                        }
                    }
                    wait = true;

                    runSafely(action);
                    if (next != null && !nextDone)
                    {
                        nextDone = true;
                        runSafely(next);
                    }
                    // A run-once task started again during its run runs once more.
                    if (delay < 0 && !current.Wake.WaitOne(0))
                    {
                        break;
                    }
                }
            }
            finally
            {
                current.Finished = true;
            }
        }

        private void runSafely(Action work)
        {
            try
            {
                work();
            }
            catch (Exception e)
            {
                LogManager.Warn($"{name} failed");
                LogManager.Warn(e);
            }
        }
    }
}
