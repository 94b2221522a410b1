/*
 * Runs a list of scheduled commands from a System.Threading.Timer. Start makes the timer fire
 * every 500 ms, and Execute acts at most once per wall-clock second. Each time it acts, it asks
 * each command's Schedule whether it is due at that moment and queues each due command on the
 * thread pool. Executed and Error report each command's outcome from the pool thread, Ticked
 * reports how many were queued, and Stop parks the timer until Start is called again.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Taldario.Core.Component {
    public class Scheduler {
        int _OneMinute = 60000;
        int _HalfSecond = 500;
        /// <summary>
        /// Whole seconds since DateTime's epoch of the last second handled; -1 matches no real
        /// second, so the first callback always proceeds.
        /// </summary>
        long _LastSecond = -1;
        Timer _Timer = null;
        public event EventHandler Started = null;
        public event EventHandler Stopped = null;
        public event EventHandler<TickedEventArgs> Ticked = null;
        public event EventHandler<ExecutedEventArgs> Executed = null;
        public event EventHandler<ErrorEventArgs> Error = null;
        List<IScheduleCommand> _Commands = new List<IScheduleCommand>();
        public List<IScheduleCommand> Commands {
            get {
                return _Commands;
            }
        }
        public Scheduler() {
            // An infinite due time keeps the timer silent until Start, so commands can be added
            // before the first check.
            _Timer = new Timer(this.Execute, null, Timeout.Infinite, _OneMinute);
         }
        public void Start() {
            _Timer.Change(0, _HalfSecond);
            OnStarted();
        }
        public void Change(int dueTime, int period) {
            _Timer.Change(dueTime, period);
        }
        public void Stop() {
            // With an infinite due time the timer does not fire, so the period given here has no
            // effect.
            _Timer.Change(Timeout.Infinite, _OneMinute);
            OnStopped();
        }
        private void Execute(Object state) {
            var now = DateTime.Now;
            // Ticks twice a second so that no second is missed, and checks each second once.
            var second = now.Ticks / TimeSpan.TicksPerSecond;
            if (second == _LastSecond) {
                return;
            }
            _LastSecond = second;
            var executedCount = 0;
            for (var i = 0; i < _Commands.Count; i++) {
                if (!_Commands[i].Schedule.IsExecute(now)) {
                    continue;
                }
                // Copied to a local inside the loop so each queued lambda keeps its own command
                // instead of reading the list later.
                IScheduleCommand command = _Commands[i];
                executedCount++;
                ThreadPool.QueueUserWorkItem(o =>
                {
                    try {
                        command.Execute();
                        OnExecuted(new ExecutedEventArgs(command));
                    } catch (Exception ex) {
                        if (Error != null) {
                            Error(this, new ErrorEventArgs(command, ex));
                        }
                    }
                });
            }
            // Counts commands queued, not finished; they may still be running when this event
            // fires.
            OnTicked(new TickedEventArgs(executedCount));
        }
        protected void OnStarted() {
            if (Started != null) {
                Started(this, new EventArgs());
            }
        }
        protected void OnStopped() {
            if (Stopped != null) {
                Stopped(this, new EventArgs());
            }
        }
        protected void OnTicked(TickedEventArgs e) {
            if (Ticked != null) {
                Ticked(this, e);
            }
        }
        protected void OnExecuted(ExecutedEventArgs e) {
            if (Executed != null) {
                Executed(this, e);
            }
        }
    }
}
