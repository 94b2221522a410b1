/*
 * Checks the scheduler and its schedules. A Command runs a given body, and the daily schedules
 * come from Upcoming. The scheduler ticks on its own thread, so the handlers lock shared lists and
 * set signals that the test waits on for up to ten seconds. Stop runs in a finally block so that
 * no ticking outlives a failed assertion.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Taldario.Core.Component;
using Xunit;

namespace Taldario.Tests
{
    public class SchedulerTests
    {
        private class Command : IScheduleCommand
        {
            public ISchedule Schedule { get; set; }
            public Action Body { get; set; }

            public void Execute()
            {
                Body();
            }
        }

        /// <summary>
        /// The next three seconds, so that a tick that drifts past one second still meets another.
        /// </summary>
        private static DairySchedule Upcoming()
        {
            var schedule = new DairySchedule();
            var now = DateTime.Now;
            for (var i = 1; i <= 3; i++)
            {
                var at = now.AddSeconds(i);
                schedule.Times.Add(new Time { Hour = at.Hour, Minute = at.Minute, Second = at.Second });
            }
            return schedule;
        }

        [Fact]
        public void ExecutesTheCommandAtItsTimeAndCountsIt()
        {
            var command = new Command { Schedule = Upcoming(), Body = () => { } };
            // DefaultSchedule never fires, so this command must never appear among the executed
            // ones.
            var never = new Command { Schedule = new DefaultSchedule(), Body = () => { } };
            var scheduler = new Scheduler();
            scheduler.Commands.Add(command);
            scheduler.Commands.Add(never);
            var executed = new List<IScheduleCommand>();
            var executedSignal = new ManualResetEventSlim();
            var countedSignal = new ManualResetEventSlim();
            var counted = 0;
            // Handlers run on the scheduler's thread, hence the lock around the shared list.
            scheduler.Executed += (s, e) => { lock (executed) { executed.Add(e.Command); } executedSignal.Set(); };
            scheduler.Ticked += (s, e) =>
            {
                // Only ticks that ran something are recorded; every such tick ran just the one
                // command, so the count is 1.
                if (e.ExecutedCommandCount > 0)
                {
                    counted = e.ExecutedCommandCount;
                    countedSignal.Set();
                }
            };

            scheduler.Start();
            try
            {
                Assert.True(executedSignal.Wait(10000));
                Assert.True(countedSignal.Wait(10000));
            }
            finally
            {
                scheduler.Stop();
            }

            lock (executed)
            {
                Assert.Same(command, executed[0]);
                Assert.DoesNotContain(never, executed);
            }
            Assert.Equal(1, counted);
        }

        [Fact]
        public void ThrowingCommandRaisesError()
        {
            var failure = new InvalidOperationException("broken");
            var command = new Command { Schedule = Upcoming(), Body = () => { throw failure; } };
            var scheduler = new Scheduler();
            scheduler.Commands.Add(command);
            ErrorEventArgs error = null;
            var executed = false;
            var signal = new ManualResetEventSlim();
            scheduler.Executed += (s, e) => executed = true;
            // A command that throws raises Error with itself and its exception, and not Executed.
            scheduler.Error += (s, e) => { error = e; signal.Set(); };

            scheduler.Start();
            try
            {
                Assert.True(signal.Wait(10000));
            }
            finally
            {
                scheduler.Stop();
            }

            Assert.Same(command, error.Command);
            Assert.Same(failure, error.Exception);
            Assert.False(executed);
        }

        [Fact]
        public void WeeklyScheduleFiresOnItsOwnDayOnly()
        {
            var weekly = new WeeklySchedule();
            weekly.SetTimes(new List<Time> { new Time { Hour = 9, Minute = 30 } }, DayOfWeek.Monday, DayOfWeek.Friday);
            // The 14th is a Monday, so four days on is the Friday; Tuesday and one second past
            // 09:30:00 do not match.
            var monday = new DateTime(2026, 12, 14, 9, 30, 0);

            Assert.True(weekly.IsExecute(monday));
            Assert.True(weekly.IsExecute(monday.AddDays(4)));
            Assert.False(weekly.IsExecute(monday.AddDays(1)));
            Assert.False(weekly.IsExecute(monday.AddSeconds(1)));
            // The indexer gives the schedule for Sunday, which has no times, so it does not fire
            // on the Sunday six days on.
            Assert.False(weekly[DayOfWeek.Sunday].IsExecute(monday.AddDays(6)));
            Assert.False(new DefaultSchedule().IsExecute(monday));
        }
    }
}
