/*
 * Checks SimpleTask's loop timing with plain counters incremented by the task's action and by its
 * final callback. State is polled with SpinWait for up to three seconds. Fixed sleeps confirm that
 * nothing more runs.
 */
using System;
using System.Threading;
using JalsaVel.Multithreading;
using Xunit;

namespace JalsaVel.Tests
{
    public class SimpleTaskTests
    {
        private static bool waitFor(Func<bool> condition) => SpinWait.SpinUntil(condition, 3000);

        [Fact]
        public void MinusOneRunsOnceThenNextOnce()
        {
            int runs = 0, nexts = 0;
            // A delay of -1 runs the action a single time, then the final callback, and the task
            // ends by itself.
            var task = new SimpleTask("once", () => runs++, -1, null, () => nexts++);
            task.Start();
            Assert.True(waitFor(() => nexts == 1 && !task.IsRunning));
            // The pause shows no second run follows.
            Thread.Sleep(300);
            Assert.Equal(1, runs);
        }

        [Fact]
        public void LoopsPastErrorsUntilStopped()
        {
            int runs = 0, nexts = 0;
            // The action always throws, yet at least two runs a second apart show errors do not
            // end the loop.
            var task = new SimpleTask("loop", () => { runs++; throw new InvalidOperationException("boom"); }, 1, null, () => nexts++);
            task.Start();
            Assert.True(waitFor(() => runs >= 2));
            Assert.True(task.IsRunning);
            task.Stop();
            Assert.False(task.IsRunning);
            // After a short settle, the count must stay frozen for longer than the one-second
            // delay. The final callback runs once, on Stop.
            Thread.Sleep(100);
            var stoppedAt = runs;
            Thread.Sleep(1500);
            Assert.Equal(stoppedAt, runs);
            Assert.Equal(1, nexts);
        }

        [Fact]
        public void SkipLoopWaitsUntilForceRestart()
        {
            int runs = 0;
            var task = new SimpleTask("skip", () => runs++, 60);
            // SkipLoop before Start keeps the task from running its action with a 60-second delay
            // until ForceRestart runs it at once.
            task.SkipLoop();
            task.Start();
            Thread.Sleep(300);
            Assert.Equal(0, runs);
            task.ForceRestart();
            Assert.True(waitFor(() => runs == 1));
            task.Stop();
        }

        [Fact]
        public void FailoverDelayDefaultsToTwiceTheDelay()
        {
            int runs = 0;
            var task = new SimpleTask("failover", () => runs++, 1, null, null);
            task.EnableFailoverDelay();
            task.Start();
            // After 1.5 s with delay 1 there is still a single run. The second arrives within the
            // next three seconds, which fits a doubled delay of 2 s.
            Thread.Sleep(1500);
            Assert.Equal(1, runs);
            Assert.True(waitFor(() => runs == 2));
            task.Stop();
        }
    }
}
